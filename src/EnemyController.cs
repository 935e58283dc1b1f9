/*
 * Moves one AI car along road splines. initEnemy picks a random lane and uses the player's time on
 * the current road to work out which road lies RoadDistance ahead. It then assigns that road's
 * spline and jumps the interpolator to the matching time. FixedUpdate advances EnemynaviTime by
 * EnemynaviAcceleration and places the car at the spline point for that time; a null point sends
 * it on to the next road. A collision coroutine sets boolzhi, which makes FixedUpdate drift the
 * car sideways while it spins, before EnemyManager destroys it.
 */
using UnityEngine;
using System.Collections;

//通过导航和预知大拐弯的方式让 AI 车辆按照既定的轨道行驶
public class EnemyController : MonoBehaviour {

	public float EnemynaviAcceleration;
    public Transform Enemytr;
    /// <summary>
    /// Each car's Awake overwrites this static field, so it refers to the most recently woken car.
    /// </summary>
    public static EnemyController Enemyinstance;
    private bool EnemyisNavi;
    private EnemySplineInterpolator splineInter;
    private EnemySplineController splineController;
    public int curLineID = 0;//车子所在的曲线（轨道）ID
    public float playerCurvetime;//导航时长

    private float aitime;
    public int enemyState;//AI 状态，默认正常状态
    public int shiftingState;//换道状态，默认为0
    /// <summary>
    /// Set to 1 by enemyCarRotation; while it is 1, EnemyNaviRun stops applying the spline rotation
    /// and shifts x by enemyCarXuanZhuan instead.
    /// </summary>
    public int boolzhi;
    /// <summary>
    /// Sideways offset during the spin, stepping 0, 1, ... 19 times the side sign chosen in
    /// enemyCarRotation.
    /// </summary>
    public float enemyCarXuanZhuan;
    public float EnemynaviTime = 20f;
    /// <summary>
    /// Distance ahead of the player at which a car is placed; panduantiaojian divides it by cunzhi
    /// to get a time lead.
    /// </summary>
    private float RoadDistance = 400f;
    public int playerRoadCurveID = 0;
    public GameObject PlayerRoadGameobj;
    public int panduanroad = 0;
    /// <summary>
    /// Spline time at which a new car starts, written by panduantiaojian and read by
    /// getRandomSpline.
    /// </summary>
    public float temporarySumTime;
    public float temporarySumDuration;
    public float temporaryDistanceTime;
    /// <summary>
    /// Set by panduantiaojian to 0, 1 or 2, the number of roads past the player's road where the
    /// spawn time falls; it is added to playerRoadCurveID when the spline is picked.
    /// </summary>
    public int enemyId;

    /// <summary>
    /// Caches the transform and both spline components; initEnemy and FixedUpdate use them, so this
    /// must run first.
    /// </summary>
    private void Awake()
	{
        Enemyinstance = this;
        Enemytr = this.transform;
        splineInter = this.gameObject.GetComponent<EnemySplineInterpolator>();
        splineController = this.gameObject.GetComponent<EnemySplineController>();
    }

    //初始化本辆 AI 车辆的导航
    public void initEnemy() {
        this.gameObject.tag = "enemy";//每辆AI车标签都是"enemy"
        EnemynaviAcceleration = EnemyManager.enemtManager.enemyInitialAcc;//（原本的代码中存在导航加速度影响AI车辆按预设的曲线行驶，因此在设定好加速度分布后已使用归一化的方式替代）
        curLineID = Random.Range(0, 3);//车子进来在 0/1/2 条轨道上刷新
        // enemyRoadId must run before panduantiaojian, which looks up road_(ID+1) and road_(ID+2)
        // from the ID it sets; the resulting enemyId then offsets the road passed to the spline
        // assignment.
        enemyRoadId();//导航（设定轨道ID）
        panduantiaojian();//确定下一条曲线路的ID
        splineController.enemySplineRootAssignment(playerRoadCurveID + enemyId, curLineID); //声明一条随机的轨道
        getRandomSpline();//获取该条轨道并准备行驶
    }

    /// <summary>
    /// Unlike EnemygetSpline, this starts the car mid-spline at temporarySumTime.
    /// resetInterIndexByTime must follow EnemyGetAllChildAndInit, because it walks the pivot array
    /// that call fills.
    /// </summary>
    private void getRandomSpline() {
        GameObject empty = splineController.EnemySplineRoot.transform.parent.Find("points").gameObject;
        //获取父物体中选中的子物体
        splineController.EnemyDuration = empty.GetComponent<SplineController>().Duration;
        //Duration 持续时间，游戏区间内预知一条曲线路的持续时间
        splineController.EnemyGetAllChildAndInit();
        EnemynaviTime = temporarySumTime;
        splineController.resetInterIndexByTime(temporarySumTime);
        EnemyisNavi = true;
    }

    //获取下一条轨道曲线(enemySplineController.cs)
    private void GetNextRoadSpline() {
        // A null root here is not handled further; EnemySplineController.Update then recycles the
        // car.
        splineController.enemySplineRootNextAssignment(playerRoadCurveID + 1, curLineID, this.gameObject);
        if (splineController.EnemySplineRoot != null) {
            EnemygetSpline();//EnemygetSpline() 获取随机曲线
        }
        else {
            return;
        }
    }
    //该辆车自身个ID变成下一条曲线的ID,获取该曲线
    private void nextRoad() {
        // Time is reset before the switch so the next spline is sampled from its start.
        EnemynaviTime = 0f;
        EnemyisNavi = true;
        // The road number is the part after the first underscore of the parent's name, e.g. road_7
        // gives 7, so the next road requested is 8; a name without a number there makes int.Parse
        // throw.
        string roadName = splineController.EnemySplineRoot.transform.parent.gameObject.name;
        string[] words = roadName.Split('_');
        playerRoadCurveID = int.Parse(words[1]);
        GetNextRoadSpline();
    }

    //在游戏区间内预知一条曲线路，重置导航时间，每次获取随机曲线都得由重置在执行
    private void resetGetNextRoadSpline() {
        splineController.enemySplineRootNextAssignment(playerRoadCurveID + 1, curLineID, this.gameObject);
        if (splineController.EnemySplineRoot != null) {
            // On success this only recomputes the spawn timing through panduantiaojian; the
            // interpolator is not rebuilt.
            resetEnemygetSpline();
        }
        else {
            return;
        }
    }

    //重新启动导航赛道
    public void EnemyPlayerStart()
	{
		EnemygetSpline();
	}

    //获取随机曲线并赋值给插值器
    public void EnemygetSpline()
	{
        GameObject empty = splineController.EnemySplineRoot.transform.parent.Find("points").gameObject;
        splineController.EnemyDuration = empty.GetComponent<SplineController>().Duration;
        // Starts at time zero, unlike getRandomSpline, which starts at the computed lead.
        EnemynaviTime = 0f;
        splineController.EnemyGetAllChildAndInit();
		EnemyisNavi = true;
	}
    
    //赋值给需要预知的公路
    public void resetEnemygetSpline()
    {
        panduantiaojian();
    }

    //AI 的状态随机切换
    //随机切换状态的执行，随机变换状态间隔的时间可以自定义
    //AI 的状态决定车辆插值器的部分参数
    //AI 车辆脱离插值器的基本轨道，发生侧滑追尾玩家车辆
    private void aitimeswitchover() {
        aitime += Time.deltaTime;
        if (aitime > 2f) {

            enemyState = Random.Range(1, 2);
            aitime = 0f;

            // Runs about once every two seconds, after the timer is cleared.
            EnemyAistate.enemyAistate.enemyStateMethod(this.gameObject);
        }
    }

	void Start () {

	}

	void Update () {
        alterEnemynaviAcceleration();//需要不断调整导航车辆的航向加速度 （原本的代码中存在导航加速度影响AI车辆按预设的曲线行驶，因此在设定好加速度分布后已使用归一化的方式替代）
        aitimeswitchover();
	}

	void FixedUpdate()
	{
		// With both flags set, EnemynaviTime is not advanced, so the car holds its place.
		if (GameController.gameController.pauseTheGameSwitch == true && GameController.gameController.aloneControlEnemyContr == true) {
			return;
		}
		
        // Stays false until getRandomSpline, EnemygetSpline or nextRoad has prepared a spline.
        if (EnemyisNavi==false)
        {
            return;
        }

        if (Enemytr == null)
        {
            EnemynaviTime = 0f;
            return;
        }

        EnemyNaviRun();
    }

    //导航车辆启动 该辆车刷新在两条导航轨道之间
    private void EnemyNaviRun()
	{
        if (splineController == null)
        {
            return;
        }

        //导航的全程时间是逐步递增的。避免车辆默认从同一个坐标开始导航，因此需要随机需要导航的车辆运行速度，不同的运行速度后结合车辆间隔生成 的位置不同，
        //从而摆脱了原本插值器将基本关卡路面从入口开始导航时不可避免的看到路面线调整的抖动
        EnemynaviTime += Time.deltaTime * EnemynaviAcceleration;
        // A larger acceleration moves further along per step, e.g. 20 at a 0.02 s physics step
        // adds 0.4 time units.
        EnemyPositionAndRotationValue positionAndRotationValue = splineController.EnemygetPointAtTime(EnemynaviTime, Enemytr.gameObject);
        //导航时间到期后切到下一个路面
        if (positionAndRotationValue == null)
        {
            nextRoad();
            return;
        }

        // A NaN point is skipped, leaving the car where it was this step.
        if (float.IsNaN(positionAndRotationValue.Enemyp.x))
        {
            return;
        }

        Enemytr.position = positionAndRotationValue.Enemyp;
        
		// During the spin the acceleration is pinned at 20, and only x is moved off the spline
		// point; rotation comes from the coroutine's Rotate calls.
		if(boolzhi==1)
        {
            EnemynaviAcceleration = 20f;
            Enemytr.position =  new Vector3(Enemytr.position.x + enemyCarXuanZhuan, Enemytr.position.y, Enemytr.position.z);
        }
        else
        {
            // Normally the car takes the spline rotation and sits one unit above the spline point.
            Enemytr.rotation = positionAndRotationValue.Enemyr;
            Enemytr.position += Vector3.up * 1f;
        }
	}

    //加速度调控，换道过程中的加速度，以此控制侧滑追尾的力度
    public void alterEnemynaviAcceleration() {
        if (shiftingState == 1) {
        }
        else if (shiftingState == 2) {
            // Eases toward 6 by 0.5·deltaTime of the gap each frame, e.g. from 20 at 60 fps it
            // drops about 0.12 per frame.
            EnemynaviAcceleration = Mathf.Lerp(EnemynaviAcceleration, 6, 0.5f * Time.deltaTime);
        }
    }

    /*
     * AI车辆脱离插值器的基本轨道，发生侧滑追尾玩家车辆
     */
    public void oneselfCollisionRotation(GameObject player) {
        StartCoroutine(enemyCarRotation(player));
    }

    /// <summary>
    /// Turns the car 20 times by 18 degrees, a full 360, with about 0.01 s between steps. It then
    /// spawns the explosion effect at the car's position and has EnemyManager destroy it.
    /// </summary>
    public IEnumerator enemyCarRotation(GameObject player) {
        boolzhi = 1;
        int zuoyouPD = 1;
        // The drift sign is positive when this car has the larger x, so it slides away from the
        // player's side.
        if (this.transform.position.x > player.transform.position.x) {
            zuoyouPD = 1;
        }
        else {
            zuoyouPD = -1;
        }
        for (int i = 0; i < 20; i++) {
            yield return new WaitForSeconds(0.01f);
            transform.Rotate(new Vector3(0f, 18f, 0f));
            enemyCarXuanZhuan = i * zuoyouPD;
        }
        yield return new WaitForSeconds(0.01f);
        Instantiate(EffectsManager.effectsManager.baoza, transform.position, Quaternion.identity);
        EnemyManager.enemtManager.recycleEnemyCar(this.gameObject);
    }

    //读取路面的名字
    public void enemyRoadId() {
        // Requires PlayerController.instance.naviSpline to be set and its parent to be named like
        // road_3.
        GameObject thisRoadSpline = PlayerController.instance.naviSpline.transform.parent.gameObject;
        string roadName = thisRoadSpline.name;
        string[] words = roadName.Split('_');
        playerRoadCurveID = int.Parse(words[1]);
    }

    //确定下一条曲线路的ID
    public void panduantiaojian() {
        // Both road_(ID+1) and road_(ID+2) must exist; GameObject.Find returns null otherwise and
        // the chained call throws.
        float nextTime1 = GameObject.Find("road_" + (playerRoadCurveID + 1)).transform.Find("points").GetComponent<SplineController>().Duration;//确定一条赛道的名字与持续时间
        float nextTime2 = GameObject.Find("road_" + (playerRoadCurveID + 2)).transform.Find("points").GetComponent<SplineController>().Duration;//确定下一条赛道的名字
        // E.g. if cunzhi were 10, the lead would be 400 / 10 = 40 time units.
        temporaryDistanceTime = RoadDistance / RoadManager.roadManager.cunzhi;
        float currentTime = PlayerController.instance.naviTime;
        float currentDuration = PlayerController.instance.naviSpline.Duration;
        float sumtime = currentTime + temporaryDistanceTime;
        float howLong = sumtime - currentDuration;
        float howLong2 = howLong - nextTime1;

        // Example: player at time 30 on a road of duration 50 with lead 40 gives sumtime 70 and
        // howLong 20. If the next road lasts 60, the car starts on it at time 20 with enemyId 1.
        // If the lead passes even the road after next, no branch runs and both fields keep their
        // previous values.
        if (sumtime < currentDuration) {
            enemyId = 0;
            temporarySumTime = sumtime;
        }
        else if (howLong < nextTime1) {
            //播下一条路
            enemyId = 1;
            temporarySumTime = howLong;
        }
        else if (howLong2 < nextTime2) {
            //播下下一条路
            enemyId = 2;
            temporarySumTime = howLong2;
        }
    }
}
