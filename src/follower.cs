using UnityEngine;

/// <summary>
/// Keeps this object 1 unit above its target each frame.
/// </summary>
[System.Serializable]
public class follower : MonoBehaviour {
	public Transform objectToFollow;
	public Vector3 offset;
	// Use this for initialization
	public virtual void Start () {
  // Start overwrites any offset set in the inspector.
  offset = new Vector3(0,1,0);
	}
	
	// Update is called once per frame
	public virtual void Update () {
	transform.position=objectToFollow.position+offset;
	}
}
