using UnityEngine;

[System.Serializable]
public class FollowTransform : MonoBehaviour {
	
	public Transform targetTransform;   	// make sure target is local if this script is local
	public bool faceForward;
	
	private Transform thisTransform;		// don't touch this
	
	
	// Use this for initialization
	public virtual void Start () {
		thisTransform = transform;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Position is copied every frame. Rotation is only copied when faceForward is set.
		thisTransform.position = targetTransform.position;
		if(faceForward) thisTransform.forward = targetTransform.forward;
	}
}
