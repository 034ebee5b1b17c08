/*
 * A mouse click on this object destroys the object named msgInstr.
 */
using System;
using UnityEngine;

[Serializable]
public class skloniIns : MonoBehaviour
{
	public virtual void  Start()
	{
	}
	public virtual void  Update()
	{
	}
	public virtual void  OnMouseDown()
	{
		UnityEngine.Object.Destroy(GameObject.Find("msgInstr"));
	}
}
