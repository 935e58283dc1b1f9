/*
 * Fills the leaderboard screen with three saved entries and applies the saved sound setting;
 * paihangBack returns to the start menu.
 */
using UnityEngine;

public class UI_paihangbang : MonoBehaviour {
	public GameObject yinxiao;
	public UILabel onescore;
	public UILabel onecoins;
	public UILabel onedistance;
	public UILabel twoscore;
	public UILabel twocoins;
	public UILabel twodistance;
	public UILabel threescore;
	public UILabel threecoins;
	public UILabel threedistance;
	// Use this for initialization
	void Start () {
		initialPaihangbang ();
		// "jingyin" holds 0 or 1 and is used directly as the volume.
		yinxiao.GetComponent<AudioSource>().volume =PlayerPrefs.GetInt("jingyin");
	AdunionIns.Instance.ShowBannerAdCs(AdUnionBannerPos.POS_MID_BOTTOM);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void paihangBack(){
		Application.LoadLevel ("beginOption");
	}
	public void initialPaihangbang(){
		// Entry n reads "Scoring" plus n as a string, and "singlegold" plus n and "distance" plus
		// n as ints; missing keys show an empty score and 0.
		onescore.text = PlayerPrefs.GetString("Scoring1");
		onecoins.text = ""+PlayerPrefs.GetInt("singlegold1");
		onedistance.text = ""+PlayerPrefs.GetInt("distance1");
		twoscore.text = PlayerPrefs.GetString("Scoring2");
		twocoins.text = ""+PlayerPrefs.GetInt("singlegold2");
		twodistance.text = ""+PlayerPrefs.GetInt("distance2");
		threescore.text =  PlayerPrefs.GetString("Scoring3");
		threecoins.text = ""+PlayerPrefs.GetInt("singlegold3");
		threedistance.text = ""+PlayerPrefs.GetInt("distance3");
		UnityEngine.Debug.Log(PlayerPrefs.GetString("Scoring1"));
	}
	
}
