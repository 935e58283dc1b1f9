/*
 * Runs the game's state cycle and speed ramp. Start loads saved health and then starts the road,
 * player and enemies in that order. gamestate cycles with zanting: 1 to 2, then 2 to 3 with the
 * pause and enemy-control flags toggled, and 3 back to 1 toggling them again; pauseAndReset
 * freezes that cycle.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	public static GameController gameController;
	public bool pauseAndReset;
	public bool vibratoryEquip;
	public bool pauseTheGameSwitch;
	public bool aloneControlEnemyContr;
	public int gamestate;
	public float gameSumTime;
	public float jiachengSpeed;
	public string[] ceshiyongde = new string[3];


	void Awake()
	{
		gameController = this;
	}
	void Start () {
		instanceData ();
		RoadManager.roadManager.RoadStart ();
		PlayerController.instance.PlayerStart ();
		EnemyManager.enemtManager.enemyManaStart ();
	
	}

	void Update () {
		gameState ();
	
	}
	//玩家暂停控制
	public void zanting(){
		if(gamestate==1){
			gamestate=2;
			return;
		}
		else if(gamestate==3)
		{
			if(!pauseAndReset){
		
				pauseTheGameSwitch=!pauseTheGameSwitch;
				aloneControlEnemyContr=!aloneControlEnemyContr;
				gamestate=1;
			}
		
		
		}

	}
	void OnGUI(){
	}
	public void gameState(){
		if(gamestate==1){
			// While in state 1 and below 2, every 200 seconds adds 0.2 to the speed factor; from
			// 1.0 it reaches 2 after five steps and is then held at 2.
			if(playerMove.PlayerMove.coefficientSpeed < 2){
				gameSumTime+=Time.deltaTime;
				
				if(gameSumTime>200){
					playerMove.PlayerMove.coefficientSpeed+=0.2f;
					gameSumTime=0f;
				}
			}
			else
			{
				playerMove.PlayerMove.coefficientSpeed=2;
			}
		}
		else if(gamestate==2)
		{
			if(!pauseAndReset){
				pauseTheGameSwitch=!pauseTheGameSwitch;
				aloneControlEnemyContr=!aloneControlEnemyContr;
				gamestate=3;
			}
		}
	}
	//救活基础数据
	public void instanceData(){
		// A missing "playerHP" key gives 0 from PlayerPrefs.GetInt.
		PlayerController.instance.playerBlood=PlayerPrefs.GetInt("playerHP");
	}
}
