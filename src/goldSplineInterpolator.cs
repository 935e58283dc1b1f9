using System;
using System.Collections.Generic;
using UnityEngine;

//金币和道具的插值器, 按时间取赛道上的位置
public class goldSplineInterpolator : MonoBehaviour 
{
	/// <summary>
	/// Every instance's Awake overwrites this, so it holds the last one woken.
	/// </summary>
	public static goldSplineInterpolator goldthisSpline;
	//Nodes on the curve
	public List<goldSplineNode> goldmNodes = new List<goldSplineNode>();
	
	//States of this object
	private string goldmState = string.Empty;

	//Current time
	private float goldmCurrentTime;

	//当前段的索引
	public int goldmCurrentIdx = 1;
	
	//Use rotations (normally just let this true)
	private bool goldmRotations;

	private goldeEndPointsMode goldmEndPointsMode;

	void Awake() 
	{
		goldthisSpline = this;
		//Clear this object
		goldReset();
	}

	//Get pos and rotation after init
	// goldmCurrentIdx is set beforehand by goldSplineController.goldresetInterIndexByTime.
	public goldPositionAndRotationValue goldgetPointAndRotationAtTime(float goldt)
	{
		goldmCurrentTime = goldt;

		// Count - 2 is the last real point; the node after it is end padding from goldSetInput.
		goldSplineNode goldlast = goldmNodes[goldmNodes.Count - 2];

		// 过了终点(不循环)就停在最后一个点, 不返回 null
		if(goldmState == "goldStopped" || (goldmState != "goldLoop" && goldmCurrentTime >= goldlast.goldArrivalTime))
		{
			goldmState = "goldStopped";
			return new goldPositionAndRotationValue{goldp = goldlast.goldPoint, goldr = goldlast.goldRot};
		}

		// The index advances by at most one segment per call.
		if(goldmCurrentTime >= goldmNodes[goldmCurrentIdx + 1].goldArrivalTime)
		{
			// A segment starting at idx uses nodes idx-1 to idx+2, so Count - 3 is the last start.
			// With three points and AUTO padding, Count is 5 and the last start is 2.
			if(goldmCurrentIdx < goldmNodes.Count - 3)
			{
				goldmCurrentIdx++;
			}
			else if(goldmState == "goldLoop")
			{
				goldmCurrentIdx = 1;
				// Only the local time restarts; the caller's goldt is not changed.
				goldmCurrentTime = 0.0f;
			}
		}

		// 索引是按距离算的, 时间可能略早于本段起点, 往回找到时间所在的段
		while(goldmCurrentIdx > 1 && goldmCurrentTime < goldmNodes[goldmCurrentIdx].goldGetLeaveTime())
		{
			goldmCurrentIdx--;
		}

		//Normalized time between the two points (Ease clamps it to 0..1)
		float _t = goldGetNormalizedTime(goldmCurrentIdx, goldmCurrentTime, goldmCurrentIdx + 1);

		_t = MathUtils.Ease(_t, goldmNodes[goldmCurrentIdx].goldEaseIO.x, goldmNodes[goldmCurrentIdx].goldEaseIO.y);

		Vector3 interpPos = goldGetHermiteInternal(goldmCurrentIdx, _t);
		Quaternion interpQuat = goldGetSquad(goldmCurrentIdx, _t);

		return new goldPositionAndRotationValue{goldp = interpPos, goldr = interpQuat};
	}

	public void goldStartInterpolation(bool goldbRotations, goldeWrapMode goldmode)
	{
		if(goldmState != "goldReset")
			throw new Exception("First reset, add points and then call here");
		
		// Any mode other than goldONCE loops.
		goldmState = goldmode == goldeWrapMode.goldONCE ? "goldOnce" : "goldLoop";
		
		goldmRotations = goldbRotations;
		
		goldSetInput();
	}

	public void goldReset()
	{
		goldmNodes.Clear();
		goldmState = "goldReset";
		goldmCurrentIdx = 1;
		goldmCurrentTime = 0.0f;
		goldmRotations = false;
		goldmEndPointsMode = goldeEndPointsMode.goldAUTO;
	}

	public void goldAddPoint(Vector3 goldpos, Quaternion goldquat, float goldtimeInSeconds, Vector2 goldeaseInOut)
	{
		if(goldmState != "goldReset")
			throw new Exception("Cannot add points after start");
		
		goldmNodes.Add(new goldSplineNode(goldpos, goldquat, goldtimeInSeconds, goldeaseInOut));
	}

	//Same as Mode.CLOSED but adding some nice in and out of time and opposite direction.
	public void goldSetAutoCloseMode(float goldjoiningPointTime)
	{
		if(goldmState != "goldReset")
			throw new Exception("Cannot change mode after start");
		
		goldmEndPointsMode = goldeEndPointsMode.goldAUTOCLOSED;
		
		// Needs at least two points, added before this and before goldStartInterpolation. It
		// closes the curve with a copy of the first point, then adds one guide point before the
		// start and one after the end.
		goldmNodes.Add(new goldSplineNode(goldmNodes[0]));
		goldmNodes[goldmNodes.Count - 1].goldArrivalTime = goldjoiningPointTime;
		
		Vector3 _vFirstToSecond = (goldmNodes[1].goldPoint - goldmNodes[0].goldPoint).normalized;
		Vector3 _vLastToBeforeLast = (goldmNodes[goldmNodes.Count - 2].goldPoint - goldmNodes[goldmNodes.Count - 1].goldPoint).normalized;
		
		float _distFirst = (goldmNodes[1].goldPoint - goldmNodes[0].goldPoint).magnitude;
		float _distLast = (goldmNodes[goldmNodes.Count - 2].goldPoint - goldmNodes[goldmNodes.Count - 1].goldPoint).magnitude;
		
		goldSplineNode _firstB4First = new goldSplineNode(goldmNodes[0]);
		_firstB4First.goldPoint = goldmNodes[0].goldPoint + _vLastToBeforeLast * _distFirst;
		
		goldSplineNode _lastAfterLast = new goldSplineNode(goldmNodes[goldmNodes.Count - 1]);
		_lastAfterLast.goldPoint = goldmNodes[0].goldPoint + _vFirstToSecond * _distLast;
		
		// Both guides are computed before the insert, which shifts every index by one.
		goldmNodes.Insert(0, _firstB4First);
		goldmNodes.Add(_lastAfterLast);
	}

	//Get the position at the time passed of second interpolation (it assumes you want the spline)
	public Vector3 goldGetHermiteAtTime(float goldt)
	{
		int _idxFirst = 0;
		
		for(; _idxFirst < goldmNodes.Count - 1; _idxFirst++)
		{
			if(goldmNodes[_idxFirst].goldArrivalTime <= goldt && goldt <= goldmNodes[_idxFirst + 1].goldArrivalTime)
				break;
		}
		
		// No pair of neighbours brackets t: the last node's point.
		if(_idxFirst == goldmNodes.Count - 1)
		{
			//Stopped
			return goldmNodes[_idxFirst].goldPoint;
		}
		
		float _t = goldGetNormalizedTime(_idxFirst, goldt, _idxFirst + 1);
		_t = MathUtils.Ease(_t, goldmNodes[_idxFirst].goldEaseIO.x, goldmNodes[_idxFirst].goldEaseIO.y);
		
		return goldGetHermiteInternal(_idxFirst, _t);
	}
	
	private void goldSetInput()
	{
		if(goldmNodes.Count < 2)
		{
			throw new Exception("Invalid number of points");
		}

		if(goldmRotations)
		{	// If we use rotations we ensure to inverse some following rotations to choose the shortest path while SLERPING
			// q and -q are the same rotation. Each node is flipped against the already flipped
			// previous one, so every neighbouring pair along the chain has a non-negative dot.
			for(int i = 1; i < goldmNodes.Count; i++)
			{
				goldSplineNode _node = goldmNodes[i];
				goldSplineNode _prevNode = goldmNodes[i - 1];
				
				if(Quaternion.Dot(_node.goldRot, _prevNode.goldRot) < 0.0f)
				{
					_node.goldRot.x = -_node.goldRot.x;
					_node.goldRot.y = -_node.goldRot.y;
					_node.goldRot.z = -_node.goldRot.z;
					_node.goldRot.w = -_node.goldRot.w;
				}
			}
		}
		
		if(goldmEndPointsMode == goldeEndPointsMode.goldAUTO)
		{	// Duplicate first and last to allow catmull-rom since we lack of points outside the desired interval
			// After this, the real points are indices 1 to Count - 2.
			goldmNodes.Insert(0, goldmNodes[0]);
			goldmNodes.Add(goldmNodes[goldmNodes.Count - 1]);
		}
		else if(goldmEndPointsMode == goldeEndPointsMode.goldEXPLICIT)
		{
			// No padding is added in goldEXPLICIT, so both end guides must be among the points,
			// hence at least four.
			if(goldmNodes.Count < 4)
				throw new Exception("Invalid number of points");
		}
	}

	private float goldGetNormalizedTime(int goldidxPrev, float goldt, int goldidxNext)
	{
		// While held at a node (after arrival, before leave) the position stays at the segment's
		// start.
		if(goldt > goldmNodes[goldidxPrev].goldArrivalTime &&
			goldt < goldmNodes[goldidxPrev].goldGetLeaveTime())

			return 0.0f;

		// Measured from leaving this node to arriving at the next: leave 2, arrive 4 and t = 3
		// give 0.5.
		float _t = (goldt - goldmNodes[goldidxPrev].goldGetLeaveTime()) / (goldmNodes[goldidxNext].goldArrivalTime - goldmNodes[goldidxPrev].goldGetLeaveTime());
		
		return _t;
	}
	
	//Use this thingy to get the actual rotation
	private Quaternion goldGetSquad(int goldidxFirstPoint, float goldt)
	{
		// Needs 1 <= idx <= Count - 3 for all four neighbours.
		Quaternion _q0 = goldmNodes[goldidxFirstPoint - 1].goldRot;
		Quaternion _q1 = goldmNodes[goldidxFirstPoint].goldRot;
		Quaternion _q2 = goldmNodes[goldidxFirstPoint + 1].goldRot;
		Quaternion _q3 = goldmNodes[goldidxFirstPoint + 2].goldRot;
		
		Quaternion _a0 = MathUtils.GetSquadIntermediate(_q0, _q1, _q2);
		Quaternion _a1 = MathUtils.GetSquadIntermediate(_q1, _q2, _q3);
		
		return MathUtils.GetQuatSquad(goldt, _q1, _q2, _a0, _a1);
	}
	
	private Vector3 goldGetHermiteInternal(int goldidxFirstPoint, float goldt)
	{
		if(goldidxFirstPoint == 0)

			return goldmNodes[0].goldPoint;
		
		if(goldidxFirstPoint == goldmNodes.Count - 1 || goldidxFirstPoint == goldmNodes.Count - 2)
		{	//Clamp last two points to the last one
			return goldmNodes[goldidxFirstPoint].goldPoint;
		}

		if(goldidxFirstPoint > 0 && goldidxFirstPoint < goldmNodes.Count - 2)
		{
			float _t2 = goldt * goldt;
			float _t3 = _t2 * goldt;
			
			Vector3 _p0 = goldmNodes[goldidxFirstPoint - 1].goldPoint;
			Vector3 _p1 = goldmNodes[goldidxFirstPoint + 0].goldPoint;
			Vector3 _p2 = goldmNodes[goldidxFirstPoint + 1].goldPoint;
			Vector3 _p3 = goldmNodes[goldidxFirstPoint + 2].goldPoint;
			
			// Tension 0.5 makes each tangent half the chord across its point: m0 = (p2 - p0) / 2.
			float _tension = 0.5f;	//Catmull-Rom
			
			Vector3 _m0 = (1.0f - _tension) * (_p2 - _p0);
			Vector3 _m1 = (1.0f - _tension) * (_p3 - _p1);
			
			// Hermite basis: t = 0 gives p1, t = 1 gives p2.
			float _pc3 = 2.0f * _t3 - 3.0f * _t2 + 1;
			float _pc2 = -2 * _t3 + 3 * _t2;
			float _pc1 = _t3 - 2 * _t2 + goldt;
			float _pc0 = _t3 - _t2;
			
			return _pc3 * _p1 + _pc2 * _p2 + _pc1 * _m0 + _pc0 * _m1;
		}
		
		throw new Exception("logic error");
	}

	//Get the quaternion at time (using slerp) to use orientation before we set the actual pos and rot of the obj
	public Quaternion goldGetQuaternionAtTime(float goldtimeParam)
	{
		if(goldtimeParam >= goldmNodes[goldmNodes.Count - 2].goldArrivalTime)

			return goldmNodes[goldmNodes.Count - 2].goldRot;

		int _idxFirst = 1;
		for(; _idxFirst < goldmNodes.Count - 2; _idxFirst++)
		{
			if(goldmNodes[_idxFirst].goldArrivalTime > goldtimeParam)
				break;
		}
		
		int _idxFirstPoint = _idxFirst - 1;
		// Unlike goldGetNormalizedTime, this runs from arrival to arrival and ignores a node's
		// hold.
		float _t = (goldtimeParam - goldmNodes[_idxFirstPoint].goldArrivalTime) /
			(goldmNodes[_idxFirstPoint + 1].goldArrivalTime - goldmNodes[_idxFirstPoint].goldArrivalTime);
		
		_t = MathUtils.Ease(_t, goldmNodes[_idxFirstPoint].goldEaseIO.x, goldmNodes[_idxFirstPoint].goldEaseIO.y);
		
		return goldGetSquad(_idxFirstPoint, _t);
	}
}
