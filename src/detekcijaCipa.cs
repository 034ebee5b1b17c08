using UnityEngine;

/// <summary>
/// Holds no behaviour; only the empty Unity hooks.
/// </summary>
[System.Serializable]
public class detekcijaCipa : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
