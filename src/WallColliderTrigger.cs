/*
 * When an object tagged "enemy" enters this trigger, its EnemynaviAcceleration is set to zero and
 * EnemyManager resets it.
 */
using UnityEngine;

/// <summary>
/// 墙体触发  负责敌人在墙体处的舵机处理
/// </summary>
public class WallColliderTrigger : MonoBehaviour {  

	void OnTriggerEnter(Collider other)
	{
		if (other.transform.tag=="enemy") {
			other.GetComponent<EnemyController> ().EnemynaviAcceleration = 0;
			EnemyManager.enemtManager.collaborativeReset(other.gameObject);
		}
	}
}
