/*
 * Moves an object along a SplineController1 path each physics step, placing it at the point
 * returned for a growing time value, with no steering offset and no pause check. PlayerStart1 must
 * be called first, since FixedUpdate does nothing until getSpline1 sets isNavi1.
 */
using UnityEngine;

public class PlayerController1 : MonoBehaviour 
{
    public static PlayerController1 playerController1;
    public float naviAcceleration1;	//车速
    public float naviTime1;
    public SplineController1 naviSpline1;	//样条

    public Transform tr1;
    public static PlayerController1 instance1;

    private bool isNavi1;
    
    void Awake()
    {
        instance1 = this;
        // 被管理对象基础信息挂载
        tr1 = transform;
        playerController1 = this;
    }

    public void PlayerStart1()
    {
        getSpline1();
    }

    public void getSpline1()
    {
        naviTime1 = 0;
        naviSpline1 = RoadManager1.roadManager1.getRoadSpline1();
        naviSpline1.GetAllChildAndInit1();
        isNavi1 = true;
    }

    void Start()
    {
        
    }
    void Update()
    {

    }
    void FixedUpdate()
    {
        if (!isNavi1)
            return;
        NaviRun1();
    }

    public void NaviRun1()
    {
        // naviTime1 grows by the fixed step times naviAcceleration1 each physics step.
        naviTime1 += Time.deltaTime * naviAcceleration1;
        PositionAndRotationValue1 m_tmpPoint = naviSpline1.getPointAtTime1(naviTime1);//当前车中点位置
        tr1.position = m_tmpPoint.p1;
        tr1.rotation = m_tmpPoint.r1;
    }
}
