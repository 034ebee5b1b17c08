/*
 * Eases this object toward target on x and y separately with SmoothDamp and leaves z unchanged.
 * velocity keeps each axis's speed from one frame to the next.
 */
using System;
using UnityEngine;

[Serializable]
public class SmoothFollow2D : MonoBehaviour
{
    public Transform target;

    public float smoothTime = 0.3f;

    Transform thisTransform;

    Vector2 velocity;

    public virtual void Start()
    {
        thisTransform = this.transform;
    }

    public virtual void Update()
    {
        var nextPosition = thisTransform.position;
        // velocity.x is passed by ref, so SmoothDamp's updated speed carries over to the next
        // frame.
        nextPosition.x = Mathf.SmoothDamp(thisTransform.position.x, target.position.x, ref velocity.x, smoothTime);
        thisTransform.position = nextPosition;
        nextPosition = thisTransform.position;
        nextPosition.y = Mathf.SmoothDamp(thisTransform.position.y, target.position.y, ref velocity.y, smoothTime);
        thisTransform.position = nextPosition;
    }
}
