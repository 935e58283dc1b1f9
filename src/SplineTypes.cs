using UnityEngine;

// called when the node arrives at a new node
public delegate void OnNodeArrivalCallback(int idxArrival, SplineNode nodeArrival);

/// <summary>
/// Same signature as OnNodeArrivalCallback, but it takes SplineNode1 and is a separate,
/// non-interchangeable type.
/// </summary>
public delegate void OnNodeArrivalCallback1(int idxArrival1, SplineNode1 nodeArrival1);

// called when the node leaves a node
public delegate void OnNodeLeavingCallback(int idxLeaving, SplineNode nodeLeaving);

public delegate void OnNodeLeavingCallback1(int idxLeaving1, SplineNode1 nodeLeaving1);

// called when the end of the spline is reached
public delegate void OnPathEndCallback();

public delegate void OnPathEndCallback1();

public enum eEndPointsMode
{
	AUTO,
	AUTOCLOSED,
	EXPLICIT
}

/// <summary>
/// This is a distinct enum from eEndPointsMode, so converting between them needs a cast.
/// </summary>
public enum eEndPointsMode1
{
	AUTO1,
	AUTOCLOSED1,
	EXPLICIT1
}

public enum eOrientationMode
{
	NODE,
	TANGENT
}

public enum eOrientationMode1
{
	NODE1,
	TANGENT1
}

/// <summary>
/// ONCE is 0, so an unassigned field of this type reads as ONCE.
/// </summary>
public enum eWrapMode
{
	ONCE,
	LOOP
}

public enum eWrapMode1
{
	ONCE1,
	LOOP1
}
