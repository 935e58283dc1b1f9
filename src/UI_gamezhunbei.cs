/*
 * Plays a pre-race countdown when the scene starts, showing four sprites one after another on a
 * shared background.
 */
using UnityEngine;
using System.Collections;

public class UI_gamezhunbei : MonoBehaviour {
	public static UI_gamezhunbei ui_gamezhunbei;
	public GameObject[] zhunbei;
	public GameObject zhunbeibeijing;
	// Use this for initialization
	void Start () {
		ui_gamezhunbei = this;
		StartCoroutine(zhunbeigame());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public IEnumerator zhunbeigame(){
		// Everything is hidden first so that only one sprite shows at a time; the array needs at
		// least four entries.
		foreach(GameObject zhunbeisp in zhunbei)
		{
			if(zhunbeisp.active)
			{
				zhunbeisp.active=false;
			}
		}
		zhunbeibeijing.active = true;
		zhunbei[0].active=true;
		// Each step lasts one second, so the background disappears after four seconds.
		yield return new WaitForSeconds(1);
		zhunbei[0].active=false;
		zhunbei[1].active=true;
		yield return new WaitForSeconds(1);
		zhunbei[1].active=false;
		zhunbei[2].active=true;
		yield return new WaitForSeconds(1);
		zhunbei[2].active=false;
		zhunbei[3].active=true;
		yield return new WaitForSeconds(1);
		zhunbei[3].active=false;
		zhunbeibeijing.active = false;
	}
}
