/*
 * A single-array copy of the road builder, driving SplineController1 paths. Start builds at once:
 * each gameObj11 entry is cloned to x=5000 and written back, path Durations are set relative to
 * the path of the entry at index 2, roadLength1 segments named "road_N" are spawned and joined end
 * to start, and the current "points" path is chosen, after which PlayerController1.PlayerStart1
 * runs. Unlike RoadManager it has no one-time guard and adds no enemy lanes. Update drops the
 * oldest segment when RemoveRoadbool1 is above 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadManager1 : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so it is in place before any Start runs.
	/// </summary>
	public static RoadManager1 roadManager1;
	public int roadLength1=8;
	public int Roadname1;
	public List<GameObject> Shelfiocation1;
	
	/// <summary>
	/// Needs at least roadLength1 entries for the first chain and at least three for the reference
	/// at index 2.
	/// </summary>
	public GameObject[]gameObj11=new GameObject[1];
	public int randomRoadID1=6;
	
	
	
	
	public int roadTransform1;
	public int roadTransformCount1;
	
	public int Roadcount1;
	
	public GameObject presentroad1;
	

	public int RemoveRoadbool1;
	

	public int shanchuI1;
	
	public Transform bizhigameObj1;
	
	public float totalDis11=0;
	
	public Transform lastChilid11=null;
	
	public float specificValue1=100;
	
	public float cunzhi1;
	
	public Transform child1;
	
	public Transform bringInTrans1;
	
	public float totalDis21=0;



	public int resetGetline1;
	
	private void Awake()
	{
		roadManager1=this;
	}
	
	// Use this for initialization
	void Start () {
		// The road is built before the player start call.
		resetRoad1();
		PlayerController1.playerController1.PlayerStart1();
	}
	
	public GameObject getPlayerSurplusLife1(int roadID1){
		 return presentroad1= GameObject.Find ("road_"+roadID1).transform.FindChild ("points").gameObject;
	}
	

	

	
	public void RoadStart1()
	{

     // Runs on every call, so each call replaces gameObj11 with clones of its current entries.
     tiqianshengchengshuxing1();
	CreateRoad1();
	
	Addroad1();
		
	}
	
	public void Update()
	{
		RemoveRoad1();
		
	}
	
	
	
	public void CreateRoad1()//Create Road Method
	{
	
		RepeatRoad1();
	}
	
	
	
	
	//Create Road Assignment
	public void RepeatRoad1()
	{
		roadTransformCount1=roadLength1;
		Shelfiocation1=new List<GameObject>();
		for(int i=0;i<roadLength1;i++)
		{
			GameObject obj=((GameObject) (Instantiate(gameObj11[i],new Vector3(0,0,0),Quaternion.Euler (0,0,0))));
			obj.name="road_"+Roadname1;
			obj.tag="road";
			Roadname1+= 1;
			Shelfiocation1.Add(obj);
		}

		RepeatRoad11();

	
	}
	public void RepeatRoad11()
	{
		for(int i=0;i<roadLength1;i++)
		{
		if(i!=0)
		{
		
		// Each segment after the first moves so its "kaishi" meets the previous segment's "end".
		Vector3 pos=Shelfiocation1[i-1].transform.FindChild ("end").position;
		Vector3 pos1=Shelfiocation1[i].transform.FindChild ("kaishi").position;
		Shelfiocation1[i].transform.position=Shelfiocation1[i].transform.position+(pos-pos1);
		}
		
		}
	}
	
	public void Addroad1()
	{
		if(resetGetline1==1){
			// After a data reset, entry 1 (road_1) is used directly; otherwise road_(Roadcount1+1)
			// is found by name.
			presentroad1=Shelfiocation1[1].transform.FindChild ("points").gameObject;
			resetGetline1=0;
		}else{
			presentroad1=GameObject.Find ("road_"+(Roadcount1+1)).transform.FindChild ("points").gameObject;
			
		}
		Roadcount1++;
		
		
	}
	public SplineController1 getRoadSpline1()
	{
		return presentroad1.GetComponent<SplineController1>();
	}
	
	public void prepositionRoad1()
	{
		// Only a roadTransform1 of 0 appends a segment.
		if(roadTransform1==0)
		{
		prePositionRoadRepetition1(gameObj11,new Vector3(0,0,0),Quaternion.Euler (0,0,0));
		
		}
	}
	
    public void prePositionRoadRepetition1(GameObject[] gameObj11,Vector3 vec1,Quaternion qua1)//There is part of the road repeat
	{
	    // A random index over the whole array, then joined to the last list entry.
	    GameObject obj=((GameObject) (Instantiate(gameObj11[Random.Range(0,gameObj11.Length)],vec1,qua1)));
		obj.name="road_"+Roadname1;
		obj.tag="road";
		Roadname1+= 1;
		
		Vector3 pos=Shelfiocation1[Shelfiocation1.Count-1].transform.FindChild ("end").position;
		Vector3 pos1=obj.transform.FindChild ("kaishi").position;
		obj.transform.position=obj.transform.position+(pos-pos1);
		Shelfiocation1.Add(obj);
	}
   
   public void RemoveRoad1()       //Removes the path code
   {
	  // Destroys the oldest segment and sets the flag back to 1.
	  if(RemoveRoadbool1 > 1)
	  {
		  RemoveRoadbool1=1;
		  Destroy(Shelfiocation1[0].gameObject);
		  Shelfiocation1.RemoveAt(0);
		  
		  
	  
	  }
	   
   }


		
	//Large surface calculation method
	public void tiqianshengchengshuxing1(){
		inAdvanceSetRoadProperty1(gameObj11);
	
	
		fuzhishuxing1();
		fuzhishuxing11(gameObj11);
		
	}
	public void inAdvanceSetRoadProperty1(GameObject[] gameObj11){
		for(int i=0;i<gameObj11.Length;i++){
			GameObject obj=((GameObject) (Instantiate(gameObj11[i],new Vector3(5000,0,0),Quaternion.Euler (0,0,0))));
			obj.name="shanchu"+shanchuI1;
			obj.tag="wuxiao";
			gameObj11[i]=obj;
			shanchuI1+= 1;
		}
		
	}
	
	
	public void fuzhishuxing1(){
		bizhigameObj1=gameObj11[2].transform.FindChild("points");
		lastChilid11=null;
		for(int i=1;i<bizhigameObj1.childCount+1;i++)
		{
			if(lastChilid11==null)
			{
				lastChilid11=bizhigameObj1.FindChild("pivot"+string.Format("{0:D2}",i));
			}
			else
			{
				totalDis11+=Vector3.Distance(bizhigameObj1.FindChild("pivot"+string.Format("{0:D2}",i)).position,lastChilid11.position);
				lastChilid11=bizhigameObj1.FindChild("pivot"+string.Format("{0:D2}",i));
	
			}
		}
		// A 500-unit reference path with specificValue1 100 gives cunzhi1 5.
		cunzhi1=totalDis11/specificValue1;
		
		
		
	
	}
	public void fuzhishuxing11(GameObject[] gameObj11){
		for(int j=0;j<gameObj11.Length;j++){
			Transform lastChilid=null;
			bringInTrans1=gameObj11[j].transform.FindChild("points");
			totalDis21=0;
			for(int i=1;i<bringInTrans1.childCount+1;i++)
			{
				if(lastChilid==null)
				{
					lastChilid=bringInTrans1.FindChild("pivot"+string.Format("{0:D2}",i));
				}
				else
				{
					totalDis21+=Vector3.Distance(bringInTrans1.FindChild("pivot"+string.Format("{0:D2}",i)).position,lastChilid.position);
					lastChilid=bringInTrans1.FindChild("pivot"+string.Format("{0:D2}",i));
				}
			}
			
			
			// Duration1 is length over cunzhi1, so a 250-unit path gets 50.
			bringInTrans1.GetComponent<SplineController1>().Duration1=totalDis21/cunzhi1;
			
			//Assigned to the total length
			bringInTrans1.GetComponent<SplineController1>().currentLength1=totalDis21;
			}
		
	}
	
	
	
	public void resetRoad1(){
		RoadStart1();
	}
	
	
	//reset game data
	public void resetRoadData1(){
		// Naming restarts at road_0, and the next Addroad1 reads entry 1 of the list.
		RemoveRoadbool1=0;
		Roadname1=0;
		Roadcount1=0;
		resetGetline1=1;
		roadTransform1=0;
		roadTransformCount1=roadLength1;
		
	}
	
	
	public GameObject getNextRoadOverallLength1(){
		 // Parses N from the player's road name "road_N" and returns road_(N+1), or null if that
		 // road is missing.
		 string roadName=PlayerController1.instance1.naviSpline1.transform.parent.name;
			string[] words=roadName.Split("_"[0]);
			int roadID=int.Parse(words[1]);
		if(GameObject.Find("road_"+(roadID+1))==null){
			return null;
		}else{
			return GameObject.Find("road_"+(roadID+1));
		}
		
	}
}
