using System;
using System.Collections.Generic;
using UnityEngine;

//玩家赛道插值器, 跑完一段路面后把玩家交给下一段
public class SplineInterpolator : MonoBehaviour 
{
	public static SplineInterpolator thisSpline;
	//Nodes on the curve
	public List<SplineNode> mNodes = new List<SplineNode>();
	
	//States of this object
	private string mState = string.Empty;

	//Current time
	private float mCurrentTime;

	//当前段的索引
	public int mCurrentIdx = 1;
	
	//Use rotations (normally just let this true)
	private bool mRotations;

	private eEndPointsMode mEndPointsMode;

	void Awake() 
	{
		thisSpline = this;
		//Clear this object
		Reset();
	}

	//Get pos and rotation after init
	public PositionAndRotationValue getPointAndRotationAtTime(float t)
	{
		// Already handed over: hold the end point.
		if(mState == "Stopped")
			return new PositionAndRotationValue{p = mNodes[mNodes.Count - 2].Point, r = mNodes[mNodes.Count - 2].Rot};

		mCurrentTime = t;
		
		// The index advances by at most one segment per call.
		if(mCurrentTime >= mNodes[mCurrentIdx + 1].ArrivalTime)
		{
			if(mCurrentIdx < mNodes.Count - 3)
			{
				mCurrentIdx++;
			}
			else
			{
				if(mState == "Loop")
				{
					mCurrentIdx = 1;
					mCurrentTime = 0.0f;
				}
				else
				{
					mState = "Stopped";

					//路面跑完, 换到下一段路面
					nextRoad(t);

					// This frame keeps the finished road's end point.
					return new PositionAndRotationValue{p = mNodes[mNodes.Count - 2].Point, r = mNodes[mNodes.Count - 2].Rot};
				}
			}
		}
		
		Vector3 interpPos = Vector3.zero;
		Quaternion interpQuat = Quaternion.identity;
		
		if(mCurrentTime >= mNodes[mCurrentIdx].GetLeaveTime())
		{
			//Normalized time between the two points
			float _t = GetNormalizedTime(mCurrentIdx, mCurrentTime, mCurrentIdx + 1);
			
			_t = MathUtils.Ease(_t, mNodes[mCurrentIdx].EaseIO.x, mNodes[mCurrentIdx].EaseIO.y);
			
			interpPos = GetHermiteInternal(mCurrentIdx, _t);
			interpQuat = GetSquad(mCurrentIdx, _t);
		}
		
		return new PositionAndRotationValue{p = interpPos, r = interpQuat};
	}

	//交接: 累计路程, 铺新路面和金币道具, 玩家开始下一段
	private void nextRoad(float t)
	{
		// The HUD shows runRoadGrade + naviTime, and naviTime is reset to 0 by getSpline.
		PlayerCollider.playerCollider.runRoadGrade += t;

		RoadManager.roadManager.Addroad();
		RoadManager.roadManager.prepositionRoad();
		RoadManager.roadManager.RemoveRoadbool++;

		GameObject newRoad = RoadManager.roadManager.Shelfiocation[RoadManager.roadManager.Shelfiocation.Count - 1];
		PropManager.propManager.initializeGoldManager(newRoad.name, newRoad.transform.FindChild("points").GetComponent<SplineController>().currentLength);
		PropManager.propManager.initializedaojuManager(newRoad.name);

		PlayerController.instance.getSpline();
	}

	public void StartInterpolation(bool bRotations, eWrapMode mode)
	{
		if(mState != "Reset")
			throw new Exception("First reset, add points and then call here");
		
		mState = mode == eWrapMode.ONCE ? "Once" : "Loop";
		
		mRotations = bRotations;
		
		SetInput();
	}

	public void Reset()
	{
		mNodes.Clear();
		mState = "Reset";
		mCurrentIdx = 1;
		mCurrentTime = 0.0f;
		mRotations = false;
		mEndPointsMode = eEndPointsMode.AUTO;
	}

	public void AddPoint(Vector3 pos, Quaternion quat, float timeInSeconds, Vector2 easeInOut)
	{
		if(mState != "Reset")
			throw new Exception("Cannot add points after start");
		
		mNodes.Add(new SplineNode(pos, quat, timeInSeconds, easeInOut));
	}

	//Same as Mode.CLOSED but adding some nice in and out of time and opposite direction.
	public void SetAutoCloseMode(float joiningPointTime)
	{
		if(mState != "Reset")
			throw new Exception("Cannot change mode after start");
		
		mEndPointsMode = eEndPointsMode.AUTOCLOSED;
		
		mNodes.Add(new SplineNode(mNodes[0]));
		mNodes[mNodes.Count - 1].ArrivalTime = joiningPointTime;
		
		Vector3 _vFirstToSecond = (mNodes[1].Point - mNodes[0].Point).normalized;
		Vector3 _vLastToBeforeLast = (mNodes[mNodes.Count - 2].Point - mNodes[mNodes.Count - 1].Point).normalized;
		
		float _distFirst = (mNodes[1].Point - mNodes[0].Point).magnitude;
		float _distLast = (mNodes[mNodes.Count - 2].Point - mNodes[mNodes.Count - 1].Point).magnitude;
		
		SplineNode _firstB4First = new SplineNode(mNodes[0]);
		_firstB4First.Point = mNodes[0].Point + _vLastToBeforeLast * _distFirst;
		
		SplineNode _lastAfterLast = new SplineNode(mNodes[mNodes.Count - 1]);
		_lastAfterLast.Point = mNodes[0].Point + _vFirstToSecond * _distLast;
		
		mNodes.Insert(0, _firstB4First);
		mNodes.Add(_lastAfterLast);
	}

	//Get the position at the time passed of second interpolation (it assumes you want the spline)
	public Vector3 GetHermiteAtTime(float t)
	{
		int _idxFirst = 0;
		
		for(; _idxFirst < mNodes.Count - 1; _idxFirst++)
		{
			if(mNodes[_idxFirst].ArrivalTime <= t && t <= mNodes[_idxFirst + 1].ArrivalTime)
				break;
		}
		
		if(_idxFirst == mNodes.Count - 1)
		{
			//Stopped
			return mNodes[_idxFirst].Point;
		}
		
		float _t = GetNormalizedTime(_idxFirst, t, _idxFirst + 1);
		_t = MathUtils.Ease(_t, mNodes[_idxFirst].EaseIO.x, mNodes[_idxFirst].EaseIO.y);
		
		return GetHermiteInternal(_idxFirst, _t);
	}
	
	private void SetInput()
	{
		if(mNodes.Count < 2)
		{
			throw new Exception("Invalid number of points");
		}

		if(mRotations)
		{	// If we use rotations we ensure to inverse some following rotations to choose the shortest path while SLERPING
			for(int i = 1; i < mNodes.Count; i++)
			{
				SplineNode _node = mNodes[i];
				SplineNode _prevNode = mNodes[i - 1];
				
				if(Quaternion.Dot(_node.Rot, _prevNode.Rot) < 0.0f)
				{
					_node.Rot.x = -_node.Rot.x;
					_node.Rot.y = -_node.Rot.y;
					_node.Rot.z = -_node.Rot.z;
					_node.Rot.w = -_node.Rot.w;
				}
			}
		}
		
		if(mEndPointsMode == eEndPointsMode.AUTO)
		{	// Duplicate first and last to allow catmull-rom since we lack of points outside the desired interval
			mNodes.Insert(0, mNodes[0]);
			mNodes.Add(mNodes[mNodes.Count - 1]);
		}
		else if(mEndPointsMode == eEndPointsMode.EXPLICIT)
		{
			if(mNodes.Count < 4)
				throw new Exception("Invalid number of points");
		}
	}

	private float GetNormalizedTime(int idxPrev, float t, int idxNext)
	{
		if(t > mNodes[idxPrev].ArrivalTime &&
			t < mNodes[idxPrev].GetLeaveTime())

			return 0.0f;

		float _t = (t - mNodes[idxPrev].GetLeaveTime()) / (mNodes[idxNext].ArrivalTime - mNodes[idxPrev].GetLeaveTime());
		
		return _t;
	}
	
	//Use this thingy to get the actual rotation
	private Quaternion GetSquad(int idxFirstPoint, float t)
	{
		Quaternion _q0 = mNodes[idxFirstPoint - 1].Rot;
		Quaternion _q1 = mNodes[idxFirstPoint].Rot;
		Quaternion _q2 = mNodes[idxFirstPoint + 1].Rot;
		Quaternion _q3 = mNodes[idxFirstPoint + 2].Rot;
		
		Quaternion _a0 = MathUtils.GetSquadIntermediate(_q0, _q1, _q2);
		Quaternion _a1 = MathUtils.GetSquadIntermediate(_q1, _q2, _q3);
		
		return MathUtils.GetQuatSquad(t, _q1, _q2, _a0, _a1);
	}
	
	private Vector3 GetHermiteInternal(int idxFirstPoint, float t)
	{
		if(idxFirstPoint == 0)

			return mNodes[0].Point;
		
		if(idxFirstPoint == mNodes.Count - 1 || idxFirstPoint == mNodes.Count - 2)
		{	//Clamp last two points to the last one
			return mNodes[idxFirstPoint].Point;
		}

		if(idxFirstPoint > 0 && idxFirstPoint < mNodes.Count - 2)
		{
			float _t2 = t * t;
			float _t3 = _t2 * t;
			
			Vector3 _p0 = mNodes[idxFirstPoint - 1].Point;
			Vector3 _p1 = mNodes[idxFirstPoint + 0].Point;
			Vector3 _p2 = mNodes[idxFirstPoint + 1].Point;
			Vector3 _p3 = mNodes[idxFirstPoint + 2].Point;
			
			float _tension = 0.5f;	//Catmull-Rom
			
			Vector3 _m0 = (1.0f - _tension) * (_p2 - _p0);
			Vector3 _m1 = (1.0f - _tension) * (_p3 - _p1);
			
			float _pc3 = 2.0f * _t3 - 3.0f * _t2 + 1;
			float _pc2 = -2 * _t3 + 3 * _t2;
			float _pc1 = _t3 - 2 * _t2 + t;
			float _pc0 = _t3 - _t2;
			
			return _pc3 * _p1 + _pc2 * _p2 + _pc1 * _m0 + _pc0 * _m1;
		}
		
		throw new Exception("logic error");
	}

	//Get the quaternion at time (using slerp) to use orientation before we set the actual pos and rot of the obj
	public Quaternion GetQuaternionAtTime(float timeParam)
	{
		if(timeParam >= mNodes[mNodes.Count - 2].ArrivalTime)

			return mNodes[mNodes.Count - 2].Rot;

		int _idxFirst = 1;
		for(; _idxFirst < mNodes.Count - 2; _idxFirst++)
		{
			if(mNodes[_idxFirst].ArrivalTime > timeParam)
				break;
		}
		
		int _idxFirstPoint = _idxFirst - 1;
		float _t = (timeParam - mNodes[_idxFirstPoint].ArrivalTime) /
			(mNodes[_idxFirstPoint + 1].ArrivalTime - mNodes[_idxFirstPoint].ArrivalTime);
		
		_t = MathUtils.Ease(_t, mNodes[_idxFirstPoint].EaseIO.x, mNodes[_idxFirstPoint].EaseIO.y);
		
		return GetSquad(_idxFirstPoint, _t);
	}
}
