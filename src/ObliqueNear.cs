/*
 * Each frame before culling, this replaces the camera's projection so that its near plane lies on
 * a downward-facing horizontal plane through plane's position. OnPreCull builds that plane in
 * camera space, and CalculateObliqueMatrix rewrites the projection around it.
 */
using System;
using UnityEngine;

[Serializable]
public class ObliqueNear : MonoBehaviour
{
    public Transform plane;

    public virtual Matrix4x4 CalculateObliqueMatrix(Matrix4x4 projection, Vector4 clipPlane)
    {
        Vector4 corner = projection.inverse *
                          new Vector4(Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1, 1);
        // The plane is scaled so that its dot product with the far corner is 2, which keeps that
        // corner on the far plane after the third row is replaced.
        Vector4 scaledPlane = clipPlane * (2 / Vector4.Dot(clipPlane, corner));
        // The single-index writes 2, 6, 10 and 14 are column-major, so together they replace the
        // whole third row with the scaled plane minus the fourth row.
        projection[2] = scaledPlane.x - projection[3];
        projection[6] = scaledPlane.y - projection[7];
        projection[10] = scaledPlane.z - projection[11];
        projection[14] = scaledPlane.w - projection[15];
        return projection;
    }

    public virtual void OnPreCull()
    {
        Matrix4x4 projectionMatrix = GetComponent<Camera>().projectionMatrix;
        Matrix4x4 worldToCameraMatrix = GetComponent<Camera>().worldToCameraMatrix;
        Vector3 planePosition = worldToCameraMatrix.MultiplyPoint(plane.position);
        // The normal is always world -up and ignores plane's rotation, so only plane's position
        // affects the clip plane.
        Vector3 planeNormal = worldToCameraMatrix.MultiplyVector(-Vector3.up);
        planeNormal.Normalize();
        Vector4 clipPlane = planeNormal;
        clipPlane.w = -Vector3.Dot(planeNormal, planePosition);
        GetComponent<Camera>().projectionMatrix = CalculateObliqueMatrix(projectionMatrix, clipPlane);
    }
}
