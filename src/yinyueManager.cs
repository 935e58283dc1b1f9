/*
 * Applies the saved "jingyin" integer to audio. Start sets it as the volume of every button-sound
 * and background object. shengchengGold spawns a coin-sound object that plays only when the value
 * is 1.
 */
using UnityEngine;

public class yinyueManager : MonoBehaviour {

	public static yinyueManager yinyuemanager;
	public GameObject[] beijingyinxiao;
	public GameObject[] yinxiao;
	public GameObject jinbisheng;
	
	// Use this for initialization
	void Start () {
	
		yinyuemanager = this;
		kaiguanyinxiao();
	}
	void Update () {
	
	}
	
	public void kaiguanyinxiao()
	{
		for(int i =0;i<yinxiao.Length;i++)
		{
			// An unset key reads as 0, which silences these sources.
			yinxiao[i].GetComponent<UIButtonSound>().volume = PlayerPrefs.GetInt("jingyin");
		}
		for(int j =0;j<beijingyinxiao.Length;j++)
		{
			beijingyinxiao[j].GetComponent<AudioSource>().volume = PlayerPrefs.GetInt("jingyin");
		}
	}
	
	public void shengchengGold()
	{
		// Each call leaves a new instance at (10000,0,0), and this method never destroys it.
		GameObject goldSound = (GameObject)Instantiate(jinbisheng,new Vector3(10000,0,0),Quaternion.identity);
		
		if(PlayerPrefs.GetInt("jingyin") == 1)
		{
			goldSound.GetComponent<AudioSource>().Play();
		}
		else
		{
			goldSound.GetComponent<AudioSource>().Stop();
		}
	}
}
