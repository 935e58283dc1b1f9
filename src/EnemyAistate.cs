/*
 * In Start it publishes itself as the static enemyAistate. In enemyStateMethod it sets an enemy's
 * shiftingState from its z distance to the player, but only while enemyState is 1.
 */
using UnityEngine;

public class EnemyAistate : MonoBehaviour {

	public static EnemyAistate enemyAistate;
	// Use this for initialization
	void Start () {
		enemyAistate =this;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void enemyStateMethod(GameObject gameObj)
	{
		if(gameObj.GetComponent<EnemyController>().enemyState==1)
		{
			// An enemy ahead of the player gets 2, and one more than 10 units behind gets 1. A gap
			// of 0 to 10 leaves the value unchanged.
			if(PlayerController.instance.tr.position.z-gameObj.transform.position.z<0)
			{
				gameObj.GetComponent<EnemyController>().shiftingState=2;
			}
		else if(PlayerController.instance.tr.position.z-gameObj.transform.position.z>10)
		{
			gameObj.GetComponent<EnemyController>().shiftingState=1;
			
			
		}
		}
	}
}
