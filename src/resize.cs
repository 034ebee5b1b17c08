/*
 * Scales this GUITexture's pixel inset by the screen width over 1280.
 */
using UnityEngine;

[System.Serializable]
public class resize : MonoBehaviour {	
	
	private GUITexture myGUITexture;

	public virtual void Awake () {
		myGUITexture = gameObject.GetComponent<GUITexture>();
	}


	// Use this for initialization
	public virtual void Start () {
		var height=GetComponent<GUITexture>().texture.height;
		var screenWidth = Screen.width;
		// At 640 pixels wide the ratio is 0.5, so a 200 by 100 inset becomes 100 by 50.
		var ratio=screenWidth/1280.0f;
		myGUITexture.pixelInset = new Rect(myGUITexture.pixelInset.x*ratio,myGUITexture.pixelInset.y*ratio,myGUITexture.pixelInset.width*ratio,myGUITexture.pixelInset.height*ratio);
	}

}
