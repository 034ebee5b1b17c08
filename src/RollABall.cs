/*
 * Rolls the body by applying force from the device tilt, then turns the mesh to match the distance
 * it travelled.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[Serializable]
public class RollABall : MonoBehaviour
{
    public Vector3 tilt = Vector3.zero;

    public float speed;

    float circ;

    Vector3 previousPosition;

    public virtual void Start()
    {
        // The circumference comes from the collider's x extent, treated as the radius.
        circ = Mathf.PI * 2 * this.GetComponent<Collider>().bounds.extents.x;
        previousPosition = transform.position;
    }

    public virtual void Update()
    {
        tilt.x = -Input.acceleration.y;
        tilt.z = Input.acceleration.x;
        GetComponent<Rigidbody>().AddForce(tilt * speed * Time.deltaTime);
    }

    public virtual void LateUpdate()
    {
        Vector3 delta = transform.position - previousPosition;
        // The rotation axis lies in the ground plane, perpendicular to the movement. For example,
        // with a circumference of 3.14, moving 3.14 along x gives (0, 0, -3.14), which turns the
        // ball -360 degrees about z.
        delta = new Vector3(delta.z, 0, -delta.x);
        transform.Rotate(delta / circ * 360, Space.World);
        previousPosition = transform.position;
    }
}
