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
    /// Moves this object to x = 2, the same place btnHist uses when closing.
    /// </summary>
    public virtual void OnMouseDown()
    {
        var position = gameObject.transform.position;
        position.x = 2;
        gameObject.transform.position = position;
    }
}
