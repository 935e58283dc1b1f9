using UnityEngine;

public class AiCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only "enemy" tags count: an explosion spawns at this car, and both cars go back to the enemy
	/// pool.
	/// </summary>
	void OnTriggerEnter(Collider oher)
	{
		if(oher.tag=="enemy")
		{
			Instantiate(EffectsManager.effectsManager.baoza,gameObject.transform.position,Quaternion.identity);
			EnemyManager.enemtManager.recycleEnemyCar(oher.gameObject);
			EnemyManager.enemtManager.recycleEnemyCar(gameObject);
		}
	}
}
