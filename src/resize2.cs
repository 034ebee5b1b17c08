using System;
using UnityEngine;

[Serializable]
public class resize2 : MonoBehaviour
{
	// The GUI Text that we will be positioning
	private GUIText myGUITexture;
	public virtual void  Awake()
	{
		myGUITexture = gameObject.GetComponent<GUIText>();
	}
	public virtual void  Start()
	{
		float width = UnityEngine.Screen.width; // Storage for screen's width
		float newWidth = width / 1280;
		float xx = myGUITexture.GetComponent<GUIText>().pixelOffset.x * newWidth;
		Vector2 pomoc = myGUITexture.GetComponent<GUIText>().pixelOffset;
		pomoc.x = xx;
		myGUITexture.GetComponent<GUIText>().pixelOffset = pomoc;
		float yy = myGUITexture.GetComponent<GUIText>().pixelOffset.y * newWidth;
		Vector2 pomoc1 = myGUITexture.GetComponent<GUIText>().pixelOffset;
		pomoc1.y = yy;
		myGUITexture.GetComponent<GUIText>().pixelOffset = pomoc1;
		myGUITexture.fontSize = (int) (myGUITexture.fontSize * newWidth);
	}
	public virtual void  Main()
	{
	}
}
