/*
 * Fills three power-up timer bars from the player's time1 and from PropManager's invTime and
 * magTime; each bar starts full and changes only when its method is called.
 */
using UnityEngine;

public class UI_daojutime : MonoBehaviour {
	public static UI_daojutime ui_daojutime;
	public UIFilledSprite chongdaoju;
	public UIFilledSprite dundaoju;
	public UIFilledSprite tiedaoju;
	// Use this for initialization
	void Start () {
	ui_daojutime = this;
		initialchongtime();
		initialduntime();
		initialtietime();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void chongtime(){
		// The time is floored to whole seconds, then divided by 12: 7.9 gives 7/12, about 0.58 of
		// the bar.
		int temp = Mathf.FloorToInt(PlayerController.instance.time1);
		chongdaoju.setFillValue(temp/12.0F);
		
	}
	public void initialchongtime(){
		chongdaoju.setFillValue(1);
	}
		public void duntime(){
			int temp = Mathf.FloorToInt(PropManager.propManager.invTime);
		dundaoju.setFillValue(temp/12.0F);
		
	}
	public void initialduntime(){
		dundaoju.setFillValue(1);
	}
		public void tietime(){
			int temp = Mathf.FloorToInt(PropManager.propManager.magTime);
		tiedaoju.setFillValue(temp/12.0F);
		
	}
	public void initialtietime(){
		tiedaoju.setFillValue(1);
	}
}
