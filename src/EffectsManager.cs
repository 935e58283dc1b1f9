/*
 * Holds the player's effect objects and exposes them through the static effectsManager set in
 * Start. Each frame, effects() eases the wake flame material's _TintColor toward
 * WakeFlameMatChange when state is 1, or back toward WakeFlameMatPrimary when state is 0. The
 * other methods turn effect objects or renderers on and off, or spawn a coin pickup effect under
 * the player's jinbit child.
 */
using UnityEngine;

public class EffectsManager : MonoBehaviour {

	public static EffectsManager effectsManager;

	public GameObject[] playerOneEffects = new GameObject[2] ;
	public GameObject playerWakeFlame1;
	public GameObject playerWakeFlame2;

	public Material playerWakeFlameMat;
	private Color playerWakeFlameMatPrimary;
	public Color WakeFlameMatPrimary ;
	public Color WakeFlameMatChange ;
	public int state;

	public GameObject baoza;

	public GameObject shanchugoldTexiao;
	public Transform goldVacancy;

	//加速风效果
	public GameObject[] windTeXiao;

	//无敌效果
	public GameObject[] invincibleShieldObj;
	// Use this for initialization
	void Start () 
	{
		effectsManager = this;
		playerWakeFlameMatPrimary = WakeFlameMatPrimary;
		// PlayerController.instance must already be set when this Start runs. The transform found
		// here is where chijinbitexiao spawns its effect.
		goldVacancy = PlayerController.instance.tr.FindChild ("jinbit");
	}
	
	// Update is called once per frame
	void Update () {
	
		effects ();
	}

	public void WakeFlameState()
	{

	}
		
	//水焰变色；
	public void  effects()
	{
			switch(state)
			{
			
			// At 60 fps the factor is about 0.083, so each frame covers about 8 percent of the
			// remaining colour gap.
			case 1:playerWakeFlameMatPrimary =Color.Lerp(playerWakeFlameMatPrimary,WakeFlameMatChange,Time.deltaTime*5);
				break;

			case 0:playerWakeFlameMatPrimary =Color.Lerp(playerWakeFlameMatPrimary,WakeFlameMatPrimary,Time.deltaTime*5);
				break;
			}
	
		playerWakeFlameMat.SetColor ("_TintColor", playerWakeFlameMatPrimary);

	}
	
					
	public void playerOneEffectsOnOff(GameObject gameObj,bool onoff)
	{
		gameObj.SetActive(onoff);
	}
	//金币吃出特效；
	public void chijinbitexiao()
	{
	GameObject goldTexiao = (GameObject)Instantiate (shanchugoldTexiao, goldVacancy.position+new Vector3(0,0.3f,0), Quaternion.identity);
		goldTexiao.transform.parent =goldVacancy;
	}

	//加速风效果
	public void windguan()
	{
		windTeXiao [0].active = false;
		windTeXiao [1].active = false;
	}
	public void windkai()
	{
		windTeXiao [0].active = true;
		windTeXiao [1].active = true;
	}
	//无敌效果
	public void invincibleShield(bool a)
	{
		invincibleShieldObj [0].GetComponent<MeshRenderer> ().enabled = a;
		invincibleShieldObj [1].GetComponent<MeshRenderer> ().enabled = a;
		}
}
