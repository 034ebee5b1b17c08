/*
 * A click resets state through ManagerPlatformer.ocistiUlog and then removes the board chips.
 */
using System;
using UnityEngine;

[Serializable]
public class btnClear : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
        ManagerPlatformer.ocistiUlog();
        ocistiTablu();
    }

    /// <summary>
    /// Only objects named cipTabla are destroyed, and only under the tags cip1 to cip5; chips with
    /// those tags but any other name stay. Destroy takes effect at the end of the frame, so the
    /// found objects still exist until then.
    /// </summary>
    public static void ocistiTablu()
    {
        var cipovi = GameObject.FindGameObjectsWithTag("cip1");
        for (var i = 0; i < cipovi.Length; i++)
            if (cipovi[i].name == "cipTabla")
                Destroy(cipovi[i]);
        cipovi = GameObject.FindGameObjectsWithTag("cip2");
        for (var i = 0; i < cipovi.Length; i++)
            if (cipovi[i].name == "cipTabla")
                Destroy(cipovi[i]);
        cipovi = GameObject.FindGameObjectsWithTag("cip3");
        for (var i = 0; i < cipovi.Length; i++)
            if (cipovi[i].name == "cipTabla")
                Destroy(cipovi[i]);
        cipovi = GameObject.FindGameObjectsWithTag("cip4");
        for (var i = 0; i < cipovi.Length; i++)
            if (cipovi[i].name == "cipTabla")
                Destroy(cipovi[i]);
        cipovi = GameObject.FindGameObjectsWithTag("cip5");
        for (var i = 0; i < cipovi.Length; i++)
            if (cipovi[i].name == "cipTabla")
                Destroy(cipovi[i]);
    }
}
