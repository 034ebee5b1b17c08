/*
 * Toggles the HS list between x = 0.5 and x = 2, with the open state held in the static
 * ucitajHS.displayed flag.
 */
using System;
using UnityEngine;

[Serializable]
public class btnProf : MonoBehaviour
{
    public GameObject hslista;

    public virtual void Start()
    {
        hslista = GameObject.Find("HS");
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
        if (!ucitajHS.displayed)
        {
            GetComponent<GUITexture>().texture = (Texture)Resources.Load("btn_list_over");
            var position = hslista.transform.position;
            position.x = 0.5f;
            hslista.transform.position = position;
            ucitajHS.displayed = true;
            // Both coroutines run on this component, so disabling or destroying this object stops
            // them.
            StartCoroutine(ucitajHS.upisiSkor());
            StartCoroutine(ucitajHS.ucitajGlobalHS());
        }
        else
        {
            GetComponent<GUITexture>().texture = (Texture)Resources.Load("btn_list");
            var position = hslista.transform.position;
            position.x = 2;
            hslista.transform.position = position;
            ucitajHS.displayed = false;
        }
    }
}
