/*
 * Drives the player's car along a road spline and layers steering input on top of it. Each physics
 * step NaviRun moves a time value forward along the spline and places the car at that point. It
 * then shifts the car sideways by Pos_X and tilts the "xuanzhuan" child by SideRot and Rot_Z. Each
 * frame Update first reads touch-area steering, then runs the boost timer, then reads tilt or
 * keyboard input and sets the camera depth from curTouchState. PlayerStart must run before the car
 * moves, because isNavi stays false until getSpline has fetched a spline.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour {

	public float naviAcceleration;	//车速
	public float naviTime;
	public SplineController naviSpline;	//样条
	
	public Transform tr;
	public Transform Childtr;
	public static PlayerController instance;
    public int playerBlood = 1;//玩家的生命只有一次
	
	/// <summary>
	/// False until getSpline has run; FixedUpdate skips all movement while it is false.
	/// </summary>
	private bool isNavi;
	
	// 检测手机触摸开始的参数
	public float screenWidth; // 屏幕宽度
	public float screenHeight;
	private Rect leftArea; // 左触摸范围
	private Rect rightArea; // 右触摸范围
	/// <summary>
	/// Sideways offset from the spline centre. In tilt or keyboard mode it is a small factor that
	/// NaviRun scales by MaxMinPos. In touch mode it is already in world units and is held near
	/// plus or minus MaxMinPos.
	/// </summary>
	public float Pos_X;//自身centor横向移动位置
	public float SideRot;//侧面旋转
	public float Rot_Z; // Z轴旋转
	public float MaxMinPos = 8;//左右方向位移控制
	public float MaxMinRot = 20;//转向控制
	public float MaxMinSideRot = 10;//侧转控制
	
	/// <summary>
	/// 0 means idle, 1 marks the frame a touch or W press begins, and 2 means the touch or key is
	/// held. 3 is set and at once replaced by 0 in every place that sets it.
	/// </summary>
	public int curTouchState;		//当前触摸状态
	
	/// <summary>
	/// False selects tilt on Android and the Horizontal axis on Windows; true selects the left and
	/// right touch areas handled by handControlPosRot.
	/// </summary>
	public bool playerControllerMode;		//玩家操控方式
	/// <summary>
	/// True while no boost runs. acc sets it false during the 12 second boost, which stops new
	/// touch or W input from changing curTouchState.
	/// </summary>
	public bool inProcessOfAcc = true;		// 判断在加速过程中
    public bool EffectsOnOff=false; // 粒子开关
	public bool accTime=false;
    public int selectCarId = 0;
    public GameObject[] carObj = new GameObject[3];
	
	
	public float translationalAcceleration = 15;// 横向加速度
	public float rotationalAccSpeed = 5;// 玩家转向加速度
	public float time1;
	public int SideRotSpeed = 10;	//侧转速度

	void Awake()
	{
		instance = this;
		// 被管理对象基础信息挂载
		tr = transform;
		// Looks up a direct child named "xuanzhuan"; NaviRun rotates that child rather than the
		// root, so the root stays aligned with the spline.
		Childtr = tr.FindChild("xuanzhuan");
	    
	}

    /// <summary>
    /// The car model is chosen first, then the spline is fetched and movement is enabled.
    /// </summary>
    public void PlayerStart()
	{
        selectCar();
		getSpline();
	}
	
	public void getSpline()
	{
		naviTime = 0;
		naviSpline = RoadManager.roadManager.getRoadSpline();
		naviSpline.GetAllChildAndInit();
		isNavi = true;
	}

	void Start () 
	{
		rectSet();
	}
	
	public void rectSet()
	{
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		// Unity screen coordinates start at the bottom left, so each area is the bottom quarter of
		// one screen half. On a 1080 by 1920 screen leftArea covers x 0 to 540 and rightArea x 540
		// to 1080, both with y 0 to 480.
		leftArea = new Rect(0, 0, Screen.width * 0.5f, Screen.height * 0.25f);
		rightArea = new Rect(screenWidth - Screen.width * 0.5f, 0, Screen.width * 0.5f, Screen.height * 0.25f);
	}
	// Update is called once per frame
	void Update ()
	{
		handControlPosRot();//处理玩家触摸运动
		acc();  //加速
        // TouchState runs last, so its camera change from curTouchState is the final one this
        // frame. During a boost curTouchState stays 0, which leaves the depth 2 set by acc in
        // place.
        TouchState();//触摸

	}
	void FixedUpdate()
	{
		// Pausing skips the spline advance entirely, so naviTime does not grow while paused.
		if (GameController.gameController.pauseTheGameSwitch)
		{
            return;
		}
		if(!isNavi)
			return;
		NaviRun();
	}
	
	public void NaviRun()
	{
		// Inside FixedUpdate Time.deltaTime is the fixed step. With a 0.02 s step and
		// naviAcceleration 5, the car moves 0.1 spline time units per step.
		naviTime += Time.deltaTime * naviAcceleration;
		PositionAndRotationValue m_tmpPoint = naviSpline.getPointAtTime(naviTime);//当前车中点位置
		// Position and rotation are overwritten from the spline every step, so the sideways offset
		// below is added again each time rather than accumulated.
		tr.position = m_tmpPoint.p;
		
		tr.rotation = m_tmpPoint.r;
		if(!playerControllerMode)
		{
			// In tilt mode, Pos_X 0.4 with MaxMinPos 8 shifts the car 3.2 units right. Rot_Z 0.5
			// with MaxMinRot 20 rolls the child to -10 degrees. The car is also lifted 1 unit.
			tr.position += (tr.right * Pos_X * MaxMinPos) + (Vector3.up*1);	//横向行驶
			Childtr.localRotation = Quaternion.Euler(new Vector3(0, SideRot, -Rot_Z*MaxMinRot));//车的转向
		}
		else
		{
			// Touch mode already stores Pos_X in units and Rot_Z in degrees, so both are applied
			// without scaling.
			tr.position += tr.right * Pos_X + (Vector3.up*1);	//横向行驶
            Childtr.localRotation = Quaternion.Euler(new Vector3(0, SideRot, -Rot_Z)); //车的转向
		}
	}
	
	private void TouchState()
	{
		// On Android nothing here runs until PrepareToLock is true. In touch mode this branch does
		// nothing, so steering comes only from handControlPosRot.
		if(Application.platform == RuntimePlatform.Android && playerMove.PlayerMove.PrepareToLock)
		{
			if (!playerControllerMode)  // 重力模式
			{
				if(playerMove.PlayerMove.PrepareToLock)
				{
				// A device tilt giving Input.acceleration.y of -0.5 sets Pos_X to 0.4 and Rot_Z to
				// 0.5.
				Pos_X = -Input.acceleration.y * 0.8f;	//屏幕横向移动
				Rot_Z =-Input.acceleration.y ;	//转向
				}
				
				if (Input.touchCount > 0)
				{
				// Only the first touch is read, and a touch anywhere on the screen counts.
				if (Input.GetTouch(0).phase == TouchPhase.Began && playerMove.PlayerMove.PrepareToLock &&inProcessOfAcc )	//开始触摸
				{
					curTouchState =1;
				}
				else if (Input.GetTouch(0).phase == TouchPhase.Stationary&&playerMove.PlayerMove.PrepareToLock&&inProcessOfAcc)	//持续触摸
				{
					curTouchState = 2;
				}
                else if (Input.GetTouch(0).phase == TouchPhase.Ended && playerMove.PlayerMove.PrepareToLock && inProcessOfAcc)  //触摸结束
                {
                    // Releasing the touch starts the boost: setting accTime and zeroing time1 lets
                    // acc run its 12 second timer from the start.
                    accTime=true;
					curTouchState = 3;
					time1=0;
					curTouchState=0;
                    
                }
				}
			}
		}
		else if(Application.platform == RuntimePlatform.WindowsEditor ||Application.platform == RuntimePlatform.WindowsPlayer)
		{
            if (playerMove.PlayerMove.PrepareToLock)
            {
                // This branch does not check playerControllerMode. A fully pushed axis gives Pos_X
                // exactly 0.8, which is the threshold rangeTransformEff uses to switch on a side
                // trail.
                Pos_X = Input.GetAxis("Horizontal") * 0.8f;         //屏幕横向移动
                Rot_Z = Input.GetAxis("Horizontal");       //转向
                rangeTransformEff();
            }
			// GetKeyDown is tested first because GetKey is also true on the press frame, so the
			// press frame gives 1 and later held frames give 2.
			if(Input.GetKeyDown("w")&&playerMove.PlayerMove.PrepareToLock &&inProcessOfAcc )  		//开始触摸
			{
				curTouchState =1;
                
			}
			else if(Input.GetKey("w")&&playerMove.PlayerMove.PrepareToLock &&inProcessOfAcc) //持续触摸
			{
				curTouchState =2;
			}
            else if (Input.GetKeyUp("w") && playerMove.PlayerMove.PrepareToLock && inProcessOfAcc)  //触摸结束
            {
				accTime=true;
				curTouchState =3;
				time1=0;
				curTouchState=0;
				
            }
		}
		TouchStateFunction(); //相机状态
	}

    public void rangeTransformEff()  // 转向粒子
    {
        // Only a fully pushed axis, at plus or minus 0.8 after scaling, lights a trail; any value
        // between turns both trails off.
        if (Pos_X >= 0.8f)//向右转弯拖尾开
        {
            EffectsManager.effectsManager.playerOneEffectsOnOff(EffectsManager.effectsManager.playerOneEffects[1], true);
        }
        else if (Pos_X <= -0.8f)//向左转弯拖尾开
        {
            EffectsManager.effectsManager.playerOneEffectsOnOff(EffectsManager.effectsManager.playerOneEffects[0], true);
        }
        else//不向左右转两侧拖尾关闭
        {
            EffectsManager.effectsManager.playerOneEffectsOnOff(EffectsManager.effectsManager.playerOneEffects[0], false);
            EffectsManager.effectsManager.playerOneEffectsOnOff(EffectsManager.effectsManager.playerOneEffects[1], false);
        }
    }
	
	//玩家横向运动触摸控制 也可直接关灵敏度，改松手瞬间位置至中点
	public void handControlPosRot()
	{
		// Only touch mode steers here. With no touch, Rot_Z and SideRot ease back to 0 but Pos_X
		// keeps its last value. A touch outside both areas changes nothing.
		if(playerControllerMode  && playerMove.PlayerMove.PrepareToLock)
		{
			if( Input.touchCount >0)	//判断是否有触摸
			{
				Vector3 m_touchPos = Input.GetTouch(0).position;
				if(leftArea.Contains(m_touchPos)) //判断触摸范围内
                {
					handControlPos(-1);	
					handControlRot_Z(-1);	//转向左
                    handControlSideRot(-1); //侧面旋转赋值
				}
				else if(rightArea.Contains(m_touchPos))
				{
					handControlPos(1);	
					handControlRot_Z(1);	//转向右
                    handControlSideRot(1);  //侧面旋转赋值
				}
			}
			else
			{
				handControlRot_Z(0);	
                handControlSideRot(0);  //侧面回正
			}
		}
	}
	
	//手动横向运动操控
	public void handControlPos(float fangxiang)
	{
		// Pos_X moves linearly at translationalAcceleration units per second, so at 15 it goes
		// from 0 to 8 in about 0.53 s. The clamp and the side trail apply on the call after Pos_X
		// reaches the limit.
		if (fangxiang == 1) 
		{
            EffectsManager.effectsManager.playerOneEffectsOnOff(EffectsManager.effectsManager.playerOneEffects[0], false);//左拖尾关
			if (Pos_X < MaxMinPos)
			{
				Pos_X += fangxiang * Time.deltaTime * translationalAcceleration; // 横向 
                EffectsManager.effectsManager.playerOneEffectsOnOff(EffectsManager.effectsManager.playerOneEffects[1], false);//拖尾关
			}
			else if (Pos_X >= MaxMinPos)
			{
				Pos_X = MaxMinPos;
                EffectsManager.effectsManager.playerOneEffectsOnOff(EffectsManager.effectsManager.playerOneEffects[1], true);//右拖尾开
			}
			
		}
		else if (fangxiang == -1)
		{
            EffectsManager.effectsManager.playerOneEffectsOnOff(EffectsManager.effectsManager.playerOneEffects[1], false);//右拖尾关
			if (Pos_X > -MaxMinPos)
			{
				Pos_X += fangxiang * Time.deltaTime * translationalAcceleration; // 横向
                EffectsManager.effectsManager.playerOneEffectsOnOff(EffectsManager.effectsManager.playerOneEffects[0], false);//左拖尾关
			}
			else if (Pos_X <= -MaxMinPos)
			{
				Pos_X = -MaxMinPos;
                EffectsManager.effectsManager.playerOneEffectsOnOff(EffectsManager.effectsManager.playerOneEffects[0], true);//左拖尾开
			}
		}
	}
	
	//手动转向操控
	public void handControlRot_Z(float zhuanxiang)
	{
		// Lerp closes a fixed share of the remaining gap each frame. At 60 fps and speed 5, t is
		// about 0.083, so from 0 toward 20 the first frame gives about 1.67 and the value
		// approaches the limit gradually. Recentring uses rate 15 instead.
		if (zhuanxiang == 1) 
		{
			if (Rot_Z < MaxMinRot)
			{
				Rot_Z = Mathf.Lerp(Rot_Z, MaxMinRot, Time.deltaTime * rotationalAccSpeed); // 向右转
			}
			else if (Rot_Z >= MaxMinRot)
			{
				Rot_Z = MaxMinRot;
			}
			
		}
		else if (zhuanxiang == -1)
		{
			if (Rot_Z > -MaxMinRot)
			{
				Rot_Z = Mathf.Lerp(Rot_Z, -MaxMinRot, Time.deltaTime * rotationalAccSpeed);
			}
			else if (Rot_Z <= -MaxMinRot)
			{
				Rot_Z = -MaxMinRot;
			}
		}
		else if (zhuanxiang == 0)
		{
            Rot_Z = Mathf.Lerp(Rot_Z, 0, Time.deltaTime * 15); // 回正自己状态
		}
			
	}
	
	//侧面转向
	public void handControlSideRot(float sideRotfangxiang)
	{
		// Uses the same easing as handControlRot_Z, with SideRotSpeed for both turning and
		// recentring, toward plus or minus MaxMinSideRot degrees of yaw on the child.
		if(sideRotfangxiang==1)
		{
			if(SideRot < MaxMinSideRot)
			{
				SideRot = Mathf.Lerp(SideRot, MaxMinSideRot, Time.deltaTime * SideRotSpeed);		//同规律
			}
			else if(SideRot >= MaxMinSideRot)
			{
				SideRot = MaxMinSideRot;
			}
		}
		else if(sideRotfangxiang==-1)
		{
			if(SideRot > -MaxMinSideRot)
			{
				SideRot = Mathf.Lerp(SideRot, -MaxMinSideRot, Time.deltaTime * SideRotSpeed);
			}
			else if(SideRot <= -MaxMinSideRot)
			{
				SideRot = -MaxMinSideRot;
			}
		}
		else if(sideRotfangxiang==0)
		{
			SideRot = Mathf.Lerp(SideRot, 0, Time.deltaTime * SideRotSpeed);
		}
	}
	
	
	
	// 触摸控制相机
	public void TouchStateFunction()
	{
		// State 1 sets the normal camera depth and state 2 the close one. States 0 and 3 keep the
		// current depth.
		if (curTouchState == 1)
		{
			CameraSmoothFollow.CSFinitial.CameraDepthPrice = 0;	//触摸时正常相机
		}
		else if (curTouchState == 2)
		{
			CameraSmoothFollow.CSFinitial.CameraDepthPrice = 1;	//触摸时近相机
		}
		else if (curTouchState == 3)
		{
		}
	}
	public void acc()
	{
		// The timer counts only while gamestate is 1, so time spent in any other state does not
		// shorten the boost.
		if(accTime&&GameController.gameController.gamestate==1)
		{
			// time1 is in seconds. Below 12 seconds, camera depth 2, movement state 3, the wind
			// effect and inProcessOfAcc false are set again every frame.
			time1=time1+Time.deltaTime;
			CameraSmoothFollow.CSFinitial.CameraDepthPrice = 2;
			playerMove.PlayerMove.MoveStateVar=3;
			if(time1>12)//12是主角车加速时间
			{
                EffectsManager.effectsManager.windguan();
				CameraSmoothFollow.CSFinitial.CameraDepthPrice = 0;
				playerMove.PlayerMove.MoveStateVar =4;
				accTime=false;
				inProcessOfAcc=true;
                EffectsManager.effectsManager.state=0;
                UI_daojutime.ui_daojutime.chongtime();
			}
			else
			{
                UI_daojutime.ui_daojutime.chongtime();
                EffectsManager.effectsManager.windkai();
                EffectsManager.effectsManager.state = 1;
				inProcessOfAcc =false;
			}
		}
	}
    //跑了一关游戏，玩家不失去生命时把参数初始化
    public void playerConntReset(int i)
    {
        // Resets run state for a new attempt. An argument of 1 also reloads playerBlood from the
        // playerHP key, while 0 keeps the current blood. PlayerStart selects the car again and
        // fetches a fresh spline before the offsets and flags are cleared.
        UI_testScenemanager.ui_testScenemanager.wudidunsuo = true;
        UI_testScenemanager.ui_testScenemanager.xinjisuo = true;
        UI_testScenemanager.ui_testScenemanager.chongjisuo = true;
        time1 = 0;	//触摸时间计时
        accTime = false;
        curTouchState = 0;	
        PlayerStart();
        naviTime = 0;
        Pos_X = 0;
        Rot_Z = 0;
        inProcessOfAcc = true;
        GameController.gameController.pauseTheGameSwitch = false;
        CameraSmoothFollow.CSFinitial.CameraDepthPrice = 0;
        PropManager.propManager.playerCarInvincible = false;
        if (i == 1)
        {
            playerBlood = PlayerPrefs.GetInt("playerHP");
        }
       
    }
    //丢失一次生命游戏继续
    public void haveSurplusLife()
    {
        // The road index comes from the spline parent's name: it is split on '_' and the second
        // piece is parsed, so a name such as A_3 gives 3. A name without '_' or with non-numeric
        // text there throws.
        string roadName = naviSpline.transform.parent.name;
        string[] words = roadName.Split("_"[0]);
        int roadID = int.Parse(words[1]);
        RoadManager.roadManager.getPlayerSurplusLife(roadID);
        playerMove.PlayerMove.RestMoveState(false);
        playerConntReset(0);
        EnemyManager.enemtManager.resetEnenmyManager();
    }
    public void selectCar()
    {
        // carID values 1 to 3 map to carObj slots 0 to 2. Any other value, including the 0 that
        // PlayerPrefs returns for a missing key, leaves each car's active state as it was.
        selectCarId = PlayerPrefs.GetInt("carID");
        if (selectCarId == 1)
        {
            carObj[0].SetActiveRecursively(true);
            carObj[1].SetActiveRecursively(false);
            carObj[2].SetActiveRecursively(false);
        }
        if (selectCarId == 2)
        {
            carObj[0].SetActiveRecursively(false);
            carObj[1].SetActiveRecursively(true);
            carObj[2].SetActiveRecursively(false);
        }
        if (selectCarId == 3)
        {
            carObj[0].SetActiveRecursively(false);
            carObj[1].SetActiveRecursively(false);
            carObj[2].SetActiveRecursively(true);
        }
    }
    /// <summary>
    /// Must be started with StartCoroutine. It sets the normal camera, switches to the close camera
    /// on a later frame, waits one second, plays a sound, and then starts the same boost a touch
    /// release starts.
    /// </summary>
    public IEnumerator simulationSprint()
    {
        CameraSmoothFollow.CSFinitial.CameraDepthPrice = 0;
        yield return new WaitForSeconds(0.001f);
        CameraSmoothFollow.CSFinitial.CameraDepthPrice = 1;
        yield return new WaitForSeconds(1f);
        yinyueManager.yinyuemanager.beijingyinxiao[2].GetComponent<AudioSource>().Play();
        accTime = true;
        curTouchState = 3;
        time1 = 0;	//触摸时间计时
        curTouchState = 0;
    }
}
