/*
 * Builds and maintains a chain of road segments named "road_N" with a rising N, and hands out
 * their child paths by that number. On first start it clones every prefab in the four arrays at
 * x=5000, writes the clones back into the arrays, adds roadlineint-1 copies of each clone's enemy
 * lane, and sets each clone's path Duration from its length. It then spawns roadLength segments
 * from gameObj1, joins each "kaishi" child to the previous "end" child, and picks the current
 * "points" path. prepositionRoad appends a segment, Update drops the oldest one, and resetRoad
 * destroys everything tagged "road" and rebuilds.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadManager : MonoBehaviour {
	public static RoadManager roadManager;
	/// <summary>
	/// Number given to the next spawned segment; each spawn names its object "road_"+Roadname and
	/// then increments it, so every lookup by road number depends on this count.
	/// </summary>
	public int Roadname;
	/// <summary>
	/// Live segments in spawn order; index 0 is the oldest and the one RemoveRoad takes, and the
	/// last entry is the one new segments attach to.
	/// </summary>
	public List<GameObject> Shelfiocation;
	
	public GameObject[]gameObj1=new GameObject[1];
	public GameObject[]gameObj2=new GameObject[1];
	public GameObject[]gameObj3=new GameObject[1];
	public GameObject[]gameObj4=new GameObject[1];
	public int randomRoadID=6;
	
	public int roadTransform;
	public int roadTransformCount;
	
	public int Roadcount;
	
	public GameObject presentroad;
	
	public int intgoldRandom;

	/// <summary>
	/// RemoveRoad destroys the oldest segment only while this is above 1, then sets it back to 1.
	/// </summary>
	public int RemoveRoadbool;
	
	public int roadLength=8;
	
	public int shanchuI;
	
	public Transform bizhigameObj;
	
	public float totalDis1=0;
	
	public Transform lastChilid1=null;
	
	/// <summary>
	/// Each path's Duration works out to this value times its length over the reference length, so
	/// a path as long as the reference gets exactly this Duration.
	/// </summary>
	public float specificValue=100;
	
	public float cunzhi;
	
	/// <summary>
	/// False until the first chain is built; RoadStart runs the one-time prefab preparation only
	/// while it is false.
	/// </summary>
	public bool chongzhi=false;
	public Transform child;
	
	public Transform bringInTrans;
	
	public float totalDis2=0;
	
	private List<Transform> linePivots1=new List<Transform>();
	private List<Transform> linePivots2=new List<Transform>();
	private List<Transform> linePivots0=new List<Transform>();
	
	public int roadlineint=3;
	public GameObject eCarCopyline;
	
	/// <summary>
	/// Sideways offsets, along each lane 0 pivot's right vector, for enemy lanes 1 and 2.
	/// </summary>
	public int leftMaxDistance=-11;
	public int rightMaxDistance=10;

	public int resetGetline;
	
	private void Awake()
	{
		roadManager=this;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	
	//Obtain the next generation path
	public GameObject getNextRoadSplin(int roadID,int lineID,GameObject curveEnemyCar){
		// When the road is missing, the enemy car is recycled and null is returned, so callers
		// must handle null.
		GameObject obj=GameObject.Find ("road_"+roadID);
		if(obj!=null){
			return obj.transform.FindChild ("enemypoints"+lineID).gameObject;
		}else{
			EnemyManager.enemtManager.recycleEnemyCar(curveEnemyCar);
			return null;
		}		
	}
	public GameObject getRandomRoadSpline(int roadID,int lineID){
		return GameObject.Find ("road_"+roadID).transform.FindChild ("enemypoints"+lineID).gameObject;
	}
	
	public GameObject getResetRoadObj(int roadID,int lineID){
		return GameObject.Find ("road_"+roadID).transform.FindChild ("enemypoints"+lineID).gameObject;	
	}
	public GameObject getGoldLine(int id)
	{
		return GameObject.Find ("road_"+id).transform.FindChild ("points").gameObject;
	}
	
	public GameObject getPlayerSurplusLife(int roadID){
		 return presentroad= GameObject.Find ("road_"+roadID).transform.FindChild ("points").gameObject;
	}
	

	

	
	public void RoadStart()
	{
		// Preparation replaces the prefab arrays with clones, so it must run once; RepeatRoad and
		// resetRoadData set chongzhi so later rebuilds skip it.
		if(!chongzhi)
		{
			tiqianshengchengshuxing();
		
		
		
		}
     // Segments must exist before Addroad looks one up by name.
     CreateRoad();
	
	Addroad();
		
	}
	
	public void Update()
	{
		RemoveRoad();
		
	}
	
	
	
	public void CreateRoad()//Create Road Method
	{
		RepeatRoad();
	}
	
	
	
	
	//Create Road Assignment
	public void RepeatRoad()
	{
		// gameObj1 must hold at least roadLength entries; entry i becomes segment i at the origin,
		// and RepeatRoad1 moves it into line.
		roadTransformCount=roadLength;
		Shelfiocation=new List<GameObject>();
		chongzhi=true;
		for(int i=0;i<roadLength;i++)
		{
			GameObject obj=((GameObject) (Instantiate(gameObj1[i],new Vector3(0,0,0),Quaternion.Euler (0,0,0))));
			obj.name="road_"+Roadname;
			obj.tag="road";
			Roadname+= 1;
			Shelfiocation.Add(obj);
		}

		RepeatRoad1();

	
	}
	public void RepeatRoad1()
	{
		for(int i=0;i<roadLength;i++)
		{
		if(i!=0)
		{
		
		// Segment i moves by the gap between the previous "end" and its own "kaishi": end at
		// (0,0,100) and kaishi at (0,0,-20) move it by (0,0,120). Segment 0 stays put, and each
		// step needs the segment before it already moved.
		Vector3 pos=Shelfiocation[i-1].transform.FindChild ("end").position;
		Vector3 pos1=Shelfiocation[i].transform.FindChild ("kaishi").position;
		Shelfiocation[i].transform.position=Shelfiocation[i].transform.position+(pos-pos1);
		}
		
		}
	}
	
	public void Addroad()
	{
		// After a reset the list starts at road_0, so entry 1 is road_1; otherwise
		// road_(Roadcount+1) is found by name. Starting from Roadcount 0 either branch yields
		// road_1, and each later call moves one road ahead.
		if(resetGetline==1){
			presentroad=Shelfiocation[1].transform.FindChild ("points").gameObject;
			resetGetline=0;
		}else{
			presentroad=GameObject.Find ("road_"+(Roadcount+1)).transform.FindChild ("points").gameObject;
			
		}
		Roadcount++;
		
		
	}
	public SplineController getRoadSpline()
	{
		return presentroad.GetComponent<SplineController>();
	}
	
	public void prepositionRoad()
	{
		// Values 0 to 3 pick the prefab array, with array 4 turned 180 degrees about Y; any other
		// value adds nothing.
		if(roadTransform==0)
		{
		prePositionRoadRepetition(gameObj1,new Vector3(0,0,0),Quaternion.Euler (0,0,0));
		
		}else if(roadTransform==1)
		{
					prePositionRoadRepetition(gameObj2,new Vector3(0,0,0),Quaternion.Euler (0,0,0));
		
		}else if(roadTransform==2)
		{
				prePositionRoadRepetition(gameObj3,new Vector3(0,0,0),Quaternion.Euler (0,0,0));
		
		}else if(roadTransform==3)
		{
	
			prePositionRoadRepetition(gameObj4,new Vector3(0,0,0),Quaternion.Euler (0,180,0));
		}
	}
	
    public void prePositionRoadRepetition(GameObject[] gameObj1,Vector3 vec,Quaternion qua)//There is part of the road repeat
	{
	    // Integer Random.Range excludes its upper bound, so any index of the array can be picked.
	    // The new segment is then moved so its "kaishi" meets the last list entry's "end".
	    GameObject obj=((GameObject) (Instantiate(gameObj1[Random.Range(0,gameObj1.Length)],vec,qua)));
		obj.name="road_"+Roadname;
		obj.tag="road";
		Roadname+= 1;
		
		Vector3 pos=Shelfiocation[Shelfiocation.Count-1].transform.FindChild ("end").position;
		Vector3 pos1=obj.transform.FindChild ("kaishi").position;
		obj.transform.position=obj.transform.position+(pos-pos1);
		Shelfiocation.Add(obj);
	}
   
   public void RemoveRoad()       //Removes the path code
   {
	  if(RemoveRoadbool > 1)
	  {
		  RemoveRoadbool=1;
		  Destroy(Shelfiocation[0].gameObject);
		  Shelfiocation.RemoveAt(0);
		  
		  
	  
	  }
		  
	   
   }
	void OnGUI(){
		
		
	}
	public void instructions(){
		// Returns these flags, the run grade and the speed multiplier to fixed starting values
		// before the road is rebuilt and the player, enemies and flame effect are reset.
		GameController.gameController.pauseAndReset=false;
		GameController.gameController.pauseTheGameSwitch=false;
		GameController.gameController.aloneControlEnemyContr=false;
		PlayerCollider.playerCollider.runRoadGrade=0;
		playerMove.PlayerMove.coefficientSpeed=1;
		resetRoad();
		PlayerController.instance.playerConntReset(1);
		playerMove.PlayerMove.RestMoveState(false);
		EnemyManager.enemtManager.resetEnenmyManager();
		SpecialEffectsManager.specialEffectsManager.blazeFlamboyanceFlameFlareup(false);
		
	}
	public void offsaicheAnimation(){
		// Car ids 1 to 3 map to carObj indexes 0 to 2; any other id stops nothing.
		if(PlayerController.instance.selectCarId==1){
			PlayerController.instance.carObj[0].animation.Stop();
		
		}else if(PlayerController.instance.selectCarId==2){
			PlayerController.instance.carObj[1].animation.Stop();
		
		}else if(PlayerController.instance.selectCarId==3){
			PlayerController.instance.carObj[2].animation.Stop();
		}
	
	}
	
	

	
	//Large surface calculation method
	public void tiqianshengchengshuxing(){
		// Order matters: lanes are added while cloning, fuzhishuxing computes cunzhi from the
		// reference road, and only then can fuzhishuxing1 divide each length by it.
		inAdvanceSetRoadProperty(gameObj1);
		inAdvanceSetRoadProperty(gameObj2);
		inAdvanceSetRoadProperty(gameObj3);
		inAdvanceSetRoadProperty(gameObj4);
		fuzhishuxing();
		fuzhishuxing1(gameObj1);
		fuzhishuxing1(gameObj2);
		fuzhishuxing1(gameObj3);
		fuzhishuxing1(gameObj4);
	
	}
	public void inAdvanceSetRoadProperty(GameObject[] gameObj1){
		for(int i=0;i<gameObj1.Length;i++){
			// Clones sit far away at x=5000 and are tagged "wuxiao", so deleteAllRoad, which finds
			// only "road" tags, keeps them. Because each clone is written back into the array,
			// later spawns copy it along with its added lanes and Duration.
			GameObject obj=((GameObject) (Instantiate(gameObj1[i],new Vector3(5000,0,0),Quaternion.Euler (0,0,0))));
			obj.name="shanchu"+shanchuI;
			obj.tag="wuxiao";
			gameObj1[i]=obj;
			shanchuI+= 1;
			
			//When it comes to controlling the lane of the opponent car route 
			enemyCarlineCopy(obj);
		}
		
	}
	
	//Calculate surface weight
	public void fuzhishuxing(){
		// Entry 2 of gameObj1 is the reference road, so the array needs at least three entries;
		// its length sums the distances from pivot01 to pivot02 and onward, up to the child count.
		bizhigameObj=gameObj1[2].transform.FindChild("points");
		lastChilid1=null;
		for(int i=1;i<bizhigameObj.childCount+1;i++)
		{
			if(lastChilid1==null)
			{
				lastChilid1=bizhigameObj.FindChild("pivot"+string.Format("{0:D2}",i));
			}
			else
			{
				totalDis1+=Vector3.Distance(bizhigameObj.FindChild("pivot"+string.Format("{0:D2}",i)).position,lastChilid1.position);
				lastChilid1=bizhigameObj.FindChild("pivot"+string.Format("{0:D2}",i));
	
			}
		}
		// A 500-unit reference path with specificValue 100 gives cunzhi 5.
		cunzhi=totalDis1/specificValue;
				
		GoldManager.goldmanager.goldsuanfa(gameObj1[2].name);
	
	}
	
	
	//Calculate the length of the required road
	public void fuzhishuxing1(GameObject[] gameObj1){
		for(int j=0;j<gameObj1.Length;j++){
			Transform lastChilid=null;
			bringInTrans=gameObj1[j].transform.FindChild("points");
			totalDis2=0;
			for(int i=1;i<bringInTrans.childCount+1;i++)
			{
				if(lastChilid==null)
				{
					lastChilid=bringInTrans.FindChild("pivot"+string.Format("{0:D2}",i));
				}
				else
				{
					totalDis2+=Vector3.Distance(bringInTrans.FindChild("pivot"+string.Format("{0:D2}",i)).position,lastChilid.position);
					lastChilid=bringInTrans.FindChild("pivot"+string.Format("{0:D2}",i));
				}
			}
			
			
			// With cunzhi 5, a 250-unit path gets Duration 50, so every path is run at cunzhi
			// units per time unit.
			bringInTrans.GetComponent<SplineController>().Duration=totalDis2/cunzhi;
			
			//Assigned to the total length
			bringInTrans.GetComponent<SplineController>().currentLength=totalDis2;
			}
		
	}
	
	
	//Keep up to date with the route
	public void EnemypivotReset1(GameObject gameObject){
		linePivots0=new List<Transform>();
		linePivots1=new List<Transform>();
		linePivots2=new List<Transform>();
		Transform childObjcet=gameObject.transform;
		// Only lanes 1 and 2 are gathered, whatever roadlineint is.
		for(int i=1;i<roadlineint;i++)
		{
			foreach(Transform child in childObjcet.FindChild ("enemypoints"+i) ){
			   
				if(i==1){
					linePivots1.Add (child);
				}else if(i==2){
					linePivots2.Add (child);
				}
			}
		
		}
        foreach(Transform child1 in childObjcet.FindChild ("enemypoints0") ){
			
					linePivots0.Add (child1);
			
		}
		
		for(int i=0;i<linePivots1.Count;i++){
			
			// Lane pivots pair with lane 0 pivots by child index, which works because the lanes
			// are copies of lane 0. A lane 0 pivot at local (0,0,5) with right (1,0,0) puts lane 1
			// at (-11,0,5) and lane 2 at (10,0,5).
			linePivots1[i].localPosition=linePivots0[i].localPosition+linePivots0[i].right*leftMaxDistance;
			
		}
		for(int j=0;j<linePivots2.Count;j++){
			linePivots2[j].localPosition=linePivots0[j].localPosition+linePivots0[j].right*rightMaxDistance;
			
		}
		
		
		
		
		
	}
	
	
	//Attributes of the opponent -supplement path
	public void enemyCarlineCopy(GameObject gameObj){
		eCarCopyline=gameObj.transform.FindChild("enemypoints0").gameObject;
		for(int i=1;i<roadlineint;i++){
			// Each copy sits under the road at unit local scale, named as getNextRoadSplin looks
			// it up, and lies on lane 0 until EnemypivotReset1 offsets it.
			GameObject eCarlineCopy=(GameObject)Instantiate(eCarCopyline,eCarCopyline.transform.position,eCarCopyline.transform.rotation);
			eCarlineCopy.transform.parent=gameObj.transform;
			eCarlineCopy.transform.localScale=new Vector3(1,1,1);
			eCarlineCopy.name="enemypoints"+i;
		}
		EnemypivotReset1(gameObj);
	}
	
	
	public void resetRoad(){
		deleteAllRoad();
		resetRoadData();
		RoadStart();
	}
	
	
	public void deleteAllRoad(){
		GameObject[]game=GameObject.FindGameObjectsWithTag("road");
			for(int i=0;i<game.Length;i++){		
			  	 Destroy(game[i].gameObject);
			  }
		
	}
	
	//reset game data
	public void resetRoadData(){
		// Naming restarts at road_0, chongzhi skips repeat preparation, and resetGetline makes the
		// next Addroad read the list.
		RemoveRoadbool=0;
		Roadname=0;
		Roadcount=0;
		chongzhi=true;
		resetGetline=1;
		roadTransform=0;
		roadTransformCount=roadLength;
	
	}
	
	
	public GameObject getNextRoadOverallLength(){
		 // The player's path is a child of a road named "road_N"; "road_7" returns road_8, or null
		 // if that road does not exist.
		 string roadName=PlayerController.instance.naviSpline.transform.parent.name;
			string[] words=roadName.Split("_"[0]);
			int roadID=int.Parse(words[1]);
		if(GameObject.Find("road_"+(roadID+1))==null){
			return null;
		}else{
			return GameObject.Find("road_"+(roadID+1));
		}
		
	}

	public GameObject getGoldObj(int roadid){
		return GameObject.Find("road_"+roadid).transform.FindChild("points").gameObject;
		
	}
}
