/*
 * Builds a timed path from the numbered children of SplineRoot1 and hands it to the
 * SplineInterpolator1 on the same object, then answers position and rotation queries against it.
 * GetAllChildAndInit1 fills mTransforms1 and calls Setup1, which fetches the interpolator, loads
 * it through SetupSplineInterpolator1 and starts interpolation. The query methods use
 * mSplineInterp1, so Setup1 must have run before any of them. Start stores this instance in the
 * static Thiss1. Small node, position-and-rotation holder and name-comparer classes sit alongside.
 */
using System.Collections;
using System;

using UnityEngine;

[AddComponentMenu("Splines/Spline Controller1")]
[RequireComponent(typeof (SplineInterpolator1))]
public class SplineController1 : MonoBehaviour
{
	public string childName1="pivot";
	public int startIndex1 = 1;
	public float Duration1 = 1f;    
	public bool AutoStart1=true;
	public bool HideOnExecute1=true;
    public static SplineController1 Thiss1;

    public GameObject SplineRoot1;
	public float currentLength1;

	public eOrientationMode1 OrientationMode1;
	public eWrapMode1 WrapMode;
	public bool AutoClose1;

	public float dis1;
	SplineInterpolator1 mSplineInterp1;

	public Transform[] mTransforms1;
	public bool useNewMeth1 = false;

    void Start()
	{
        Thiss1 = this;
    }

	public void Setup1()
	{
		mSplineInterp1 = GetComponent(typeof(SplineInterpolator1)) as SplineInterpolator1;
		SetupSplineInterpolator1();
		mSplineInterp1.StartInterpolation1( true, WrapMode );
	}
	[ContextMenu("GetAllChildAndInit1")]
	public void GetAllChildAndInit1(){
		mTransforms1 = new Transform[SplineRoot1.transform.childCount];

		for(int i = 0; i<SplineRoot1.transform.childCount;i++){
			
			// Children are looked up by name rather than by order: with childName1 "pivot" and
			// startIndex1 1, slot 0 asks for "pivot01", since D2 pads the number to two digits.
			mTransforms1[i]=SplineRoot1.transform.FindChild(childName1+string.Format("{0:D2}",(startIndex1+i)));
		}
		Setup1 ();
	}

	/// <summary>
	/// Setup the interpolator with the array of transforms passed in.  May be called externally at runtime to re-setup the system with
	/// a new spline.
	/// </summary>
	public void SetupSplineInterpolator1()
	{
		mSplineInterp1.Reset1();

        // An open path has Length-1 segments; a closed one adds the segment back to the first
        // point. With Duration1 4 and 5 points, each segment gets 1 open or 0.8 closed.
        float mTimeIncrement = AutoClose1 ? Duration1 /mTransforms1.Length : Duration1 / ( mTransforms1.Length - 1 );

		Transform prevTransform = null;
		float totalDistance = 0;
		float[] arrivalTimes = new float[mTransforms1.Length];
		int index=0;

		float averageLength=0;

		// Sums the straight-line distances between consecutive points only; the closing segment is
		// not included here.
		foreach ( Transform pt in mTransforms1 ) {
			if ( prevTransform == null ) {
				prevTransform = pt;
			}else{
				totalDistance+=Vector3.Distance(pt.position,prevTransform.position);
				prevTransform=pt;
			}
		}

		// When AutoClose1 is set, the divisor counts the closing segment even though totalDistance
		// leaves it out.
		averageLength=AutoClose1 ? totalDistance/mTransforms1.Length : totalDistance / ( mTransforms1.Length - 1 );
		prevTransform=null;
		index=0;

		foreach ( Transform pt in mTransforms1 ) {
			if ( prevTransform == null ) {
				prevTransform = pt;
				arrivalTimes[index]=0;
				index++;
			}else{
				// Scales the uniform increment by how long this segment is against the average: a
				// 3-unit segment with an average of 2 and an increment of 1 takes 1.5.
				float segmentTime=Vector3.Distance(pt.position,prevTransform.position)/averageLength*mTimeIncrement;
				arrivalTimes[index]=segmentTime+arrivalTimes[index-1];
				index++;
				prevTransform=pt;
			}
		}


		// useNewMeth1 picks the distance-weighted arrivalTimes over uniform spacing of
		// mTimeIncrement*i. An orientation mode other than NODE1 or TANGENT1 adds no points.
		for ( int i = 0; i < mTransforms1.Length; i++ ) {	
			if ( OrientationMode1 == eOrientationMode1.NODE1 ) {
				if(!useNewMeth1){
					mSplineInterp1.AddPoint1(mTransforms1[i].position, mTransforms1[i].rotation, mTimeIncrement * i, new Vector2( 0, 1 ));
				}else{
					mSplineInterp1.AddPoint1(mTransforms1[i].position, mTransforms1[i].rotation, arrivalTimes[i], new Vector2( 0, 1 ));
				}
			}else if ( OrientationMode1 == eOrientationMode1.TANGENT1 ) {
				Quaternion rotation;
				if ( i != mTransforms1.Length - 1 ) {
					// TANGENT1 turns each node to face the next one, using the node's own up
					// vector.
					rotation = Quaternion.LookRotation( mTransforms1[i + 1].position - mTransforms1[i].position, mTransforms1[i].up );
				}else{
					if(AutoClose1){
						rotation = Quaternion.LookRotation( mTransforms1[0].position - mTransforms1[i].position, mTransforms1[i].up );
					}else{
						// The last node of an open path has no next point, so it keeps its own
						// rotation.
						rotation = mTransforms1[i].rotation;
					}
				}
				if(!useNewMeth1){
					mSplineInterp1.AddPoint1( mTransforms1[i].position, rotation, mTimeIncrement * i, new Vector2( 0, 1 ) );
				}else{
					mSplineInterp1.AddPoint1( mTransforms1[i].position, rotation, arrivalTimes[i], new Vector2( 0, 1 ) );
				}
			}
		}


		// The closing time matches the chosen spacing: Length increments when uniform, or the last
		// arrival plus the closing segment's scaled time when distance-weighted.
		if(AutoClose1){
			if(!useNewMeth1){
				mSplineInterp1.SetAutoCloseMode1(mTimeIncrement*(mTransforms1.Length));
			}else{
				mSplineInterp1.SetAutoCloseMode1(arrivalTimes[mTransforms1.Length-1]+Vector3.Distance(mTransforms1[0].position,mTransforms1[mTransforms1.Length-1].position)/averageLength*mTimeIncrement);	
			}
		}
	}

	/// <summary>
	/// percent1 is a fraction of Duration1: 0.5 with Duration1 4 asks for time 2.
	/// </summary>
	public Vector3 getPoint1(float percent1){
		return mSplineInterp1.GetHermiteAtTime1(percent1*Duration1);
	}
	public PositionAndRotationValue1 getPointAtTime1(float time1){
		return mSplineInterp1.getPointAndRotationAtTime1(time1);
	}


	public Quaternion getQuaternion1(float percent1){
		return mSplineInterp1.GetQuaternionAtTime1(percent1*Duration1);		
	}
	public Quaternion GetQuaternionAtTime1(float time1){
		return mSplineInterp1.GetQuaternionAtTime1(time1);
	}

	[ContextMenu("rename children1")]
	void RenameChildren1(){
		for ( int i = 0; i < mTransforms1.Length;i++) {	
			// Uses a fixed "pivot" prefix numbered from 01, not childName1 or startIndex1.
			mTransforms1[i].name = "pivot"+string.Format("{0:D2}",i+1);
		}
	}
}


/// <summary>
/// Orders Transforms by name through string.CompareTo; both arguments must be Transforms or the
/// casts throw.
/// </summary>
public class GameObjectNameComparer1 : IComparer 
{
	int IComparer.Compare ( System.Object a1, System.Object b1 )
	{
		return ( (Transform)a1 ).name.CompareTo( ( (Transform) b1 ).name );
	}
}
/// <summary>
/// The constructor that takes a String and a Transform ignores the string and leaves ArrivalTime
/// and EaseIO at their defaults. GetLeaveTime returns the arrival time.
/// </summary>
public class SplineNode {
	internal Vector3	Point;
	internal Quaternion	Rot;
	internal float		ArrivalTime;
	internal Vector2	EaseIO;
	internal SplineNode ( Vector3 p, Quaternion q, float tArrival,  Vector2 io ) {
		Point		= p; 
		Rot			= q;
		ArrivalTime = tArrival; 
		EaseIO		= io;
	}

	internal SplineNode( SplineNode o ) {
		Point		= o.Point;
		Rot			= o.Rot;
		ArrivalTime = o.ArrivalTime;
		EaseIO		= o.EaseIO;
	}

	internal SplineNode( String n, Transform t ) { 
		Point		= t.position; 
		Rot			= t.rotation;
	}

	public float GetLeaveTime () {
		return ArrivalTime;
	}
}

public class PositionAndRotationValue {

	public Vector3	p;
	public Quaternion	r;
}

/// <summary>
/// This is the same layout as SplineNode. The String and Transform constructor likewise sets only
/// position and rotation.
/// </summary>
public class SplineNode1 {
	internal Vector3	Point1;
	internal Quaternion	Rot1;
	internal float		ArrivalTime1;
	internal Vector2	EaseIO1;
	internal SplineNode1 ( Vector3 p1, Quaternion q1, float tArrival1,  Vector2 io1 ) {
		Point1		= p1; 
		Rot1			= q1;
		ArrivalTime1 = tArrival1; 
		EaseIO1		= io1;
	}
	
	internal SplineNode1( SplineNode1 o1 ) {
		Point1		= o1.Point1;
		Rot1			= o1.Rot1;
		ArrivalTime1 = o1.ArrivalTime1;
		EaseIO1		= o1.EaseIO1;
	}
	
	internal SplineNode1( String n1, Transform t1 ) { 
		Point1		= t1.position; 
		Rot1			= t1.rotation;
	}
	
	public float GetLeaveTime1 () {
		return ArrivalTime1;
	}
}
public class PositionAndRotationValue1 {
	
	public Vector3	p1;
	public Quaternion	r1;
}
