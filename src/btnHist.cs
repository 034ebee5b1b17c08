/*
 * Toggles the last10all history panel between x = 0 (shown) and x = 2 (hidden), and swaps this
 * button's texture to match.
 */
using System;
using UnityEngine;

[Serializable]
public class btnHist : MonoBehaviour
{
    /// <summary>
    /// This field is public so that btnHistClose can reset it to false when it closes the panel
    /// from elsewhere.
    /// </summary>
    public bool otvoren;

    public GameObject istorijat;

    public virtual void Start()
    {
        istorijat = GameObject.Find("last10all");
        otvoren = false;
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
        if (otvoren)
        {
            GetComponent<GUITexture>().texture = (Texture)Resources.Load("btn_history");
            var position = istorijat.transform.position;
            position.x = 2;
            istorijat.transform.position = position;
        }
        else
        {
            GetComponent<GUITexture>().texture = (Texture)Resources.Load("btn_history_over");
            // The history is requested just before the panel is moved into view.
            ManagerPlatformer.dajIstoriju();
            var position = istorijat.transform.position;
            position.x = 0;
            istorijat.transform.position = position;
        }

        otvoren = !otvoren;
    }
}
