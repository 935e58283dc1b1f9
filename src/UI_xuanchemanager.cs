/*
 * Backs the car-select panel. The arrow buttons forward to UICarSelect, showCarProperty shows the
 * health, price and lock state of the car at curIndex, and buycar unlocks that car for gold. The
 * three arrays are indexed by curIndex, so the picker must stay within three cars.
 */
using UnityEngine;

public class UI_xuanchemanager : MonoBehaviour {
	public static UI_xuanchemanager ui_xuanchemanager;
	public UIFilledSprite life;
	public UILabel priceLabel;
	public GameObject lockSp;
	public UILabel lifeshow;
	public UILabel coinLabel;
	
	public GameObject[] beijingyinxiao;
	public GameObject[] yinxiao;
	
	int[] carPrices =new int[]{0,5000,30000};
	public float[] lifeshows = new float[]{100,200,300};
	float[] lifes = new float[]{1,2,3};
	// Use this for initialization
	void Start () {
		AdunionIns.Instance.ShowBannerAdCs(AdUnionBannerPos.POS_MID_BOTTOM);
	ui_xuanchemanager = this;
	kaiguanyinxiao();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void chooseCarsLeft(){
		UICarSelect.uiCarSelect.prevCar();
	}
	public void chooseCarsRight(){
		UICarSelect.uiCarSelect.nextCar();
	}
	public void backgame(){
		Application.LoadLevel("beginOption");
	}
	public void shopGame(){
	UICarSelect.uiCarSelect.xuchekaishiGo();
	}
	
	public void showCarProperty()
	{
		// Health is out of 3: car 1 fills 2/3 of the bar, and lifeshow reads "200", which
		// shuxingpeizhi later saves as "cheHP".
		life.setFillValue(lifes[UICarSelect.uiCarSelect.curIndex]/3.0f);
		lifeshow.text = ""+lifeshows[UICarSelect.uiCarSelect.curIndex];
		// The keys are numbered from 1, so curIndex 0 uses "lockcar1".
		bool unlocked = PlayerPrefs.GetInt("lockcar"+(UICarSelect.uiCarSelect.curIndex+1)) == 1;
		coinLabel.text = ""+PlayerPrefs.GetInt("gold");
		priceLabel.text = unlocked==true?"0":""+carPrices[UICarSelect.uiCarSelect.curIndex];
		lockSp.SetActiveRecursively(!unlocked);
	}
	public void buycar(){
		bool islock = PlayerPrefs.GetInt("lockcar"+(UICarSelect.uiCarSelect.curIndex+1)) == 0;
		// The first car costs 0, so buying it succeeds with any amount of gold and only sets
		// "lockcar1"; the third car needs 30000.
		if(islock && PlayerPrefs.GetInt("gold") >= carPrices[UICarSelect.uiCarSelect.curIndex])
		{
			int gold = PlayerPrefs.GetInt("gold")-carPrices[UICarSelect.uiCarSelect.curIndex];
			PlayerPrefs.SetInt("gold",gold);
			PlayerPrefs.SetInt("lockcar"+(UICarSelect.uiCarSelect.curIndex+1),1);
			priceLabel.text = "0";
			coinLabel.text = ""+PlayerPrefs.GetInt("gold");
			// islock is always true inside this branch, so the lock sprite is hidden.
			lockSp.SetActiveRecursively(!islock);
		}
	}
	public void kaiguanyinxiao(){
		for (int i = 0; i < yinxiao.Length; i++) {
			yinxiao[i].GetComponent<UIButtonSound>().volume =PlayerPrefs.GetInt("jingyin");
		}
		for (int i = 0; i < beijingyinxiao.Length; i++) {
			beijingyinxiao[i].audio.volume = PlayerPrefs.GetInt("jingyin");
		}
	}
}
