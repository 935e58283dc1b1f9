/*
 * Spawns coin groups and power-up pickups for a curve object found by name. Names are expected in
 * the form prefix_number, and the number after the underscore both selects the curve each spawn
 * follows through goldSpline and forms the two-digit suffix of its name. goldsuanfa should run
 * before createGold, since it sets linshijia, the time step that spaces coin start times. Every
 * spawn is placed far off at (1000,0,0) and parented under the named object, so removing that
 * object removes them.
 */
using UnityEngine;

public class GoldManager : MonoBehaviour {
	public static GoldManager goldmanager;//单例
	public GameObject goldyuzhi;
	public GameObject[] golds;
	public float linshibiliD;
	public float  linshijia;
	public GameObject kongwuti;
	public int rangepianmove;
	public float goldsuiji;
	public int goldshu = 10;//金币预置体数量
	public int biliD = 100;//每隔四秒生成概率
	public GameObject goldParent;
	public GameObject magnetPreformed;
	public GameObject sprintPreformed;
	public GameObject invinciblePreformed;


	void Start () {
		goldmanager=this;
	}

	void Update () {
		
	}
	
	//创建金币算法，使根据不断扩大的s曲线动态的生成金币
	public void goldsuanfa(string cstr){
		linshijia = GameObject.Find(cstr).transform.FindChild("points").GetComponent<SplineController>().Duration;
		// biliD/10 is integer division before it becomes a float; with 100 and a Duration of 20,
		// the final step is 10/20 + 0.5 = 1.0. The second assignment replaces the first.
		linshibiliD = biliD/10;
		linshijia = linshibiliD/GameObject.Find(cstr).transform.FindChild("points").GetComponent<SplineController>().Duration+0.5f;

	}


	public void createGold(string cstr,int fenbu){//创建金币,金币的数量在Gold预设体内可见


		// A group is created for each i below fenbu-5 that is a multiple of 5; fenbu 17 gives
		// groups at i 0, 5 and 10.
		for(int i = 0 ; i< fenbu-5; i++ ){				//在s曲线图内判定生成金币的位置
			if(i%5==0){
				GameObject linshi = Instantiate(goldParent,new Vector3(1000,0,0),Quaternion.Euler(270,0,0))as GameObject;

				linshi.transform.parent = GameObject.Find(cstr).gameObject.transform;
				// A name without an underscore, or with no integer after it, makes the index or
				// int.Parse throw.
				string[] spliters =cstr.Split(new char[] { '_' });
				int splitid= int.Parse(spliters[1]);
				linshi.gameObject.name="goldfuji"+string.Format("{0:D2}",splitid);
				// One lane offset of 0, 1 or 2 (the integer upper bound is excluded) is shared by
				// every coin in the group.
				rangepianmove = Random.Range(0,3);
				//创建金币个数
				for(int createswtich=0;createswtich<goldshu;createswtich++){
					GameObject linshii = Instantiate(goldyuzhi,new Vector3(1000,0,0),Quaternion.Euler(270,0,0))as GameObject;

					//切图的关键步骤
					string[] splitersl =cstr.Split(new char[] { '_' });
					int splitidl= int.Parse(splitersl[1]);
					if(createswtich == 0){									//选出第一个，以便于拿borderskeleton中1的s曲线
						//关键步骤关联父物体以便于统一选择清除
						linshii.transform.parent = linshi.transform;
						//关键步骤选出正确的的s曲线
						linshii.GetComponent<goldSplineController> ().goldSpline (splitidl);
						//给金币设置动态出生时间（虽然他们现在都是一模一样的时间和速度）
						linshii.GetComponent<goldShengcheng> ().goldnaviTime = linshijia*createswtich+linshijia*i*10;
						linshii.GetComponent<goldShengcheng>().goldPlayerStart(cstr,rangepianmove,goldsuiji);

					}
					else if (createswtich >0 ){


						//关键步骤关联父物体以便于统一选择清除
						linshii.transform.parent = linshi.transform;
						//关键步骤选出正确的的s曲线
						linshii.GetComponent<goldSplineController> ().goldSpline (splitidl);
						//给金币设置动态出生时间（虽然他们现在都是一模一样的时间和速度）
						linshii.GetComponent<goldShengcheng> ().goldnaviTime = linshijia*createswtich+linshijia*i*10;
						linshii.GetComponent<goldShengcheng>().goldPlayerStart(cstr,rangepianmove,goldsuiji);
					}
				}

			}
		}

	}




	public void createmagnet(string cstr){//创建道具_磁铁
		// Each prop creator binds the pickup to its curve and starts it before parenting it, and
		// names it with its own prefix plus the two-digit curve number.
		GameObject linshiii = Instantiate(magnetPreformed,new Vector3(1000,0,0),Quaternion.Euler(0,0,0))as GameObject;
		string[] splitersl =cstr.Split(new char[] { '_' });
		int splitidl= int.Parse(splitersl[1]);
		linshiii.gameObject.name="xijin"+string.Format("{0:D2}",splitidl);

		linshiii.GetComponent<goldSplineController> ().goldSpline (splitidl);
		linshiii.GetComponent<goldShengcheng> ().magnetPlayerStart(cstr);  
		linshiii.transform.parent = GameObject.Find(cstr).gameObject.transform;

	}
	public void createsprint(string cstr){//创建道具_冲刺
		GameObject linshiii = Instantiate(sprintPreformed,new Vector3(1000,0,0),Quaternion.Euler(0,0,0))as GameObject;
		string[] splitersl =cstr.Split(new char[] { '_' });
		int splitidl= int.Parse(splitersl[1]);
		linshiii.gameObject.name="chong"+string.Format("{0:D2}",splitidl);
		
		linshiii.GetComponent<goldSplineController> ().goldSpline (splitidl);
		linshiii.GetComponent<goldShengcheng> ().sprintPlayerStart(cstr);  
		linshiii.transform.parent = GameObject.Find(cstr).gameObject.transform;
		
	}

	public void createInvincible(string cstr){//创建道具_无敌
		GameObject linshiii = Instantiate(invinciblePreformed,new Vector3(1000,0,0),Quaternion.Euler(0,0,0))as GameObject;
		string[] splitersl =cstr.Split(new char[] { '_' });
		int splitidl= int.Parse(splitersl[1]);
		linshiii.gameObject.name="wudi"+string.Format("{0:D2}",splitidl);
		
		linshiii.GetComponent<goldSplineController> ().goldSpline (splitidl);
		linshiii.GetComponent<goldShengcheng> ().invinciblePlayerStart(cstr);  
		linshiii.transform.parent = GameObject.Find(cstr).gameObject.transform;
		
	}

}
