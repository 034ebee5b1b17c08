/*
 * On click, shows the result of ManagerPlatformer.nadjiUlog for this object's name in the "bet"
 * GUIText for one second. It skips this when the result is "0", then restores ulozeno with group
 * separators.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class stakeInfo : MonoBehaviour
{
	public GameObject betField;
	public virtual void  Start()
	{
		betField = GameObject.Find("bet");
	}
	public virtual void  Update()
	{
	}
	public virtual IEnumerator OnMouseDown()
	{
		string ulogPolje = ManagerPlatformer.nadjiUlog(gameObject.name);
		if (ulogPolje!="0")
		{
			betField.GetComponent<GUIText>().text = ulogPolje;
			yield return new WaitForSeconds(1);
			betField.GetComponent<GUIText>().text = ManagerPlatformer.ulozeno.ToString("n0");
		}
	}
}
