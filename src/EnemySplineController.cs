/*
 * Builds and queries the time-based interpolator that moves one enemy car. A road root from
 * RoadManager supplies numbered pivot children, which EnemyGetAllChildAndInit collects.
 * EnemySetupSplineInterpolator then gives each pivot an arrival time, either evenly spaced over
 * EnemyDuration or in proportion to segment length. EnemyController samples the result by time
 * through EnemygetPointAtTime. resetInterIndexByTime and getmaodian jump the current segment to a
 * given time by walking pivot distances at the cunzhi rate. If the root disappears, Update hands
 * the car back to EnemyManager.
 */
using UnityEngine;
using System.Collections;
[AddComponentMenu( "Splines/Enemy Spline Controller" )]
//使得赛道上的元素顺讯满足行驶逻辑性，成为合理的插值器
[RequireComponent( typeof ( EnemySplineInterpolator ) )] 
public class EnemySplineController : MonoBehaviour
{

	/// <summary>
	/// Each instance's Start overwrites this, so it holds the last one started.
	/// </summary>
	public static EnemySplineController EnemyThiss;
    public GameObject EnemySplineRoot;
	public float enemySecondDuration;//解决赛道最后数据出错的问题，增加了利用插值器的横向数值汇总再出发
	/// <summary>
	/// Total time the pivots are spread over; EnemyController overwrites it from the road's points
	/// SplineController before each rebuild.
	/// </summary>
	public float EnemyDuration = 100;//样条赛道默认持续时间
	public bool EnemyAutoStart = true;//开启导航的选项
	/// <summary>
	/// NODE uses each pivot's own rotation; TANGENT faces each pivot toward the next one.
	/// </summary>
	public EnemyeOrientationMode EnemyOrientationMode;//插值器模式
	public EnemyeWrapMode WrapMode;//插值器模式
	/// <summary>
	/// When true, the path loops back to the first pivot, adding one segment to the time split.
	/// </summary>
	public bool EnemyAutoClose;//各种模式进入/退出的选项
	private EnemySplineInterpolator EnemymSplineInterp;
	public bool EnemyHideOnExecute = true;//激活路线选用
	public string enemyChildName = "pivot";//插值器内部管理的赛道子组件名称
	public int EnemychildIndex = 1;	//parent下 子物体从第？个开始执行Splines
	public Transform[] EnemymTransforms;//细化渲染赛道的内部组件
	/// <summary>
	/// false spaces pivots evenly in time; true spaces them by segment length.
	/// </summary>
	public bool EnemyuseNewMeth;//模式调用的条件
	private EnemyController enemyController;
	public bool isInit;
	public Transform eGetAllInit;
	/// <summary>
	/// Distance summed by getmaodian up to the pivot where it stopped.
	/// </summary>
	public float timeShengCheng;

	private void Awake()  
	{
		
	}

	void Start () {
		EnemyThiss = this;
	}

	//如果设定的赛道丢失则回收该车辆
	void Update () {
		if (EnemySplineRoot==null)
		{
			EnemyManager.enemtManager.recycleEnemyCar(gameObject);
		}
	}

    //选择赛道的ID和轨道的ID
    public void enemySplineRootAssignment(int roadID,int lineID) {
        // Only the root changes here; the interpolator keeps its old points until
        // EnemyGetAllChildAndInit runs.
        EnemySplineRoot = RoadManager.roadManager.getRandomRoadSpline(roadID,lineID);
    }

    public void goldSpline(int roadID) {
        EnemySplineRoot = RoadManager.roadManager.getGoldLine(roadID);
    }

    //复杂的额情况下获取下一条路面道路
    public void enemySplineRootNextAssignment(int roadID,int lineID,GameObject curveEnemyCar) {
        EnemySplineRoot = RoadManager.roadManager.getNextRoadSplin(roadID, lineID, curveEnemyCar);
    }

    //设定导航赛道前的预处理
    public void EnemySetup(GameObject gameObj)
	{
		// The interpolator reference is assigned only here, so EnemygetPointAtTime returns null
		// until the first setup.
		EnemymSplineInterp = GetComponent( typeof ( EnemySplineInterpolator ) ) as EnemySplineInterpolator;
		EnemySetupSplineInterpolator(gameObj);
		// Interpolation starts only after every point has been added by the call above.
		EnemymSplineInterp.EnemyStartInterpolation(true, WrapMode);
	}

    //得到的总赛道样条数据\抽取每段条赛道的数据计算数学得出的导航时长数据[可以是随机得出的/固定和预制的]
    [ContextMenu("EnemyGetAllChildAndInit")]
	public void EnemyGetAllChildAndInit()
	{	
		// With no root, the previous pivots and interpolator are left as they were.
		if (EnemySplineRoot==null)
		{
			return;
		}
		
		EnemymTransforms = new Transform[EnemySplineRoot.transform.childCount];
		for( int i = 0; i < EnemySplineRoot.transform.childCount; i++ )
		{
			// Pivots are found by name as enemyChildName plus a two-digit number starting at
			// EnemychildIndex, e.g. pivot01, pivot02; a missing name leaves a null entry.
			EnemymTransforms[i] = EnemySplineRoot.transform.Find( enemyChildName + string.Format( "{0:D2}", EnemychildIndex + i ) );
		}
		EnemySetup(gameObject);
	}

    //限定时长条件下，根据预设的参数恒定计算赛道的状态[赛道的插值发生了作用，将数值转化为了时间维度的参数操作]
    public void resetInterIndexByTime(float t)
    {
        // Converts time to distance at the shared speed; the index is set to the segment that ends
        // at the first pivot where the summed path length reaches that distance. If it never
        // reaches it, the index is left unchanged.
        float dTime = RoadManager.roadManager.cunzhi * t;
        float dic=0f;
        Transform previousChilds = null;
        Transform currentChild = null;
        for (int i=0;i< EnemymTransforms.Length; i++)
        {
            currentChild = EnemymTransforms[i];
            if (previousChilds==null)
            {
                previousChilds = currentChild;
            }
            else
            {
                dic += Vector3.Distance(previousChilds.position, currentChild.position);
                previousChilds = currentChild;
                // Example: with cunzhi 10 and t 4 the target is 40. With pivots 15 apart, the
                // distance is 15, then 30, then 45 at i = 3, so the index becomes 3.
                if (dic>=dTime)
                {
                    EnemymSplineInterp.EnemymCurrentIdx = i;
                    break;
                }
            }
        }
    }

    //创建赛道和激活导航
    public void EnemySetupSplineInterpolator(GameObject gameObj)
	{
		EnemymSplineInterp.EnemyReset();

		// Even time per segment: duration 100 over 5 pivots gives 100/4 = 25 for an open path, or
		// 100/5 = 20 when closed, since the loop adds a fifth segment.
		float singlePercent = EnemyAutoClose ? EnemyDuration / EnemymTransforms.Length : EnemyDuration / (EnemymTransforms.Length - 1);
		Transform eprevious = null;
		float elength = 0;
		foreach( Transform child in EnemymTransforms)
		{
			if (eprevious==null)
			{
				eprevious = child;
			}else{
				elength += Vector3.Distance (child.position, eprevious.position);
				eprevious = child;
			}
		}

		// Average segment length, divided on the same basis as singlePercent so the two ratios
		// match.
		float singlePercents = EnemyAutoClose ? elength / EnemymTransforms.Length : elength / (EnemymTransforms.Length - 1);

		float[] arrive = new float[EnemymTransforms.Length];
		int num = 0;

		eprevious = null;
		num = 0;
		foreach( Transform child in EnemymTransforms)
		{
			if (eprevious==null)
			{
				eprevious = child;
				arrive [num] = 0;
				num++;
			}else{
				// Time for this segment in proportion to its length: segment / average segment *
				// average time. E.g. a segment twice the average takes twice singlePercent.
				float segmentTime = (Vector3.Distance (child.position, eprevious.position) / singlePercents) * singlePercent;
				// arrive holds cumulative times from 0. Example: gaps of 10, 10 and 20 with
				// duration 75 give singlePercent 25 and an average of 13.33, so the arrivals are
				// 0, 18.75, 37.5 and 75, ending at EnemyDuration.
				arrive [num] = segmentTime+arrive [num-1];
				num++;
				eprevious = child;
			}
		}

		// i is declared outside the loop because afterward it equals the pivot count, which the
		// closing time uses.
		int i = 0;
		for( ; i < EnemymTransforms.Length; i++ )
		{
			if( EnemyOrientationMode == EnemyeOrientationMode.EnemyNODE )
			{
				if (EnemyuseNewMeth == false) {
					EnemymSplineInterp.EnemyAddPoint( EnemymTransforms[i].position, EnemymTransforms[i].rotation, singlePercent * i, new Vector2( 0, 1 ) );
				} else {
					EnemymSplineInterp.EnemyAddPoint( EnemymTransforms[i].position, EnemymTransforms[i].rotation, arrive[i], new Vector2( 0, 1 ) );
				}
			}
			else if( EnemyOrientationMode == EnemyeOrientationMode.EnemyTANGENT )
			{
				Quaternion tempRot;
				// The last pivot has no next one: a closed path faces back to the first pivot, and
				// an open path keeps the pivot's own rotation.
				if( i == EnemymTransforms.Length - 1 )
				{
					if( EnemyAutoClose )
						tempRot = Quaternion.LookRotation( EnemymTransforms[0].position - EnemymTransforms[i].position, EnemymTransforms[i].up );
					else
						tempRot = EnemymTransforms[i].rotation;
				}
				else
					tempRot = Quaternion.LookRotation( EnemymTransforms[i + 1].position - EnemymTransforms[i].position, EnemymTransforms[i].up );

				if (EnemyuseNewMeth == false) {
					EnemymSplineInterp.EnemyAddPoint( EnemymTransforms[i].position, tempRot, singlePercent * i, new Vector2( 0, 1 ) );
				} else {
					EnemymSplineInterp.EnemyAddPoint( EnemymTransforms[i].position, tempRot, arrive[i], new Vector2( 0, 1 ) );
				}
			}
		}
		if( EnemyAutoClose ) {
			if (EnemyuseNewMeth == false) {
				// With even spacing the loop ends at count times singlePercent, e.g. 5 × 20 = 100,
				// the full duration.
				EnemymSplineInterp.EnemySetAutoCloseMode( singlePercent * i );
			} else {
				// The closing segment back to the first pivot takes time in proportion to its length.
				EnemymSplineInterp.EnemySetAutoCloseMode( arrive[i - 1] + Vector3.Distance( EnemymTransforms[0].position, EnemymTransforms[i - 1].position ) / singlePercents * singlePercent );
			}
		}
	}

	//得到插值器的状态，输出状态时的时长
	public Vector3 EnemygetPoint(float Enemypercent)
	{
		// Enemypercent is a fraction of EnemyDuration, e.g. 0.5 with duration 100 samples time 50.
		return EnemymSplineInterp.EnemyGetHermiteAtTime( Enemypercent * EnemyDuration );
	}

    //更新赛道插值器状态（按照赛道状态）并将插值器的状态实时传递到导航引擎
    //插值器统筹所有的道路状态，进入特定的时间选择导航到特定的位置，而赛道的插值器汇总所有的特定函数，更新速度和位置做统筹
    public EnemyPositionAndRotationValue EnemygetPointAtTime(float Enemytime,GameObject enemyObj)
	{
        //路线消失后car消失
		if (EnemymSplineInterp==null)
		{
			return null;
		}
		return EnemymSplineInterp.EnemygetPointAndRotationAtTime( Enemytime,enemyObj);
	}

	//得到插值器的状态，输出状态时的Quaternion状态
	public Quaternion EnemygetQuaternion(float Enemypercent)
	{
		return EnemymSplineInterp.EnemyGetQuaternionAtTime( Enemypercent * EnemyDuration );
	}

	//返回
	public Quaternion EnemyGetQuaternionAtTime(float Enemytime)
	{
		return EnemymSplineInterp.EnemyGetQuaternionAtTime( Enemytime );
	}

	//按顺序重命名子物体
	[ContextMenu("Enemy rename children")]
	void EnemyRenameChildren()
	{
		for( int i = 0; i < EnemymTransforms.Length; i++ )
		{
			// Numbers start at 01 in array order, matching the names EnemyGetAllChildAndInit
			// searches for when EnemychildIndex is 1.
			EnemymTransforms[i].name = "pivot" + string.Format( "{0:D2}", i + 1 );	
		}
	}

    //按时间定位插值器的当前节点，并记录走过的距离
	public void getmaodian(float t,GameObject gameObj){
		// Same walk as resetInterIndexByTime, but it also records the distance reached in
		// timeShengCheng.
		float dTime = RoadManager.roadManager.cunzhi * t;
		float dic=0f;
		Transform previousChilds = null;
		Transform currentChild = null;
		for (int i=0;i< EnemymTransforms.Length; i++)
		{
			currentChild = EnemymTransforms[i];
			if (previousChilds==null)
			{
				previousChilds = currentChild;
			}
			else
			{
				dic += Vector3.Distance(previousChilds.position, currentChild.position);
				timeShengCheng = dic;
				previousChilds = currentChild;
				if (dic>=dTime)
				{
					EnemymSplineInterp.EnemymCurrentIdx = i;
					break;
				}
			}
		}
	}
}	


//按照新序排列 公路数据
public class EnemyGameObjectNameComparer:IComparer
{
	int IComparer.Compare( object a, object b )
	{
		// string.CompareTo is culture-sensitive; zero-padded names such as pivot02 and pivot10
		// sort in numeric order. Anything that is not a Transform makes the cast throw.
		return ((Transform)a).name.CompareTo (((Transform)b).name);
	}
}   
