using System;
using UnityEngine;

[Serializable]
public class btnHistClose : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Moves this object to x = 2, the same place btnHist uses when closing, and sets btnHist back
    /// to closed, so its next click opens the history again.
    /// </summary>
    public virtual void OnMouseDown()
    {
        var position = gameObject.transform.position;
        position.x = 2;
        gameObject.transform.position = position;
        var dugme = GameObject.Find("btnHist");
        dugme.GetComponent<btnHist>().otvoren = false;
        dugme.GetComponent<GUITexture>().texture = (Texture)Resources.Load("btn_history");
    }
}
