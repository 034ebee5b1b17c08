using UnityEngine;

/// <summary>
/// Camera component: each LateUpdate turns the camera smoothly toward target. A null target leaves it
/// as it is.
/// </summary>
[System.Serializable]
public class SmoothLookAt : MonoBehaviour {
	
	public Transform target;
	public float damping = 6.0f;
	
	public virtual void LateUpdate () {
		if (target) {
			var rotation = Quaternion.LookRotation(target.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
		}
	}
}
