/*
 * Delegates for arriving at or leaving a spline node, given its index and node, and for reaching
 * the path end, plus enums for end-point, orientation and wrap modes.
 */
using UnityEngine;

public delegate void EnemyOnNodeArrivalCallback(int EnemyidxArrival, EnemySplineNode EnemynodeArrival);

public delegate void EnemyOnNodeLeavingCallback(int EnemyidxLeaving, EnemySplineNode EnemynodeLeaving);

public delegate void EnemyOnPathEndCallback();

public enum EnemyeEndPointsMode
{
	EnemyAUTO,
	EnemyAUTOCLOSED,
	EnemyEXPLICIT
}

public enum EnemyeOrientationMode
{
	EnemyNODE,
	EnemyTANGENT
}

public enum EnemyeWrapMode
{
	EnemyONCE,
	EnemyLOOP
}
