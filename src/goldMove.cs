/*
 * Each frame, while the magnet prop is active, pulls this coin toward the player and collects it
 * once within 2 units: the gold counter goes up, a sound and an effect are triggered and the coin
 * destroys itself.
 */
using UnityEngine;

public class goldMove : MonoBehaviour {
	public static goldMove goldmove;
	public GameObject playerObj;//临时参考 测试用的
	public GameObject shanchugoldTexiao;
	public Transform goldVacancy;
	public int jie;
	
	
	void Start () {
		goldmove=this;
		 playerObj = PlayerController.instance.tr.gameObject;
		 goldVacancy = PlayerController.instance.tr.FindChild("jinbit");
		
	}
	
	void Update () {
		judgeSuctionGold();
	}
	//判断吸取金币
	public void judgeSuctionGold(){
		if(PropManager.propManager.playerCarMagnet){
			// A negative difference, meaning a coin already behind the player, also passes this
			// check.
			if(this.transform.position.z - playerObj.transform.position.z<20){
					this.transform.position = Vector3.Lerp(this.transform.position,playerObj.transform.position,0.4f*playerMove.PlayerMove.coefficientSpeed);
			}
			if(Vector3.Distance(this.transform.position,playerObj.transform.position)<2){
				UI_showzhuangtai.ui_showzhuangtai.igamegold ++;
				yinyueManager.yinyuemanager.shengchengGold();
				EffectsManager.effectsManager.chijinbitexiao();
				Destroy(this.gameObject);
					
				}
			}
		}
}
