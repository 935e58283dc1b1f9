/*
 * Updates the race HUD each frame with elapsed time, distance, score and coins, after filling the
 * power-up counts and health from PlayerPrefs at Start. Neither igamechescore nor igamegold is
 * changed in this class; it only displays them.
 */
using UnityEngine;

public class UI_showzhuangtai : MonoBehaviour {
	public static UI_showzhuangtai ui_showzhuangtai;
	
	public GameObject ui_player;
	
	public UILabel uiTime;
	public UILabel uiscore;
	public UILabel uikm;
	public UILabel uicoins;
	public UILabel uilife;
	public UILabel uichong;
	public UILabel uixi;
	public UILabel uidun;
	public UIFilledSprite uixue;
	
	public float fgametime;
	public int igametime;
	public float fgamekm;
	public int igamkm;
	public float zonglu;
	public int igamescore;
	public int igamechescore;
	public int igamegold;
	public int igameqian;
	// Use this for initialization
	void Start () {
		ui_showzhuangtai =this;
		initialUI_showzhuangtai();
		fgametime = 0;
	}
	// Update is called once per frame
	void Update () {
		jisuantime();
		jisuankm();
		jinsuanfen();
		jisuanqian();
	}
	public void initialUI_showzhuangtai(){
	uiTime.text = "0";
	uiscore.text = "0";
	uikm.text = "0";
	uicoins.text = "0";
	uichong.text = ""+PlayerPrefs.GetInt("chong");
	uidun.text = ""+PlayerPrefs.GetInt("dun");
	uixi.text = ""+PlayerPrefs.GetInt("tie");
	uilife.text = PlayerPrefs.GetString("cheHP");
	// playerHP 1 to 3 fills one third of the bar per point.
	uixue.setFillValue(PlayerPrefs.GetInt("playerHP")/3.0f);
	}
	public void jisuantime(){
		
		// The clock only runs while gamestate is 1 and the player's MoveStateVar is not 1.
		if((GameController.gameController.gamestate == 1)&&(playerMove.PlayerMove.MoveStateVar != 1))
		{
			fgametime = fgametime + Time.deltaTime;
		igametime = Mathf.FloorToInt(fgametime);
		uiTime.text = ""+igametime;
		}
	}
	public void jisuankm(){
		fgamekm = ui_player.GetComponent<PlayerController>().naviTime;
		// Distance is runRoadGrade plus the player's naviTime, floored for display.
		zonglu = PlayerCollider.playerCollider.runRoadGrade+fgamekm;
		igamkm = Mathf.FloorToInt(zonglu);
		uikm.text = ""+igamkm;
		}
	
	public void jinsuanfen(){
		// Runs after jisuankm in Update, so it uses this frame's distance: 250 plus igamechescore
		// 3 times 100 gives 550.
		igamescore = igamkm+igamechescore*100;
		uiscore.text = ""+igamescore;
	}
	public void jisuanqian(){
		uicoins.text = ""+igamegold;
	}
	public void jisuanxueliang(int i){
		// Life is displayed times 100, so 2 shows "200".
		int cheshenming = i*100;
		uilife.text = ""+(cheshenming);
	}
}
