/*
 * Declares serializable enums for a constraint axis (X, Y, Z) and seven touch-control states.
 */
using System;
using UnityEngine;

[Serializable]
public enum ConstraintAxis
{
	X = 0,
	Y = 1,
	Z = 2,
}
[Serializable]
public enum ControlState
{
	WaitingForFirstTouch = 0,
	WaitingForSecondTouch = 1,
	MovingCharacter = 2,
	WaitingForMovement = 3,
	ZoomingCamera = 4,
	RotatingCamera = 5,
	WaitingForNoFingers = 6,
}
