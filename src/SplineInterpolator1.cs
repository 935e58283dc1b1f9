using System;
using System.Collections.Generic;
using UnityEngine;

//菜单背景赛道插值器, 跑完一段路面后把 PlayerController1 交给下一段
public class SplineInterpolator1 : MonoBehaviour 
{
	public static SplineInterpolator1 thisSpline1;
	//Nodes on the curve
	public List<SplineNode1> mNodes1 = new List<SplineNode1>();
	
	//States of this object
	private string mState1 = string.Empty;

	//Current time
	private float mCurrentTime1;

	//当前段的索引
	public int mCurrentIdx1 = 1;
	
	//Use rotations (normally just let this true)
	private bool mRotations1;

	private eEndPointsMode1 mEndPointsMode1;

	void Awake() 
	{
		thisSpline1 = this;
		//Clear this object
		Reset1();
	}

	//Get pos and rotation after init
	public PositionAndRotationValue1 getPointAndRotationAtTime1(float t1)
	{
		// Already handed over: hold the end point.
		if(mState1 == "Stopped1")
			return new PositionAndRotationValue1{p1 = mNodes1[mNodes1.Count - 2].Point1, r1 = mNodes1[mNodes1.Count - 2].Rot1};

		mCurrentTime1 = t1;
		
		// The index advances by at most one segment per call.
		if(mCurrentTime1 >= mNodes1[mCurrentIdx1 + 1].ArrivalTime1)
		{
			if(mCurrentIdx1 < mNodes1.Count - 3)
			{
				mCurrentIdx1++;
			}
			else
			{
				if(mState1 == "Loop1")
				{
					mCurrentIdx1 = 1;
					mCurrentTime1 = 0.0f;
				}
				else
				{
					mState1 = "Stopped1";

					//路面跑完, 换到下一段路面
					nextRoad1();

					// This frame keeps the finished road's end point.
					return new PositionAndRotationValue1{p1 = mNodes1[mNodes1.Count - 2].Point1, r1 = mNodes1[mNodes1.Count - 2].Rot1};
				}
			}
		}
		
		Vector3 interpPos = Vector3.zero;
		Quaternion interpQuat = Quaternion.identity;
		
		if(mCurrentTime1 >= mNodes1[mCurrentIdx1].GetLeaveTime1())
		{
			//Normalized time between the two points
			float _t = GetNormalizedTime1(mCurrentIdx1, mCurrentTime1, mCurrentIdx1 + 1);
			
			_t = MathUtils.Ease(_t, mNodes1[mCurrentIdx1].EaseIO1.x, mNodes1[mCurrentIdx1].EaseIO1.y);
			
			interpPos = GetHermiteInternal1(mCurrentIdx1, _t);
			interpQuat = GetSquad1(mCurrentIdx1, _t);
		}
		
		return new PositionAndRotationValue1{p1 = interpPos, r1 = interpQuat};
	}

	//交接: 铺新路面, 菜单背景车开始下一段
	private void nextRoad1()
	{
		RoadManager1.roadManager1.Addroad1();
		RoadManager1.roadManager1.prepositionRoad1();
		RoadManager1.roadManager1.RemoveRoadbool1++;

		PlayerController1.playerController1.getSpline1();
	}

	public void StartInterpolation1(bool bRotations1, eWrapMode1 mode1)
	{
		if(mState1 != "Reset1")
			throw new Exception("First reset, add points and then call here");
		
		mState1 = mode1 == eWrapMode1.ONCE1 ? "Once1" : "Loop1";
		
		mRotations1 = bRotations1;
		
		SetInput1();
	}

	public void Reset1()
	{
		mNodes1.Clear();
		mState1 = "Reset1";
		mCurrentIdx1 = 1;
		mCurrentTime1 = 0.0f;
		mRotations1 = false;
		mEndPointsMode1 = eEndPointsMode1.AUTO1;
	}

	public void AddPoint1(Vector3 pos1, Quaternion quat1, float timeInSeconds1, Vector2 easeInOut1)
	{
		if(mState1 != "Reset1")
			throw new Exception("Cannot add points after start");
		
		mNodes1.Add(new SplineNode1(pos1, quat1, timeInSeconds1, easeInOut1));
	}

	//Same as Mode.CLOSED but adding some nice in and out of time and opposite direction.
	public void SetAutoCloseMode1(float joiningPointTime1)
	{
		if(mState1 != "Reset1")
			throw new Exception("Cannot change mode after start");
		
		mEndPointsMode1 = eEndPointsMode1.AUTOCLOSED1;
		
		mNodes1.Add(new SplineNode1(mNodes1[0]));
		mNodes1[mNodes1.Count - 1].ArrivalTime1 = joiningPointTime1;
		
		Vector3 _vFirstToSecond = (mNodes1[1].Point1 - mNodes1[0].Point1).normalized;
		Vector3 _vLastToBeforeLast = (mNodes1[mNodes1.Count - 2].Point1 - mNodes1[mNodes1.Count - 1].Point1).normalized;
		
		float _distFirst = (mNodes1[1].Point1 - mNodes1[0].Point1).magnitude;
		float _distLast = (mNodes1[mNodes1.Count - 2].Point1 - mNodes1[mNodes1.Count - 1].Point1).magnitude;
		
		SplineNode1 _firstB4First = new SplineNode1(mNodes1[0]);
		_firstB4First.Point1 = mNodes1[0].Point1 + _vLastToBeforeLast * _distFirst;
		
		SplineNode1 _lastAfterLast = new SplineNode1(mNodes1[mNodes1.Count - 1]);
		_lastAfterLast.Point1 = mNodes1[0].Point1 + _vFirstToSecond * _distLast;
		
		mNodes1.Insert(0, _firstB4First);
		mNodes1.Add(_lastAfterLast);
	}

	//Get the position at the time passed of second interpolation (it assumes you want the spline)
	public Vector3 GetHermiteAtTime1(float t1)
	{
		int _idxFirst = 0;
		
		for(; _idxFirst < mNodes1.Count - 1; _idxFirst++)
		{
			if(mNodes1[_idxFirst].ArrivalTime1 <= t1 && t1 <= mNodes1[_idxFirst + 1].ArrivalTime1)
				break;
		}
		
		if(_idxFirst == mNodes1.Count - 1)
		{
			//Stopped
			return mNodes1[_idxFirst].Point1;
		}
		
		float _t = GetNormalizedTime1(_idxFirst, t1, _idxFirst + 1);
		_t = MathUtils.Ease(_t, mNodes1[_idxFirst].EaseIO1.x, mNodes1[_idxFirst].EaseIO1.y);
		
		return GetHermiteInternal1(_idxFirst, _t);
	}
	
	private void SetInput1()
	{
		if(mNodes1.Count < 2)
		{
			throw new Exception("Invalid number of points");
		}

		if(mRotations1)
		{	// If we use rotations we ensure to inverse some following rotations to choose the shortest path while SLERPING
			for(int i = 1; i < mNodes1.Count; i++)
			{
				SplineNode1 _node = mNodes1[i];
				SplineNode1 _prevNode = mNodes1[i - 1];
				
				if(Quaternion.Dot(_node.Rot1, _prevNode.Rot1) < 0.0f)
				{
					_node.Rot1.x = -_node.Rot1.x;
					_node.Rot1.y = -_node.Rot1.y;
					_node.Rot1.z = -_node.Rot1.z;
					_node.Rot1.w = -_node.Rot1.w;
				}
			}
		}
		
		if(mEndPointsMode1 == eEndPointsMode1.AUTO1)
		{	// Duplicate first and last to allow catmull-rom since we lack of points outside the desired interval
			mNodes1.Insert(0, mNodes1[0]);
			mNodes1.Add(mNodes1[mNodes1.Count - 1]);
		}
		else if(mEndPointsMode1 == eEndPointsMode1.EXPLICIT1)
		{
			if(mNodes1.Count < 4)
				throw new Exception("Invalid number of points");
		}
	}

	private float GetNormalizedTime1(int idxPrev1, float t1, int idxNext1)
	{
		if(t1 > mNodes1[idxPrev1].ArrivalTime1 &&
			t1 < mNodes1[idxPrev1].GetLeaveTime1())

			return 0.0f;

		float _t = (t1 - mNodes1[idxPrev1].GetLeaveTime1()) / (mNodes1[idxNext1].ArrivalTime1 - mNodes1[idxPrev1].GetLeaveTime1());
		
		return _t;
	}
	
	//Use this thingy to get the actual rotation
	private Quaternion GetSquad1(int idxFirstPoint1, float t1)
	{
		Quaternion _q0 = mNodes1[idxFirstPoint1 - 1].Rot1;
		Quaternion _q1 = mNodes1[idxFirstPoint1].Rot1;
		Quaternion _q2 = mNodes1[idxFirstPoint1 + 1].Rot1;
		Quaternion _q3 = mNodes1[idxFirstPoint1 + 2].Rot1;
		
		Quaternion _a0 = MathUtils.GetSquadIntermediate(_q0, _q1, _q2);
		Quaternion _a1 = MathUtils.GetSquadIntermediate(_q1, _q2, _q3);
		
		return MathUtils.GetQuatSquad(t1, _q1, _q2, _a0, _a1);
	}
	
	private Vector3 GetHermiteInternal1(int idxFirstPoint1, float t1)
	{
		if(idxFirstPoint1 == 0)

			return mNodes1[0].Point1;
		
		if(idxFirstPoint1 == mNodes1.Count - 1 || idxFirstPoint1 == mNodes1.Count - 2)
		{	//Clamp last two points to the last one
			return mNodes1[idxFirstPoint1].Point1;
		}

		if(idxFirstPoint1 > 0 && idxFirstPoint1 < mNodes1.Count - 2)
		{
			float _t2 = t1 * t1;
			float _t3 = _t2 * t1;
			
			Vector3 _p0 = mNodes1[idxFirstPoint1 - 1].Point1;
			Vector3 _p1 = mNodes1[idxFirstPoint1 + 0].Point1;
			Vector3 _p2 = mNodes1[idxFirstPoint1 + 1].Point1;
			Vector3 _p3 = mNodes1[idxFirstPoint1 + 2].Point1;
			
			float _tension = 0.5f;	//Catmull-Rom
			
			Vector3 _m0 = (1.0f - _tension) * (_p2 - _p0);
			Vector3 _m1 = (1.0f - _tension) * (_p3 - _p1);
			
			float _pc3 = 2.0f * _t3 - 3.0f * _t2 + 1;
			float _pc2 = -2 * _t3 + 3 * _t2;
			float _pc1 = _t3 - 2 * _t2 + t1;
			float _pc0 = _t3 - _t2;
			
			return _pc3 * _p1 + _pc2 * _p2 + _pc1 * _m0 + _pc0 * _m1;
		}
		
		throw new Exception("logic error");
	}

	//Get the quaternion at time (using slerp) to use orientation before we set the actual pos and rot of the obj
	public Quaternion GetQuaternionAtTime1(float timeParam1)
	{
		if(timeParam1 >= mNodes1[mNodes1.Count - 2].ArrivalTime1)

			return mNodes1[mNodes1.Count - 2].Rot1;

		int _idxFirst = 1;
		for(; _idxFirst < mNodes1.Count - 2; _idxFirst++)
		{
			if(mNodes1[_idxFirst].ArrivalTime1 > timeParam1)
				break;
		}
		
		int _idxFirstPoint = _idxFirst - 1;
		float _t = (timeParam1 - mNodes1[_idxFirstPoint].ArrivalTime1) /
			(mNodes1[_idxFirstPoint + 1].ArrivalTime1 - mNodes1[_idxFirstPoint].ArrivalTime1);
		
		_t = MathUtils.Ease(_t, mNodes1[_idxFirstPoint].EaseIO1.x, mNodes1[_idxFirstPoint].EaseIO1.y);
		
		return GetSquad1(_idxFirstPoint, _t);
	}
}
