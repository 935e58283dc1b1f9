/*
 * Drives the player's speed through a state machine held in MoveStateVar. State 1 runs a
 * four-second intro and then starts the music and sets the game state; 2 eases toward maxVelocity;
 * 3 eases toward MaxAcc; 4 eases down to MaxDec and returns to 2. Every state writes UniformVel
 * times coefficientSpeed into PlayerController.instance.naviAcceleration. Speed limits come from
 * the car id saved in PlayerPrefs. The donghua methods pass the selected car's object to
 * donghuaManager animations.
 */
using UnityEngine;
using System.Collections;

public class playerMove : MonoBehaviour {

	public float maxVelocity = 10;

	public float MaxAcc = 20;

	public float MaxDec = 10;

	public  int MoveStateVar = 1;

	/// <summary>
	/// Start sets this to the running instance so other classes can reach it statically.
	/// </summary>
	public  static playerMove PlayerMove;
	
	public float coefficientSpeed = 1;
	
	/// <summary>
	/// Seconds spent in state 1; RestMoveState puts it back to 0.
	/// </summary>
	public float times ;
	
	/// <summary>
	/// The eased speed before coefficientSpeed scales it.
	/// </summary>
	public float UniformVel ;
	
	public bool PrepareToLock;
	
	/// <summary>
	/// Set to true by detectionDecMethod, and no code in this class sets it back, so once it is
	/// true Update skips MoveState for good.
	/// </summary>
	bool detectionDec;
	
	public ArrayList ni = new ArrayList();
		
	void Start () {
		
		initializeSpeed();
		PlayerMove = this ;
		PlayerController.instance.naviAcceleration = 0;
		initializeSpeed();
	}
	
	public void initializeSpeed()
	{
		// Car ids 1 to 3 give (maxVelocity, MaxDec, MaxAcc) of (8,8,15), (12,12,18) and
		// (15,15,21). Any other id, including 0 for an unset key, keeps the inspector values.
		if (PlayerPrefs.GetInt("carID") == 1)
		{
			maxVelocity  = 8;
			MaxDec       = 8;
            MaxAcc       = 15;
		}
		else if (PlayerPrefs.GetInt("carID") == 2)
		{
			maxVelocity = 12;
            MaxDec = 12;
            MaxAcc = 18;	
		}
		else if (PlayerPrefs.GetInt("carID") == 3)
		{
			maxVelocity = 15;
            MaxDec = 15;
            MaxAcc = 21;
		}      
	}
	
	
	void Update () {
		
		
		
		// The check runs before MoveState, so movement stops in the same frame a mismatch appears.
		detectionDecMethod();
		
		if (detectionDec)
		{
			return ;
		}
		
		MoveState ();
		
 
	}
	
	
	public void MoveState()
	{
		if(MoveStateVar == 1)
		{
			// These resets repeat on every frame of the intro, not just once.
			EffectsManager.effectsManager.windguan();
			EffectsManager.effectsManager.state = 0;
			UI_daojutime.ui_daojutime.initialchongtime();
			UI_daojutime.ui_daojutime.initialduntime();
			UI_daojutime.ui_daojutime.initialtietime();
			PlayerController.instance.naviAcceleration = 0;
			times+=Time.deltaTime;

			if(times >=4)//动画时间4秒
			{
				// This branch runs once, because MoveStateVar moves to 2 right after it.
				yinyueManager.yinyuemanager.beijingyinxiao[0].GetComponent<AudioSource>().Play();
				yinyueManager.yinyuemanager.beijingyinxiao[1].GetComponent<AudioSource>().Stop();
				PrepareToLock = true;
				GameController.gameController.gamestate = 1;
				MoveStateVar = 2;
			}
		}
		else if(MoveStateVar == 2)
		{
			
			// Per-frame ease that closes 2.5% of the gap from below. From 0 toward 10 it gives
			// 0.25 and then 0.49375. When UniformVel starts above the target, the 0.5% step leaves
			// it above, and the clamp below snaps it to maxVelocity.
			UniformVel += (maxVelocity - UniformVel) * (maxVelocity < UniformVel ? .005f : .025f);
			
			if(UniformVel >= maxVelocity)
			{
				UniformVel = maxVelocity;
			}
			
	        PlayerController.instance.naviAcceleration = UniformVel * coefficientSpeed;
	        
	        PrepareToLock = true;
		}
		else if(MoveStateVar == 3)
		{
			// The same easing toward MaxAcc; from 10 toward 20 the first step gives 10.25.
			UniformVel += (MaxAcc - UniformVel) * (MaxAcc < UniformVel ? .005f : .025f);
			if(UniformVel >= MaxAcc)
			{
				UniformVel = MaxAcc;
			}
			PlayerController.instance.naviAcceleration = UniformVel * coefficientSpeed;
		}
		else if(MoveStateVar == 4)
		{
			// The Lerp factor is 0.5*deltaTime, so at 60 fps t is about 0.0083 and going from 20
			// toward 10 gives about 19.92.
			UniformVel = Mathf.Lerp(UniformVel,MaxDec,0.5f * Time.deltaTime);
			
			PlayerController.instance.naviAcceleration = UniformVel * coefficientSpeed;
			// Lerp only approaches MaxDec, so this 1-unit margin is what ends the state.
			if(UniformVel <=MaxDec +1)
			{
				UniformVel = MaxDec;
				MoveStateVar = 2;
			}
			// Written again so that the snapped MaxDec takes effect this frame.
			PlayerController.instance.naviAcceleration = UniformVel * coefficientSpeed;
			
		}
	}
	
	
	/// <summary>
	/// Returns to the intro with speed and timer at zero. State 1 sets PrepareToLock back to true
	/// after four seconds.
	/// </summary>
	public void RestMoveState(bool b)
	{
		
		UniformVel = 0;
        MoveStateVar = 1;
        times = 0;
        PrepareToLock = b;
        
	}
	
	
	
	public void detectionDecMethod()
	{
		
		// An exact float comparison; each car preset keeps the two values equal.
		if(MaxDec != maxVelocity)
		{
			
			detectionDec = true;
			
			Debug.Log("qing jian cha MaxDec yu maxVelocity shi fou yi zhi?");
		}
		
	}

	

	public void donghuaMovePlay()
	{

		PlayerController player = this.gameObject.GetComponent<PlayerController>();
		
		// selectCarId values 1 to 3 map to carObj[0] through carObj[2]; any other id plays
		// nothing.
		if(player.selectCarId == 1)
		{
			donghuaManager.donghuamanager.saicheAnimation1(player.carObj[0],player.selectCarId);
		}
		else if(player.selectCarId == 2)
		{
			donghuaManager.donghuamanager.saicheAnimation1(player.carObj[1],player.selectCarId);
		}
		else if(player.selectCarId == 3)
		{
			donghuaManager.donghuamanager.saicheAnimation1(player.carObj[2],player.selectCarId);
		}
		

	}


	public void donghuaJiQiPlay()
	{
		PlayerController player = this.gameObject.GetComponent<PlayerController>();

		// Same id-to-carObj mapping, but it calls saicheAnimation2.
		if(player.selectCarId == 1)
		{
			donghuaManager.donghuamanager.saicheAnimation2(player.carObj[0],player.selectCarId);
		}
		else if(player.selectCarId == 2)
		{
			donghuaManager.donghuamanager.saicheAnimation2(player.carObj[1],player.selectCarId);
		}
		else if(player.selectCarId == 3)
		{
			donghuaManager.donghuamanager.saicheAnimation2(player.carObj[2],player.selectCarId);
		}
		


	}
	
	public void donghuaChongCiPlay()
	{
		PlayerController player = this.gameObject.GetComponent<PlayerController>();
		
		// Same mapping, but it calls saicheAnimation3.
		if(player.selectCarId == 1)
		{
			donghuaManager.donghuamanager.saicheAnimation3(player.carObj[0],player.selectCarId);
		}
		else if(player.selectCarId == 2)
		{
			donghuaManager.donghuamanager.saicheAnimation3(player.carObj[1],player.selectCarId);
		}
		else if(player.selectCarId == 3)
		{
			donghuaManager.donghuamanager.saicheAnimation3(player.carObj[2],player.selectCarId);
		}
	}
}
