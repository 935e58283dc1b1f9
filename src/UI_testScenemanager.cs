/*
 * Manages the race scene's panels and power-up buttons. Start loads the three power-up counts from
 * PlayerPrefs and applies the sound setting, and each frame showHideMenu switches to the game-over
 * panel once showHideMenubool is set. chongci, xijintie and wudidun each spend one stored power-up
 * to start its effect, or pause the game when none is left. pausegame and continuegame both call
 * GameController.zanting and swap the HUD and pause panels, and showTemporary saves and shows the
 * run's results.
 */
using UnityEngine;

public class UI_testScenemanager : MonoBehaviour {
	public static UI_testScenemanager ui_testScenemanager;
	public GameObject gamecentreP;
	public GameObject gameoverP;
	public GameObject gamezantingP;
	public bool showHideMenubool;
	public int chongint;
	public int tieint;
	public int dunint;
	public bool chongjisuo = true;
	public bool xinjisuo = true;
	public bool wudidunsuo =true;
	public UILabel u_gold;
	public UILabel u_score;
	public UILabel u_distance;
	
	public GameObject[] beijingyinxiao;
	public GameObject[] yinxiao;
	// Use this for initialization
	void Start () {
		AdunionIns.Instance.ShowBannerAdCs(AdUnionBannerPos.POS_MID_BOTTOM);
		ui_testScenemanager = this;
		initialdaojuint();
		kaiguanyinxiao();
	}
	
	// Update is called once per frame
	void Update () {
		showHideMenu();
	}
	//游戏暂停
	public void pausegame(){
	// The ad shows on every press, but the pause is skipped while MoveStateVar is 1.
	AdunionIns.Instance.ShowFullScreenAdCs("gamepause");
		if(playerMove.PlayerMove.MoveStateVar != 1)
		{
		GameController.gameController.zanting();
		gamecentreP.SetActiveRecursively(false);
		gamezantingP.SetActiveRecursively(true);		
		}		
	}
	
	public void continuegame(){
		GameController.gameController.zanting();
		gamecentreP.SetActiveRecursively(true);
		gamezantingP.SetActiveRecursively(false);
	}
	
	public void quitToHomepage(){
		Application.LoadLevel ("beginOption");
	}
	//跳转到选车界面
	public void quitToxuanche(){
		Application.LoadLevel ("xuanche");
	}
	/// <summary>
	/// Nothing in this class sets showHideMenubool back to false, so once it is true the panels are
	/// switched again on every frame.
	/// </summary>
	public void showHideMenu(){
	
		if(showHideMenubool)
		{
			gamecentreP.SetActiveRecursively(false);
			gameoverP.SetActiveRecursively(true);
		}
	}
	
	
	//道具
	public void initialdaojuint(){
		// The counts are only read here; the decrements below change these fields, and nothing in
		// this class writes them back to PlayerPrefs.
		chongint = PlayerPrefs.GetInt("chong");
		tieint = PlayerPrefs.GetInt("tie");
		dunint = PlayerPrefs.GetInt("dun");
	}
	
	public void chongci(){
		// A sprint starts only when accTime is false, MoveStateVar is not 1 and chongjisuo is
		// true; xijintie and wudidun follow the same pattern with PropManager's magbool and
		// invbool.
		if(!PlayerController.instance.accTime)
		{
			if(playerMove.PlayerMove.MoveStateVar != 1)
			{
			if(chongjisuo)
				{
				if(chongint>=1)			{PlayerController.instance.StartCoroutine("simulationSprint");chongint--;}
				else if(chongint==0)
				{
				// Random.Range with int arguments excludes the upper bound, so 0 comes up one time
				// in ten and grants a sprint before the game pauses.
				int chongichong = UnityEngine.Random.Range(0,10);
				if(chongichong==0)
				{
				chongint++;
				}
				pausegame();
				}
				UI_showzhuangtai.ui_showzhuangtai.uichong.text = ""+chongint;
				}
				}					
				}		
	}
	
	public void xijintie(){
		if(!PropManager.propManager.magbool)
		{
		if(playerMove.PlayerMove.MoveStateVar != 1)
		{
		if(xinjisuo)
		{
		// propArithmetic takes 2 here, and wudidun passes 1.
		if(tieint>=1)				{PropManager.propManager.propArithmetic(2);tieint--;}
		
		else if(tieint==0)
		{
			int itie =UnityEngine.Random.Range(0,10);
			if(itie==0)
			{
				tieint++;
			}
			pausegame();
		}
		UI_showzhuangtai.ui_showzhuangtai.uixi.text = ""+tieint;
		}
		}
		}
	}
	
	public void wudidun(){
		if(!PropManager.propManager.invbool)
		{
			if(playerMove.PlayerMove.MoveStateVar != 1)
		{
			if(wudidunsuo)
		{
			if(dunint >=1)				{PropManager.propManager.propArithmetic(1);dunint--;}
			
			else if(dunint==0)
			{
				int idun =UnityEngine.Random.Range(0,10);
				if(idun==0)
				{
					dunint++;
				}
				pausegame();
			}
			UI_showzhuangtai.ui_showzhuangtai.uidun.text = ""+dunint;
		}
		}
		}
	}
	public void showTemporary(){
		// The score is stored as a string, like the leaderboard's "Scoring" keys, and the labels
		// are then filled from the stored values.
		PlayerPrefs.SetInt("temporarySinglegold",UI_showzhuangtai.ui_showzhuangtai.igamegold);
		PlayerPrefs.SetString("temporaryScoring",""+UI_showzhuangtai.ui_showzhuangtai.igamescore);
		PlayerPrefs.SetInt("temporaryDistance",UI_showzhuangtai.ui_showzhuangtai.igamkm);
		u_gold.text = ""+PlayerPrefs.GetInt("temporarySinglegold");
		u_score.text = PlayerPrefs.GetString("temporaryScoring");
		u_distance.text = ""+PlayerPrefs.GetInt("temporaryDistance");		
	}
	public void kaiguanyinxiao(){
		for (int i = 0; i < yinxiao.Length; i++) {
			yinxiao[i].GetComponent<UIButtonSound>().volume =PlayerPrefs.GetInt("jingyin");
		}
		for (int i = 0; i < beijingyinxiao.Length; i++) {
			beijingyinxiao[i].audio.volume = PlayerPrefs.GetInt("jingyin");
		}
	}
	
	public void libao(){
		AdunionIns.Instance.ShowFullScreenAdCs("gamegift");
	}
}
