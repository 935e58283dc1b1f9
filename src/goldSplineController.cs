using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Manages control of a spline
/// </summary>
[RequireComponent(typeof(goldSplineInterpolator))]
[AddComponentMenu("Splines/gold Spline Controller")]
public class goldSplineController : MonoBehaviour {
	 	public static goldSplineController goldThiss;
	 
		public GameObject goldSplineRoot;
		public float goldcurrentLength;
				// references
		private goldSplineInterpolator goldmSplineInterp = null;
		
		// exposed variables
		/// <summary>
		/// Duration of spline execution, in seconds
		/// </summary>
		public float goldDuration = 1.0f;
		/// <summary>
		/// Name of children containing control points
		/// </summary>
		public string goldchildName = "pivot";
		/// <summary>
		/// Index of first child
		/// </summary>
		public int goldstartIndex = 1;
		/// <summary>
		/// Whether or not to start execution automatically
		/// </summary>
		public bool goldAutoStart = true;
		/// <summary>
		/// Where to hide the GameObject or not
		/// </summary>
		public bool goldHideOnExecute = true;
		/// <summary>
		/// The orientation mode.
		/// </summary>
		public goldeOrientationMode goldOrientationMode;
		/// <summary>
		/// The wrap mode.
		/// </summary>
		public goldeWrapMode WrapMode;
		/// <summary>
		/// Whether or not to close the loop at the end
		/// </summary>
		public bool goldAutoClose = false;
		
		/// <summary>
		/// array holding the controls points' transforms
		/// </summary>
		public Transform[] goldmTransforms;
	
		public
	 float golddis;
		public bool golduseNewMeth = false; //use new method to assign CP times based on distance
	
		// Use this for initialization
		void Start () {
	 		goldThiss = this;	
		}
		
		public void goldSetup()
		{
			goldmSplineInterp = (goldSplineInterpolator)this.GetComponent(typeof(goldSplineInterpolator)) ;

			goldSetupSplineInterpolator();
			goldmSplineInterp.goldStartInterpolation(true, WrapMode); // the control points are in world space coordinates
		}
	 	//通过道路id得到splineroot
	 	public void goldSpline(int roadid){
	 	
	 		// Needs a scene object named "road_" plus the id, with a "points" child that holds a
	 		// SplineController.
	 		goldSplineRoot = GameObject.Find("road_"+roadid).transform.FindChild("points").GetComponent<SplineController>().SplineRoot;
	 
	 	}
		/// <summary>
		/// Gets the children, create interpolator and setup
		/// </summary>
		/// <remarks>Allows repeated calls at runtime when the spline is changed using RuntimeSpline</remarks>
		[ContextMenu("goldGetAllChildAndInit")]
		public void goldGetAllChildAndInit()
		{
			//only get the direct children
			goldmTransforms = new Transform[goldSplineRoot.transform.childCount];
			for (int i = 0; i< goldSplineRoot.transform.childCount;i++)
			{
				// With goldstartIndex 1, child i is looked up as "pivot01", "pivot02" and so on. A
				// name that is not found leaves a null entry, and children that do not match still
				// count toward the array size.
				goldmTransforms[i] = goldSplineRoot.transform.FindChild(goldchildName+string.Format("{0:D2}",goldstartIndex+i));
			}
			
			goldSetup();			
		}
		
		/// <summary>
		/// Sets up the SplineInterpolator
		/// </summary>
		public void goldSetupSplineInterpolator()
		{
			// reset the spline interpolator
			goldmSplineInterp.goldReset();
			// total time divided by number of transform (will be kept for all instances)
			float segmentTime = goldAutoClose ? goldDuration/goldmTransforms.Length : goldDuration/(goldmTransforms.Length-1);
			
			Transform curTransform = null;
			
			// Variables for calculating times based on distance 
			float totalDist = 0f;
			float[] arrivalTimes = new float[goldmTransforms.Length];	
			int index = 0;
			float averageDist = 0f;
			
			foreach (Transform trans in goldmTransforms)
			{	
				
				if (curTransform == null)
				{
					// first node, no curTransform yet
					curTransform = trans;
					arrivalTimes[0]=0;
					
				}
				else{
						
					totalDist += Vector3.Distance(trans.position, curTransform.position);
					
					curTransform = trans;
				}
			}
		averageDist = goldAutoClose ? totalDist/goldmTransforms.Length : totalDist/(goldmTransforms.Length-1);
			
			curTransform = null;
			index = 0;
			foreach (Transform trans in goldmTransforms)
			{
				if (curTransform == null)
				{
					curTransform = trans;
					arrivalTimes[index] = 0;
					index ++;
				}
				else
				{
					// Each segment's time is scaled by its length over the mean. Lengths 10 and 30
					// with duration 8 give mean 20 and weight 4, so the times are 2 and 6 and the
					// arrivals are 0, 2 and 8.
					float segmentSeconds = Vector3.Distance(trans.position, curTransform.position) / averageDist * segmentTime;
			
					arrivalTimes[index] = segmentSeconds + arrivalTimes[index-1];
					index++;
					curTransform = trans;
				}
			}
	
			// add the control points
			int i = 0;
			for (; i<goldmTransforms.Length; i++){
		
				// Every point gets ease (0, 1). Times come from even spacing unless golduseNewMeth
				// is set.
				if (goldOrientationMode == goldeOrientationMode.goldNODE)
				{
					if (!golduseNewMeth)
					goldmSplineInterp.goldAddPoint(goldmTransforms[i].position, goldmTransforms[i].rotation, segmentTime*i, new Vector2(0f, 1f));
					else
					goldmSplineInterp.goldAddPoint(goldmTransforms[i].position, goldmTransforms[i].rotation,arrivalTimes[i], new Vector2(0f, 1f));
				}
				else if (goldOrientationMode == goldeOrientationMode.goldTANGENT)
				{
					Quaternion q;
					// Tangent mode aims each point at the next one. The last point aims back at
					// the first when closed, and otherwise keeps its own rotation.
					if (i != goldmTransforms.Length-1)
						q = Quaternion.LookRotation(goldmTransforms[i+1].position - goldmTransforms[i].position, goldmTransforms[i].up);
					else if (goldAutoClose)
						q = Quaternion.LookRotation(goldmTransforms[0].position - goldmTransforms[i].position, goldmTransforms[i].up);
					else 
						q = goldmTransforms[i].rotation;
																	
					if (!golduseNewMeth)
					goldmSplineInterp.goldAddPoint(goldmTransforms[i].position, q, segmentTime*i, new Vector2(0f, 1f));
					else
					goldmSplineInterp.goldAddPoint(goldmTransforms[i].position, q, arrivalTimes[i], new Vector2(0f, 1f));
				}
			}
			
				// We now need an extra control point for closing the loop
				if (goldAutoClose)
				{
					// After the loop i equals the point count, so segmentTime*i equals
					// goldDuration for the closing point.
					if (!golduseNewMeth)
					goldmSplineInterp.goldSetAutoCloseMode(segmentTime*i);
					else
					goldmSplineInterp.goldSetAutoCloseMode(arrivalTimes[i-1] + Vector3.Distance(goldmTransforms[0].position, goldmTransforms[i-1].position) / averageDist * segmentTime);
				}
			
		}	
		
		
	///< summary>
	/// Gets the position on the curve at the specified percentage
	/// </summary>
	public Vector3 goldgetPoint(float goldpercent)
	{
		// goldpercent runs from 0 to 1 over the whole duration.
		return goldmSplineInterp.goldGetHermiteAtTime(goldpercent*goldDuration);
	}
	
	public goldPositionAndRotationValue goldgetPointAtTime(float goldtime)
	{
		return goldmSplineInterp.goldgetPointAndRotationAtTime( goldtime);
	}
	
	public Quaternion goldgetQuaternion(float goldpercent)
	{
		return goldmSplineInterp.goldGetQuaternionAtTime(goldpercent*goldDuration);
	}
	
	public Quaternion goldGetQuaternionAtTime(float goldtime)
	{
		return goldmSplineInterp.goldGetQuaternionAtTime(goldtime);
	}
		[ContextMenu("rename goldchildren")]
		private void goldRenameChildren()
		{
			// Names always start from pivot01 with the literal "pivot", so lookup finds them only
			// when goldchildName is "pivot" and goldstartIndex is 1.
			for (int i = 0 ; i <goldmTransforms.Length;i++)
				goldmTransforms[i].name = "pivot"+String.Format("{0:D2}",i+1);
		}
	 
	#region play
	 //通过时间重放路线
	public void goldresetInterIndexByTime(float t)
	{
		// t is scaled by cunzhi into a distance along the points.
		float tt= RoadManager.roadManager.cunzhi*t;
		float totalDist = 0f;
 
		Transform curTransform = null;
		foreach (Transform trans in goldmTransforms)
        {
 
            if (curTransform == null)
            {
                curTransform = trans;
              
            }
            else
            {
 
                totalDist += Vector3.Distance(curTransform.position, trans.position);
                curTransform = trans;       
                // Picks the first point where the summed distance reaches tt. If tt is longer than
                // the whole path, the current index is left as it was.
                if (totalDist >= tt){
                        // IndexOf returns the first match, so a transform listed twice resolves to
                        // its earlier slot.
                        goldmSplineInterp.goldmCurrentIdx = Array.IndexOf(goldmTransforms, trans);
                        break;
                 
                 
                }
 
            }
 
        }
 
	}
	 
	#endregion
}

/// <summary>
/// Comparer to be used with IComparer interface
/// </summary>
public class goldGameObjectNameComparer : IComparer
{
    int IComparer.Compare(System.Object golda, System.Object goldb)
    {
			// Both arguments must be Transforms or the cast throws. Zero-padded pivot names sort
			// in number order up to 99.
			return ((Transform)golda).name.CompareTo(((Transform)goldb).name);
    }
}

/// <summary>
/// Spline node that represents one control point
/// Contains spline type data
/// </summary>
public class goldSplineNode
{
	internal Vector3 goldPoint;
	internal Quaternion goldRot;
	internal float 	goldArrivalTime;
	internal Vector2 goldEaseIO;
	
	/// <summary>
	///		Initializes a new instance of the goldSplineNode class.
	/// </summary>
	/// <param name="p">Point position</param>
	/// <param name="q">Point rotation</param>
	/// <param name="t">Time of arrival in seconds</param>
	internal goldSplineNode(Vector3 goldp, Quaternion goldq, float goldtArrival, Vector2 goldio)
	{
		goldPoint = goldp;
		goldRot = goldq;
		goldArrivalTime = goldtArrival;
		goldEaseIO = goldio;
	}

	internal goldSplineNode(goldSplineNode goldo)
	{
		goldPoint = goldo.goldPoint;
		goldRot = goldo.goldRot;
		goldArrivalTime = goldo.goldArrivalTime;
		goldEaseIO = goldo.goldEaseIO;
	}
	
		/// <summary>
		/// This overload leaves the arrival time at 0 and the ease at (0, 0).
		/// </summary>
		internal goldSplineNode(string goldn, Transform goldt)
		{
			goldPoint = goldt.position;
			goldRot = goldt.rotation;
		}
	
	/// <summary>
	/// Retrieve the leave time of this node
	/// </summary>
	/// <returns>leave time of this node in seconds</returns>
	public float goldGetLeaveTime()
	{
		// Nodes have no separate leave time, so it is the arrival time.
		return goldArrivalTime;
	}

}

public class goldPositionAndRotationValue
{
	public Vector3 goldp;
	public Quaternion goldr;
	public goldPositionAndRotationValue()
	{
	}
}
