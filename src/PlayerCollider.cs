/*
 * Handles the player's trigger contacts by tag. Enemies cost health, or add score under
 * invincibility. Coins add gold, while sprint, magnet and invincibility pickups start their effect
 * unless it is already running and are then destroyed. A hit on the last point of health locks the
 * pause cycle through pauseAndReset, shows the end menu and saves rankings; other hits run
 * haveBloodDieBuffer, which pauses, waits and revives the player. virtualCollision gives the
 * shared feedback of vibration, camera shake and enemy spin.
 */
using UnityEngine;
using System.Collections;

public class PlayerCollider : MonoBehaviour {
	public static PlayerCollider playerCollider;
	public GameObject player;
	public float runRoadGrade;

	void Start () {
		playerCollider = this;
	}

	void Update () {
	
	}

	void OnTriggerEnter(Collider oher){
		if(oher.tag=="enemy"){
			if(PropManager.propManager.playerCarInvincible){
				yinyueManager.yinyuemanager.beijingyinxiao[3].GetComponent<AudioSource>().Play();
				UI_showzhuangtai.ui_showzhuangtai.igamechescore++;
				virtualCollision(oher.gameObject);


			}
			else {
				EffectsManager.effectsManager.windguan();
				// With exactly one health left, this hit ends the run: health drops to 0 and
				// deferTime keeps enemy control off for one second. Health of 0 or less skips both
				// branches.
				if(player.GetComponent<PlayerController>().playerBlood==1){
					yinyueManager.yinyuemanager.beijingyinxiao[3].GetComponent<AudioSource>().Play();
					UI_testScenemanager.ui_testScenemanager.showTemporary();
					CameraSmoothFollow.CSFinitial.CameraDepthPrice=0;
					GameController.gameController.pauseAndReset=true;
					virtualCollision(oher.gameObject);
					GameController.gameController.pauseTheGameSwitch=true;
					StartCoroutine(deferTime());
					SpecialEffectsManager.specialEffectsManager.blazeFlamboyanceFlameFlareup(true);
					UI_testScenemanager.ui_testScenemanager.showHideMenubool=true;
					player.GetComponent<PlayerController>().playerBlood--;
					UI_showzhuangtai.ui_showzhuangtai.jisuanxueliang(player.GetComponent<PlayerController>().playerBlood);
					RankingAlgorithm.rankingAlgorithm.allDataSave();
				}
				else if(player.GetComponent<PlayerController>().playerBlood>1)
				{
					// StartCoroutine runs the coroutine up to its first yield at once, so health
					// is already reduced when the next line passes it to the UI.
					StartCoroutine(haveBloodDieBuffer(oher.gameObject));
					UI_showzhuangtai.ui_showzhuangtai.jisuanxueliang(player.GetComponent<PlayerController>().playerBlood);
				}
			}
			
		}
		if(oher.tag=="gold"){
			yinyueManager.yinyuemanager.shengchengGold();
			magnetJudge();
			Destroy(oher.gameObject);
		}
		if(oher.tag=="chong"){
			if(!PlayerController.instance.accTime){
				// The coroutine is started by name on the PlayerController, so it runs on that
				// object, and it is skipped while accTime is set.
				PlayerController.instance.StartCoroutine("simulationSprint");
			}
			Destroy(oher.gameObject);
		}
		if(oher.tag=="xijin"){
			if(!PropManager.propManager.magbool){
				PropManager.propManager.propArithmetic(oher.GetComponent<PropProperty>().propId);
			}
			Destroy(oher.gameObject);
		}
		if(oher.tag=="wudi"){
			if(!PropManager.propManager.invbool){
				PropManager.propManager.propArithmetic(oher.GetComponent<PropProperty>().propId);
			}
			Destroy(oher.gameObject);
		}
	}

	public void virtualCollision(GameObject oher){
		//进行一下震动反馈程序的开关
		if(GameController.gameController.vibratoryEquip){
			Handheld.Vibrate();
		}
		
		//碰到break函数直接执行否则打印空值错误
		if(oher == null){
			return;
		}
		
		
		
		
		//敌人物体碰撞后进行旋转
		SC_shakeCamera.scShakeCamera.shakeCamera();
		oher.gameObject.GetComponent<EnemyController>().oneselfCollisionRotation(this.gameObject);
	}
	public IEnumerator deferTime(){

		GameController.gameController.aloneControlEnemyContr=false;
		yield return new WaitForSeconds(1f);
		GameController.gameController.aloneControlEnemyContr=true;
	}


	public void magnetJudge(){
		// While the magnet is active, the coin is destroyed here without being counted or showing
		// the effect.
		if(!PropManager.propManager.playerCarMagnet){
			UI_showzhuangtai.ui_showzhuangtai.igamegold++;
			EffectsManager.effectsManager.chijinbitexiao();
		}
	}
	public IEnumerator haveBloodDieBuffer(GameObject gameobj){//有血死亡缓冲以及自动复活程序
		yinyueManager.yinyuemanager.beijingyinxiao[3].GetComponent<AudioSource>().Play();
		virtualCollision(gameobj);
		//全局设置暂停游戏
		GameController.gameController.pauseTheGameSwitch=true;
		
		//设置按键控制失效避免主公还没复活就按了上坡
		UI_testScenemanager.ui_testScenemanager.wudidunsuo=false;
		UI_testScenemanager.ui_testScenemanager.xinjisuo=false;
		UI_testScenemanager.ui_testScenemanager.chongjisuo=false;
		
		//玩家减血
		player.GetComponent<PlayerController>().playerBlood--;
		// The fill is health over 3, so two health left gives about 0.67.
		UI_showzhuangtai.ui_showzhuangtai.uixue.setFillValue(player.GetComponent<PlayerController>().playerBlood/3f);
		
		EffectsManager.effectsManager.state=1;
		// After 1.5 seconds the shield effect is turned off, the player is revived through the
		// parent's PlayerController, and the countdown coroutine is started by name.
		yield return new WaitForSeconds(1.5f);
		EffectsManager.effectsManager.invincibleShield(false);
		transform.parent.gameObject.GetComponent<PlayerController>().haveSurplusLife();
		UI_gamezhunbei.ui_gamezhunbei.StartCoroutine("zhunbeigame");

		yinyueManager.yinyuemanager.beijingyinxiao[1].GetComponent<AudioSource>().Play();
		yinyueManager.yinyuemanager.beijingyinxiao[0].GetComponent<AudioSource>().Stop();
	}
}
