/*
 * Delegates for arriving at or leaving a goldSplineNode by index, and for reaching the path end,
 * plus enums for end-point, orientation and wrap modes.
 */
using UnityEngine;

public delegate void goldOnNodeArrivalCallback(int goldidxArrival, goldSplineNode goldnodeArrival);

public delegate void goldOnNodeLeavingCallback(int goldidxLeaving, goldSplineNode goldnodeLeaving);

public delegate void goldOnPathEndCallback();

public enum goldeEndPointsMode
{
	goldAUTO,
	goldAUTOCLOSED,
	goldEXPLICIT
}

public enum goldeOrientationMode
{
	goldNODE,
	goldTANGENT
}

public enum goldeWrapMode
{
	goldONCE,
	goldLOOP
}
