using UnityEngine;

[System.Serializable]
public class Boundary {
	/// <summary>
	/// Both default to zero, so an unset boundary is a single point.
	/// </summary>
	public Vector2 min = Vector2.zero;		// x and y min for camera boundary
	public Vector2 max = Vector2.zero;		// x and y max for camera boundary
}
