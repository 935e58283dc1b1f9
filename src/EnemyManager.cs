using UnityEngine;
using System.Collections;

public class EnemyManager : MonoBehaviour {

    public float enemyInitialAcc;
    GameObject[] enemys;
    public static EnemyManager enemtManager;
    public GameObject[] carCopyPrototype;
    public int carCopyNumber =1;//原型数目
    public int enemyCarID;//AI车辆的ID
    //生成 AI 车辆（管理对象池车辆的生成规则）
    public int enemyCarControlNumber;//同时存在游戏区间的 AI 车辆数目
    public int enemyCarControlNumberTotal = 5;//游戏区间 AI 车辆的最大数量
    private float comparisonTime;//比较时间
    public float comparisonTimeMax = 4f;//比较时间最大值

    void Start () {
        enemtManager = this;
    }

    public void enemyManaStart() {
        // Enemies take the player's MaxDec value as their starting speed factor.
        enemyInitialAcc = playerMove.PlayerMove.MaxDec;//读取玩家初始加速度
        createEnemy();//生成对象池中的单位 AI 车辆并置于待机状态
        // Later spawns use enemyCarID for their name, so it starts after the pool's
        // 0..carCopyNumber-1 names.
        enemyCarID = carCopyNumber;//AI 车辆的 ID，全局唯一（根据创建的全局唯一的 ID 理论上实现自定义个数的回收和二次市场）
        enemyCarControlNumber = carCopyNumber;
        intEnemy();//初始化对象池中的单位 AI 车辆
    }

	void Update () {
        alwaysMaintainEnemyNumber();//同时存在的 AI 数量的管理
    }
    //生成对象池中的单位 AI 车辆并置于待机状态
    public void createEnemy() {
        enemys = new GameObject[carCopyNumber];
        for (int i = 0; i < carCopyNumber; i++) {
            // Spawned far off at x = 1000 so it isn't seen before initEnemy places it on a road.
            GameObject enemyCar = GameObject.Instantiate(carCopyPrototype[Random.Range(0, carCopyPrototype.Length)], new Vector3(1000, 0, 0), Quaternion.identity) as GameObject;
            enemyCar.name = "diche" + i;
            enemys[i] = enemyCar;
        }
    }
    //初始化对象池中的单位 AI 车辆
    public void intEnemy() {
        foreach (GameObject enemy in enemys) {
            enemy.GetComponent<EnemyController>().initEnemy();
        }
    }
    //保证在 EnemyController.cs 中定义的对象池随时补充的要求，下述函数是 EnemyController.cs 中定义的对象池需要的函数
    public void recycleEnemyCar(GameObject curveEnemyCar) {
        GameObject.Destroy(curveEnemyCar);
        //防止回收后的车辆被弄成负数，后面采用 reset 的方式处理全局的 ID（原本的方式是横生成的数据进行处理，现在改为了捕获数据后 reset 的设定）
        if (enemyCarControlNumber == 0) {
            enemyCarControlNumber = 0;
        }
        else {
            enemyCarControlNumber--;
        }
    }

    //对象池控制的始终数量汇总的始终条件处理
    private void alwaysMaintainEnemyNumber() {
        comparisonTime += Time.deltaTime;
        // At most one car is added per comparisonTimeMax seconds (4 by default), even if several
        // are missing.
        if (comparisonTime > comparisonTimeMax) {
            comparisonTime = 0f;
            if (enemyCarControlNumber < enemyCarControlNumberTotal) {
                reinstallEnemyCar();
                enemyCarControlNumber ++;//补足了车辆，而 游戏区间车辆统计 的参数要对应更新
                enemyCarID ++;//为了防止重名同样需要更新 车辆ID 的参数
            }
        }
    }

    //重新安装敌人车辆
    public void reinstallEnemyCar() {
        GameObject enemyCar = GameObject.Instantiate(carCopyPrototype[Random.Range(0, carCopyPrototype.Length)], new Vector3(1000, 0, 0), Quaternion.identity) as GameObject;
        enemyCar.name = "diche" + enemyCarID;//命名规则是 ”diche“ + 对象池车辆统计数量 ，以此命名
        enemyCar.GetComponent<EnemyController>().initEnemy();//一次添加车辆的根本方式
    }

    //同速化管理各道路的插值器
    public void enemySynchronizationSpeed(GameObject curveeEnemyCar) {
        Transform previousChild = null;
        float totalLength = 0;

        //获取敌人车辆样条控制器
        EnemySplineController enemySplineController = curveeEnemyCar.GetComponent<EnemySplineController>();
        //遍历样条节点 循环求出道路中各个节点之间的距离
        foreach (Transform child in enemySplineController.EnemySplineRoot.transform) {
            if (previousChild == null) {
                previousChild = child;
            }
            else {
                totalLength += Vector3.Distance(child.position, previousChild.position);
                previousChild = child;
            }
        }

        // Duration is the path length divided by the shared speed cunzhi, so every road runs at
        // the same speed; e.g. 800 units at cunzhi 20 gives 40.
        curveeEnemyCar.GetComponent<EnemySplineController>().EnemyDuration = totalLength / RoadManager.roadManager.cunzhi;
    }

    public void resetEnenmyManager() {
        //生成敌人的车辆样式按照既定的个数生成
        //初始化敌人的插值器，处理敌人车辆的样条赛道
        //道路的初始化函数包含打开时间因子

        //以上三层 + 添加车辆的时间函数打开，永远保证既定数量的车辆的同时安稳行驶
        //以上四个模块是单独预加载的，此时会出现两种情况：
        //1 预加载的车辆（1）优先于预加载的车辆（2）执行
        //2 预加载的车辆（1）滞后于预加载的车辆（2）执行
        //进一步记得清空游戏区间的残余车辆 +（上面的流程是制定游戏区间的车辆样式）
        
        deleteVestigitalEnemyCar();//确定时间后重置调试，清空游戏区间内预留的 AI 车辆

        resetEnenmyManagerDate();//重置数据模块

        enemyManaStart();//启动敌车模块
    }
        //重置 AI 车辆管理器的数据
        public void resetEnenmyManagerDate() {
        enemyCarID = 0;//AI 车辆自定义编号的数量清零
        comparisonTime = 0f;//比较的时间清零
        enemyInitialAcc = 0f;//游戏区间 AI 车辆的初始加速度清零
    }

    //清空游戏中残余 AI 车辆
    public void deleteVestigitalEnemyCar() {
        GameObject[] vestigitalEnemyCar = GameObject.FindGameObjectsWithTag("enemy");
        for (int i = 0; i < vestigitalEnemyCar.Length; i++) {
            Destroy(vestigitalEnemyCar[i].gameObject);
        }
    }

    //协同重置 AI 车辆的模块，重置的原因需要依次解决，因此需要加入一个时间间隔，才能使执行逻辑更平滑，可以说是 KISS 设计模式
    public void collaborativeReset(GameObject gameObj) {
        StartCoroutine(collaReset(gameObj));
    }

    public IEnumerator collaReset(GameObject gameObj) {
        // The one-second delay lets the car keep showing before it is destroyed and counted off.
        yield return new WaitForSeconds(1f);
        recycleEnemyCar(gameObj);
    }
}
