/*
 * Drives the start menu. It sets up the ad service, shows a banner, a delayed full-screen ad and a
 * prize offer, and restores the saved sound setting. Button handlers store the "moshi" choice
 * before loading the car picker, switch between the main and exit panels, and show full-screen ads
 * under different placement names.
 */
using UnityEngine;
using System.Collections;

public class UI_beginOption : MonoBehaviour {
	public GameObject zhugame;
	public GameObject exitGame;
	public GameObject musicControlkai;
	public GameObject musicControlguan;
	public GameObject[] beijingyinxiao;
	public GameObject[] yinxiao;	
	void Awake()
	{
		// Done in Awake so the ad service is set up before Start shows any ad.
		AdunionIns.Instance.InitAdunionInsCs();
	}
	// Use this for initialization
	void Start () {
		AdunionIns.Instance.ShowBannerAdCs(AdUnionBannerPos.POS_MID_BOTTOM);
		StartCoroutine (showAdsOnGameStart());
    	AdunionIns.Instance.ShowPrizeCs(5, 1);
		// A "jingyin" value of 0 means muted, and a missing key also returns 0; a value of 1 means
		// sound on.
		if(PlayerPrefs.GetInt("jingyin")==0)
		{
			musicguan();
		}
		else if(PlayerPrefs.GetInt("jingyin")==1)
		{
			musickai();
		}
	}
	
	IEnumerator showAdsOnGameStart(){
		yield return new WaitForSeconds(0.1f);
		AdunionIns.Instance.ShowFullScreenAdCs("gamestart");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void playGame(){
		
		// This 1, and the 2 in showGame, tell UICarSelect which scene to load after a car is
		// picked.
		PlayerPrefs.SetInt("moshi",1);
		Application.LoadLevel ("xuanche");
	}
	public void quitGame(){
		AdunionIns.Instance.ShowFullScreenAdCs("gameexit");
		zhugame.SetActiveRecursively(false);
		exitGame.SetActiveRecursively(true);
	}
	public void gameRate(){
		AdunionIns.Instance.ShowFullScreenAdCs("gamedetail");
	}
	public void panghangbang(){
		
		Application.LoadLevel ("paihangbang");
	}
	
	public void showGame(){
		PlayerPrefs.SetInt("moshi",2);
		Application.LoadLevel ("xuanche");
	}
	
	public void moreGame(){
		AdunionIns.Instance.ShowFullScreenAdCs("gamedefault");
	}
	
	public void gameGift(){
		AdunionIns.Instance.ShowFullScreenAdCs("gamegift");
	}
	public void exitgameG(){
		AdunionIns.Instance.DestroyAdsCs();
		Application.Quit ();
	}
	public void exitgameK(){
		AdunionIns.Instance.ShowFullScreenAdCs("gameexit");
		zhugame.SetActiveRecursively(true);
		exitGame.SetActiveRecursively(false);
	}
	public void musickai(){
		kaiguanyinxiao(1);
		musicControlkai.SetActiveRecursively(true);
		musicControlguan.SetActiveRecursively(false);
	}
	public void musicguan(){
		kaiguanyinxiao(0);
		musicControlkai.SetActiveRecursively(false);
		musicControlguan.SetActiveRecursively(true);
	}
	/// <summary>
	/// y is used directly as the volume, so 0 mutes and 1 plays at full volume; the saved value is
	/// read by the kaiguanyinxiao methods in the other scenes.
	/// </summary>
	public void kaiguanyinxiao(int y){
		for (int i = 0; i < yinxiao.Length; i++) {
			yinxiao[i].GetComponent<UIButtonSound>().volume =y;
		}
		for (int i = 0; i < beijingyinxiao.Length; i++) {
			beijingyinxiao[i].audio.volume = y;
		}
		PlayerPrefs.SetInt("jingyin",y);
	}
}
