/*
 * Places a coin on the road spline. Each placement method copies the road spline's Duration into
 * goldSplineController, rebuilds its control points, moves the interpolator's index to the segment
 * for goldnaviTime, samples the point at that time and adds a lane offset. goldPlayerStart takes
 * the lane from its argument; the other three add a random time to goldnaviTime and pick a random
 * lane. Awake fills goldtr, which every placement writes to.
 */
using UnityEngine;

public class goldShengcheng : MonoBehaviour {
		
		public float goldnaviAcceleration;
		public float goldnaviTime;
	public goldSplineController goldnaviSpline;
	public Transform goldtr;
		public static goldShengcheng goldshengcheng;
		public bool goldisNavi;
	
		void Awake()
		{
			goldshengcheng = this;
			goldtr = transform;
		}
		// Use this for initialization
		void Start () {
		
		}
		/// <summary>
		/// move 0 is the centre, 1 is 4.5 units right and 2 is 4.5 left, each raised 2 units; any
		/// other value leaves the position unchanged.
		/// </summary>
		public void goldPlayerStart(string str,int move,float suiji)
		{
		// Duration must be copied before the rebuild, since goldSetupSplineInterpolator divides
		// goldDuration by the point count to get each point's time.
		gameObject.GetComponent<goldSplineController>().goldDuration =gameObject.GetComponent<goldSplineController>().goldSplineRoot.GetComponent<SplineController>().Duration;
				gameObject.GetComponent<goldSplineController>().goldGetAllChildAndInit();
		  		// Walks the summed distance between points until it reaches RoadManager.cunzhi
		  		// times the time, and starts the interpolator at that point.
		  		gameObject.GetComponent<goldSplineController>().goldresetInterIndexByTime(goldnaviTime);
                goldPositionAndRotationValue p = gameObject.GetComponent<goldSplineInterpolator>().goldgetPointAndRotationAtTime(goldnaviTime);
				if(move == 0){
				goldtr.position = p.goldp + new Vector3(0f,2f,0f);
						}
				else if(move == 1){
				goldtr.position = p.goldp + Vector3.right*4.5f + Vector3.up*2f;
						}
				else if(move == 2){
				goldtr.position = p.goldp + Vector3.left*4.5f + Vector3.up*2f;
						}
				 
		}
	public void magnetPlayerStart(string str){
			gameObject.GetComponent<goldSplineController>().goldDuration =gameObject.GetComponent<goldSplineController>().goldSplineRoot.GetComponent<SplineController>().Duration;

				
        // goldnaviTime keeps growing: each call adds a random amount between 0 and duration minus
        // 1, so with duration 10 and goldnaviTime 3 the new time is between 3 and 12.
        goldnaviTime = goldnaviTime + Random.Range(0f,gameObject.GetComponent<goldSplineController>().goldDuration-1f);
		gameObject.GetComponent<goldSplineController>().goldGetAllChildAndInit();
   		 gameObject.GetComponent<goldSplineController>().goldresetInterIndexByTime(goldnaviTime);
				goldPositionAndRotationValue p = gameObject.GetComponent<goldSplineInterpolator>().goldgetPointAndRotationAtTime(goldnaviTime);
		// The int Range excludes 3, so tu is 0, 1 or 2; here 1 is left and 2 is right, the reverse
		// of move in goldPlayerStart.
		int tu = Random.Range(0,3);
		if(tu == 0){
	    goldtr.position = p.goldp + new Vector3(0f,0f,0f);
			}
		else if(tu == 1){
		  goldtr.position = p.goldp + new Vector3(-4.5f,0f,0f);
			}
		else if(tu==2){
		 goldtr.position = p.goldp + new Vector3(4.5f,0f,0f);
			}
		
		}
	public void sprintPlayerStart(string str){
		
			gameObject.GetComponent<goldSplineController>().goldDuration =gameObject.GetComponent<goldSplineController>().goldSplineRoot.GetComponent<SplineController>().Duration;
		  goldnaviTime = goldnaviTime + Random.Range(0f,gameObject.GetComponent<goldSplineController>().goldDuration-1f);
				gameObject.GetComponent<goldSplineController>().goldGetAllChildAndInit();
		   gameObject.GetComponent<goldSplineController>().goldresetInterIndexByTime(goldnaviTime);
                goldPositionAndRotationValue p = gameObject.GetComponent<goldSplineInterpolator>().goldgetPointAndRotationAtTime(goldnaviTime);
		int tu = Random.Range(0,3);
		if(tu == 0){
		// Sprint coins sit 1 unit above the spline; magnet and invincible coins sit on it.
		goldtr.position = p.goldp + new Vector3(0f,1f,0f);
			}
		else if(tu == 1){
		goldtr.position = p.goldp + new Vector3(-4.5f,1f,0f);
			}
		else if(tu==2){
		goldtr.position = p.goldp + new Vector3(4.5f,1f,0f);
			}
		
		}
	public void invinciblePlayerStart(string str){
			gameObject.GetComponent<goldSplineController>().goldDuration =gameObject.GetComponent<goldSplineController>().goldSplineRoot.GetComponent<SplineController>().Duration;
				
		goldnaviTime = goldnaviTime + Random.Range(0f,gameObject.GetComponent<goldSplineController>().goldDuration-1f);
		gameObject.GetComponent<goldSplineController>().goldGetAllChildAndInit();
		gameObject.GetComponent<goldSplineController>().goldresetInterIndexByTime(goldnaviTime);
                goldPositionAndRotationValue p = gameObject.GetComponent<goldSplineInterpolator>().goldgetPointAndRotationAtTime(goldnaviTime);
		int tu = Random.Range(0,3);
		if(tu == 0){
		 goldtr.position = p.goldp + new Vector3(0f,0f,0f);
			}
		else if(tu == 1){
		 goldtr.position = p.goldp + new Vector3(-4.5f,0f,0f);
			}
		else if(tu==2){
		 goldtr.position = p.goldp + new Vector3(4.5f,0f,0f);
			}
		}

}
