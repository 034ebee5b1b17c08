using System;
using UnityEngine;

[Serializable]
public class resize2 : MonoBehaviour
{
	// The GUI Text that we will be positioning
	private GUIText myGUIText;
	public virtual void  Awake()
	{
		myGUIText = gameObject.GetComponent<GUIText>();
	}
	public virtual void  Start()
	{
		float width = UnityEngine.Screen.width; // Storage for screen's width
		// Scales against a 1280-pixel-wide layout: at 640 px, ratio 0.5 halves the offsets and
		// font size.
		float ratio = width / 1280;
		Vector2 pomoc = myGUIText.pixelOffset;
		pomoc.x = pomoc.x * ratio;
		myGUIText.pixelOffset = pomoc;
		Vector2 pomoc1 = myGUIText.pixelOffset;
		pomoc1.y = pomoc1.y * ratio;
		myGUIText.pixelOffset = pomoc1;
		myGUIText.fontSize = (int) (myGUIText.fontSize * ratio);
	}
}
