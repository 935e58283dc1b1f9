/*
 * Moves an object along a timed curve through added nodes, giving position by Catmull-Rom Hermite
 * interpolation and rotation by quaternion squad. Callers first reset (Awake already does this),
 * then add points with EnemyAddPoint, may call EnemySetAutoCloseMode, and then call
 * EnemyStartInterpolation. That last call pads the node list with end nodes so every segment has a
 * neighbour on each side. EnemygetPointAndRotationAtTime is then polled with rising times, and the
 * state string and current segment index carry over between calls. The add and mode methods throw
 * once the state has left "EnemyReset".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemySplineInterpolator : MonoBehaviour 
{
	/// <summary>
	/// Holds whichever instance ran Awake last, so with several interpolators in a scene only that
	/// one is reachable through it.
	/// </summary>
	public static EnemySplineInterpolator EnemythisSpline;
	//Nodes on the curve
	public List<EnemySplineNode> EnemymNodes = new List<EnemySplineNode>();
	
	//States of this object
	private string EnemymState = string.Empty;

	//Current time
	private float EnemymCurrentTime;

    //入口是
	public int EnemymCurrentIdx = 1;
	
	//Use rotations (normally just let this true)
	private bool EnemymRotations;


	/// <summary>
	/// Chooses how EnemySetInput treats the ends: AUTO duplicates the first and last nodes,
	/// EXPLICIT expects the caller to supply the outer nodes, and AUTOCLOSED means
	/// EnemySetAutoCloseMode has already added them.
	/// </summary>
	private EnemyeEndPointsMode EnemymEndPointsMode;

	private EnemyOnPathEndCallback EnemymOnPathEndCallback;
	private EnemyOnNodeArrivalCallback EnemymOnNodeArrivalCallback;
	private EnemyOnNodeLeavingCallback EnemymOnNodeLeavingCallback;

	void Awake() 
	{
		EnemythisSpline = this;
		//Clear this object
		EnemyReset();
	}
	

	//Get pos and rotation after init
	public EnemyPositionAndRotationValue EnemygetPointAndRotationAtTime(float Enemyt, GameObject enemyo)
	{
		EnemymCurrentTime = Enemyt;
		
		// Advances at most one segment per call once the time reaches the next node's arrival.
		// With padding, real segments start at indices 1 to Count-3; for example, three added
		// points give five nodes, and at index 2 (the last segment) a time past node 3's arrival
		// ends or loops the path.
		if(EnemymCurrentTime >= EnemymNodes[EnemymCurrentIdx + 1].EnemyArrivalTime)
		{
			if(EnemymCurrentIdx < EnemymNodes.Count - 3)
			{
				EnemymCurrentIdx++;
			}
			else
			{
				if(EnemymState == "EnemyLoop")
				{
					// Looping restarts at the first real segment and zeroes only the stored time
					// for this call; the caller's own clock keeps running.
					EnemymCurrentIdx = 1;
					EnemymCurrentTime = 0.0f;
				}
				else
				{
					EnemymState = "EnemyStopped";

				    // Objects tagged gold are left alone; any other object must carry an
				    // EnemyController, whose EnemygetSpline is called, and the null result tells
				    // the caller the path has ended.
				    if(enemyo.transform.tag!="gold")
				    {
				       enemyo.GetComponent<EnemyController>().EnemygetSpline();

				    }
				    return null;
				}
			}
		}
		
		Vector3 interpPos = Vector3.zero;
		Quaternion interpQuat = Quaternion.identity;
		
		// Interpolation runs only after the current node's leave time; before it, or once stopped,
		// the result keeps Vector3.zero and the identity rotation.
		if(EnemymState != "EnemyStopped" && EnemymCurrentTime >= EnemymNodes[EnemymCurrentIdx].EnemyGetLeaveTime())
		{
			//Normalized time between the two points
			float _t = EnemyGetNormalizedTime(EnemymCurrentIdx, EnemymCurrentTime, EnemymCurrentIdx + 1);
			
			// The current node's EaseIO x and y reshape the normalized time once, and both
			// position and rotation use that eased value so they stay in step.
			_t = MathUtils.Ease(_t, EnemymNodes[EnemymCurrentIdx].EnemyEaseIO.x, EnemymNodes[EnemymCurrentIdx].EnemyEaseIO.y);
			
			interpPos = EnemyGetHermiteInternal(EnemymCurrentIdx, _t);
			interpQuat = EnemyGetSquad(EnemymCurrentIdx, _t);
		}
		
		return new EnemyPositionAndRotationValue{Enemyp = interpPos, Enemyr = interpQuat};
	}
	// Update is called once per frame
	void Update () 
	{
	}

	public void EnemyStartInterpolation(bool EnemybRotations, EnemyeWrapMode Enemymode)
	{
		// Starting is only allowed straight after a reset, so padding and sign flips in
		// EnemySetInput run exactly once over the finished point list.
		if(EnemymState != "EnemyReset")
			throw new Exception("First reset, add points and then call here");
		
		// Any mode other than EnemyONCE loops.
		EnemymState = Enemymode == EnemyeWrapMode.EnemyONCE ? "EnemyOnce" : "EnemyLoop";
		
		EnemymRotations = EnemybRotations;
		
		EnemySetInput();
	}
	

	/// <summary>
	/// Empties the node list and returns every setting to its default so points can be added again;
	/// because Awake calls it, a fresh instance is ready to accept points.
	/// </summary>
	public void EnemyReset()
	{
		EnemymNodes.Clear();
		EnemymState = "EnemyReset";
		EnemymCurrentIdx = 1;
		EnemymCurrentTime = 0.0f;
		EnemymRotations = false;
		EnemymEndPointsMode = EnemyeEndPointsMode.EnemyAUTO;
	}


	public void EnemyAddPoint(Vector3 Enemypos,Quaternion Enemyquat, float EnemytimeInSeconds, Vector2 EnemyeaseInOut)
	{
		if(EnemymState != "EnemyReset")
			throw new Exception("Cannot add points after start");
		
		EnemymNodes.Add(new EnemySplineNode(Enemypos, Enemyquat, EnemytimeInSeconds, EnemyeaseInOut));
	}

	
	//Same as Mode.CLOSED but adding some nice in and out of time and opposite direction.
	//joiningPointTime must be greater than the last added point (assumed you assign pos as the first passed	
	public void EnemySetAutoCloseMode(float EnemyjoiningPointTime)
	{
		if(EnemymState != "EnemyReset")
			throw new Exception("Cannot change mode after start");
		
		EnemymEndPointsMode = EnemyeEndPointsMode.EnemyAUTOCLOSED;
		
		// Appends a closing node built from the first one with the given arrival time, then builds
		// two phantom neighbours: one before the first point, offset from it along the direction
		// from the closing node back to the node before it, and one after the end, offset from the
		// first point along the first-to-second direction. This needs at least two added points,
		// and the AUTOCLOSED mode stops EnemySetInput from padding again.
		EnemymNodes.Add(new EnemySplineNode(EnemymNodes[0]));
		EnemymNodes[EnemymNodes.Count - 1].EnemyArrivalTime = EnemyjoiningPointTime;
		
		Vector3 _vFirstToSecond = (EnemymNodes[1].EnemyPoint - EnemymNodes[0].EnemyPoint).normalized;
		Vector3 _vLastToBeforeLast = (EnemymNodes[EnemymNodes.Count - 2].EnemyPoint - EnemymNodes[EnemymNodes.Count - 1].EnemyPoint).normalized;
		
		float _distFirst =  (EnemymNodes[1].EnemyPoint - EnemymNodes[0].EnemyPoint).magnitude;
		float _distLast =  (EnemymNodes[EnemymNodes.Count - 2].EnemyPoint - EnemymNodes[EnemymNodes.Count - 1].EnemyPoint).magnitude;
		
		EnemySplineNode _firstB4First = new EnemySplineNode(EnemymNodes[0]);
		_firstB4First.EnemyPoint = EnemymNodes[0].EnemyPoint + _vLastToBeforeLast * _distFirst;
		
		EnemySplineNode _lastAfterLast = new EnemySplineNode(EnemymNodes[EnemymNodes.Count - 1]);
		_lastAfterLast.EnemyPoint = EnemymNodes[0].EnemyPoint + _vFirstToSecond * _distLast;
		
		EnemymNodes.Insert(0, _firstB4First);
		EnemymNodes.Add(_lastAfterLast);
	}

	//Get the position at the time passed of second interpolation (it assumes you want the spline)
	public Vector3 EnemyGetHermiteAtTime(float Enemyt)
	{
		int _idxFirst = 0;
		
		// Finds the first pair of neighbouring nodes whose arrival times bracket t; when none do,
		// the loop ends at Count-1 and that last node's point is returned.
		for(; _idxFirst < EnemymNodes.Count - 1; _idxFirst++)
		{
			if(EnemymNodes[_idxFirst].EnemyArrivalTime <= Enemyt && Enemyt <= EnemymNodes[_idxFirst + 1].EnemyArrivalTime)
				break;
		}
		
		if(_idxFirst == EnemymNodes.Count - 1)
		{
			//Stopped
			return EnemymNodes[_idxFirst].EnemyPoint;
		}
		
		float _t = EnemyGetNormalizedTime(_idxFirst, Enemyt, _idxFirst + 1);
		_t = MathUtils.Ease(_t, EnemymNodes[_idxFirst].EnemyEaseIO.x, EnemymNodes[_idxFirst].EnemyEaseIO.y);
		
		return EnemyGetHermiteInternal(_idxFirst, _t);
	}
	
	private void EnemySetInput()
	{
		if( EnemymNodes.Count < 2)
		{
			throw new Exception("Invalid number of points");
		}

		if(EnemymRotations)
		{	// If we use rotations we ensure to inverse some following rotations to choose the shortest path while SLERPING
			for(int i = 1; i < EnemymNodes.Count; i++)
			{
				EnemySplineNode _node = EnemymNodes[i];
				EnemySplineNode _prevNode = EnemymNodes[i - 1];
				
				// q and -q give the same rotation, and a negative dot product with the previous
				// node means blending would take the long way round, so the node's sign is
				// flipped.
				if(Quaternion.Dot(_node.EnemyRot, _prevNode.EnemyRot) < 0.0f)
				{
					_node.EnemyRot.x = -_node.EnemyRot.x;
					_node.EnemyRot.y = -_node.EnemyRot.y;
					_node.EnemyRot.z = -_node.EnemyRot.z;
					_node.EnemyRot.w = -_node.EnemyRot.w;
				}
			}
		}
		
		if(EnemymEndPointsMode == EnemyeEndPointsMode.EnemyAUTO)
		{	// Duplicate first and last to allow catmull-rom since we lack of points outside the desired interval
			// Puts the first and last nodes in again at both ends, giving the Catmull-Rom and
			// squad code the outer neighbours at idx-1 and idx+2 that they read.
			EnemymNodes.Insert(0, EnemymNodes[0]);
			EnemymNodes.Add(EnemymNodes[EnemymNodes.Count - 1]);
		}
		else if(EnemymEndPointsMode == EnemyeEndPointsMode.EnemyEXPLICIT)
		{
			// Without padding, four nodes are the fewest that give one segment with a neighbour on
			// both sides.
			if( EnemymNodes.Count < 4)
				throw new Exception("Invalid number of points");
		}
	}

	private void EnemySetExplicitMode()
	{
		if(EnemymState != "EnemyReset")
			throw new Exception("Cannot change mode after start");
		EnemymEndPointsMode = EnemyeEndPointsMode.EnemyEXPLICIT;
	}
	
	private float EnemyGetNormalizedTime(int EnemyidxPrev, float Enemyt, int EnemyidxNext)
	{
		// During a dwell between a node's arrival and leave time the result is 0, holding the
		// object at that node. Otherwise, for example with leave 2, next arrival 4 and t 3, the
		// result is (3-2)/(4-2) = 0.5.
		if(Enemyt > EnemymNodes[EnemyidxPrev].EnemyArrivalTime &&
			Enemyt < EnemymNodes[EnemyidxPrev].EnemyGetLeaveTime())

			return 0.0f;

		float _t = (Enemyt - EnemymNodes[EnemyidxPrev].EnemyGetLeaveTime()) / (EnemymNodes[EnemyidxNext].EnemyArrivalTime - EnemymNodes[EnemyidxPrev].EnemyGetLeaveTime());
		
		return _t;
	}
	
	//Use this thingy to get the actual rotation
	private Quaternion EnemyGetSquad(int EnemyidxFirstPoint, float Enemyt )
	{
		Quaternion _q0 = EnemymNodes[EnemyidxFirstPoint - 1].EnemyRot;		
		Quaternion _q1 = EnemymNodes[EnemyidxFirstPoint].EnemyRot;		
		Quaternion _q2 = EnemymNodes[EnemyidxFirstPoint + 1].EnemyRot;		
		Quaternion _q3 = EnemymNodes[EnemyidxFirstPoint + 2].EnemyRot;
		
		// Intermediate control rotations built from each side's neighbours let the rotation pass
		// smoothly through q1 and q2 instead of turning sharply at nodes.
		Quaternion _a0 = MathUtils.GetSquadIntermediate(_q0, _q1, _q2);
		Quaternion _a1 = MathUtils.GetSquadIntermediate(_q1, _q2, _q3);
		
		return MathUtils.GetQuatSquad(Enemyt, _q1, _q2, _a0, _a1);
	}
	
	private Vector3 EnemyGetHermiteInternal(int EnemyidxFirstPoint, float Enemyt)
	{
		// Index 0 is a padding node, so its point is returned directly; the last two indices
		// likewise return their own point because they lack a neighbour after them.
		if(EnemyidxFirstPoint == 0)	

			return EnemymNodes[0].EnemyPoint;
		
		if(EnemyidxFirstPoint == EnemymNodes.Count - 1 || EnemyidxFirstPoint == EnemymNodes.Count - 2)	
		{	//Clamp last two points to the last one
			return EnemymNodes[EnemyidxFirstPoint].EnemyPoint;
		}

		if(EnemyidxFirstPoint > 0 && EnemyidxFirstPoint < EnemymNodes.Count - 2)
		{
			float _t2 = Enemyt * Enemyt;
			float _t3 = _t2 * Enemyt;
			
			Vector3 _p0 = EnemymNodes[EnemyidxFirstPoint - 1].EnemyPoint;
			Vector3 _p1 = EnemymNodes[EnemyidxFirstPoint + 0].EnemyPoint;
			Vector3 _p2 = EnemymNodes[EnemyidxFirstPoint + 1].EnemyPoint;
			Vector3 _p3 = EnemymNodes[EnemyidxFirstPoint + 2].EnemyPoint;
			
			float _tension = 0.5f;	//Catmull-Rom
			
			Vector3 _m0 = (1.0f - _tension) * (_p2 - _p0);
			Vector3 _m1 = (1.0f - _tension) * (_p3 - _p1);
			
			// These are the Hermite basis weights. At t=0 they are 1,0,0,0, returning p1; at t=1
			// they are 0,1,0,0, returning p2. The curve therefore passes through both nodes, with
			// tangents m0 and m1 each half the span between neighbours.
			float _pc3 = 2.0f * _t3 - 3.0f * _t2 + 1;
			float _pc2 = -2 * _t3 + 3 * _t2;
			float _pc1 = _t3 - 2 * _t2 + Enemyt;
			float _pc0 = _t3 - _t2;
			
			return _pc3 * _p1 + _pc2 * _p2 + _pc1 * _m0 + _pc0 * _m1;
		}
		
		throw new Exception("logic error");
	}

	//Get the quaternion at time (using slerp) to use orientation before we set the actual pos and rot of the obj
	public Quaternion EnemyGetQuaternionAtTime(float EnemytimeParam)
	{
		// At or after the arrival of node Count-2, the last real node under padding, that node's
		// rotation is returned.
		if(EnemytimeParam >= EnemymNodes[EnemymNodes.Count - 2].EnemyArrivalTime)

			return EnemymNodes[EnemymNodes.Count - 2].EnemyRot;

		// Searches from the first real node for the first one arriving after the time; the segment
		// starts one node before it. For example, added times 0, 2, 4 padded to 0,0,2,4,4 with t=3
		// stop the loop at 3, so the segment starts at node 2 and t = (3-2)/(4-2) = 0.5. Unlike
		// the position path, leave times are ignored here.
		int _idxFirst = 1;
		for(; _idxFirst < EnemymNodes.Count - 2; _idxFirst++)
		{
			if( EnemymNodes[_idxFirst].EnemyArrivalTime > EnemytimeParam)
				break;
		}
		
		int _idxFirstPoint = _idxFirst - 1;
		float _t = (EnemytimeParam - EnemymNodes[_idxFirstPoint].EnemyArrivalTime) /
			(EnemymNodes[_idxFirstPoint + 1].EnemyArrivalTime - EnemymNodes[_idxFirstPoint].EnemyArrivalTime);
		
		_t = MathUtils.Ease(_t, EnemymNodes[_idxFirstPoint].EnemyEaseIO.x, EnemymNodes[_idxFirstPoint].EnemyEaseIO.y);
		
		return EnemyGetSquad(_idxFirstPoint, _t);
	}
}
	/// <summary>
	/// Holds one sampled position and rotation; EnemygetPointAndRotationAtTime returns null instead
	/// when the path stops.
	/// </summary>
	public class EnemyPositionAndRotationValue
	{
		public Vector3 Enemyp;
		public Quaternion Enemyr;
	}
