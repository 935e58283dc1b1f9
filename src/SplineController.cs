/*
 * Builds a timed path through ordered pivot transforms and reads position and rotation along it
 * through the required SplineInterpolator. GetAllChildAndInit collects SplineRoot's children named
 * childName plus a two-digit index from startIndex, then Setup resets the interpolator, adds one
 * key per pivot and starts it with WrapMode. Key times are spaced evenly by step, or by segment
 * length when useNewMeth is set; TANGENT mode aims each key at the next pivot. getPoint and
 * getQuaternion take a fraction scaled by Duration, the AtTime methods take raw time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[RequireComponent(typeof(SplineInterpolator))]
[AddComponentMenu("Splines/Spline Controller")]
public class SplineController : MonoBehaviour {
	public static SplineController Thiss;


	//The overall length component assigned and the length of each way
	public GameObject SplineRoot;
	/// <summary>
	/// Path length written by the road builders.
	/// </summary>
	public float currentLength=0;
	
	public string childName="pivot";
	public int startIndex=1;
	/// <summary>
	/// Total time across the keys; the road builders overwrite it from path length.
	/// </summary>
	public float Duration=1.0f;

	public eOrientationMode OrientationMode=eOrientationMode.NODE;
	public eWrapMode WrapMode;
	public bool AutoStart=true;
	public bool HideOnExecute=true;
	public bool AutoClose=false;

	public bool useNewMeth=false;
	public float dis=0;
	private SplineInterpolator mSplineInterp = null;
	public Transform[] mTransforms;
	
	
	
	
	void Start()
	{
		Thiss=this;
		
	}
	
	public void Setup()
	{
		mSplineInterp = base.GetComponent(typeof(SplineInterpolator)) as SplineInterpolator;
		SetupSplineInterpolator();
		mSplineInterp.StartInterpolation(true, WrapMode);
	}
	
	
	[ContextMenu("GetAllChildAndInit")]
	public void GetAllChildAndInit()
	{
		mTransforms=new Transform[SplineRoot.transform.childCount];
		for(int i=0;i<SplineRoot.transform.childCount;i++){
			// Names are zero-padded, so pivot09 precedes pivot10; a missing name leaves a null
			// entry.
			mTransforms[i]=SplineRoot.transform.FindChild(childName + string.Format("{0:D2}",startIndex + i));
		}
		
		Setup();
	}
	
	
	public void SetupSplineInterpolator()
	{
		mSplineInterp.Reset();
		// Time between evenly spaced keys: 5 pivots and Duration 8 give 2 for an open path, or 1.6
		// when closed, since the closing segment also counts.
		float step = AutoClose ? Duration / mTransforms.Length : Duration / (mTransforms.Length -1);
		
		#region BUildSlipCode
		
		Transform lastChilid=null;
		float totalDis=0;
		foreach(Transform t in mTransforms){
			if(lastChilid==null)
			{
			lastChilid=t;
			}
			else
			{
			totalDis+=Vector3.Distance(t.position,lastChilid.position);
			lastChilid=t;
			
			}
		}
		
		
		// Time per segment is its length over the average length, times step. Segments 10 and
		// 30 with Duration 10 give averageDis=20 and times 0, 2.5 and 10.
		float averageDis=AutoClose?totalDis/mTransforms.Length:totalDis/(mTransforms.Length-1);
		lastChilid=null;
		
		int index=0;
		float[] timelist=new float[mTransforms.Length];
		foreach(Transform t in mTransforms){
			if(lastChilid==null)
			{
				lastChilid=t;
				timelist[index]=0;
				index++;
			}
			else
			{
				// Each key's time adds its segment's share of step, scaled by that segment's
				// length against the average.
				float segmentTime=Vector3.Distance(t.position,lastChilid.position)/averageDis*step ;
				timelist[index]=segmentTime+timelist[index-1];
				
				index++;
				lastChilid=t;
				
			}
			
		}
		
		
		
		#endregion
		
		int i = 0;
		for(; i < mTransforms.Length; i++)
		{
			if(OrientationMode == eOrientationMode.NODE)
			{
				//Add spline points with OrientationMode = NODE
				if(!useNewMeth){
				mSplineInterp.AddPoint(mTransforms[i].position, mTransforms[i].rotation, step * i, new Vector2(0,1));
				}else{
					
				mSplineInterp.AddPoint(mTransforms[i].position, mTransforms[i].rotation,timelist[i], new Vector2(0,1));
				}
			}
			else if(OrientationMode == eOrientationMode.TANGENT)
			{
				Quaternion newRotation;
				
				// The last pivot aims back at the first when closed; otherwise it keeps its own
				// rotation.
				if(i != mTransforms.Length - 1)
				{
					newRotation = Quaternion.LookRotation(mTransforms[i+1].position - mTransforms[i].position, mTransforms[i].up);
				}
				else
				{
					if(AutoClose)
					{
						newRotation = Quaternion.LookRotation(mTransforms[0].position - mTransforms[i].position, mTransforms[i].up);
					}
					else
					{
						
						newRotation = mTransforms[i].rotation;
					}
				}
				
				if(!useNewMeth){
					mSplineInterp.AddPoint(mTransforms[i].position, newRotation, step * i, new Vector2(0,1));
				}
				else{
					mSplineInterp.AddPoint(mTransforms[i].position, newRotation, timelist[i], new Vector2(0,1));
				}
			}
		}
		
		if(AutoClose){
			
			if(!useNewMeth){
				// After the loop i equals the pivot count, so the closing key falls one step after
				// the last one.
				mSplineInterp.SetAutoCloseMode(step * i);
			}else{
				// The closing segment back to pivot 0 is timed the same length-based way as the
				// others.
				mSplineInterp.SetAutoCloseMode(timelist[i-1]+Vector3.Distance(mTransforms[0].position,mTransforms[i-1].position)/averageDis*step);
				
			}
		}
		
	}
	
	//Find the current journey
	public Vector3 getPoint(float percent){
		// A fraction of 0.5 with Duration 8 reads time 4.
		return mSplineInterp.GetHermiteAtTime(percent * Duration);
	}
	public PositionAndRotationValue getPointAtTime(float time)
	{
		return mSplineInterp.getPointAndRotationAtTime (time);
	}
	
	public Quaternion getQuaternion(float percent)
	{
		return mSplineInterp.GetQuaternionAtTime(percent*Duration);
		
	}
	public Quaternion GetQuaternionAtTime(float time)
	{
		return mSplineInterp.GetQuaternionAtTime(time);
	}
	
	[ContextMenu("rename children")]
	void RenameChildren()
	{
		for(int i = 0; i < mTransforms.Length; i++)
		{
			// Renames in array order from pivot01, matching what GetAllChildAndInit looks up when
			// startIndex is 1.
			mTransforms[i].name = "pivot" + string.Format("{0:D2}", i + 1);
		}
	}
}

public class GameObjectNameComparer : IComparer
{
	int IComparer.Compare(object a, object b)
	{
		// Orders Transforms by their names as strings; zero-padded pivot names sort in numeric
		// order up to 99.
		return ((Transform)a).name.CompareTo(((Transform)b).name);
	}
}
