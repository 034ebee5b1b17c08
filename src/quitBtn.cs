using UnityEngine;

/// <summary>
/// Button that closes the application. Quit has no effect in the editor.
/// </summary>
[System.Serializable]
public class quitBtn : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	 public virtual void OnMouseDown () {
      Application.Quit();
    }
}
