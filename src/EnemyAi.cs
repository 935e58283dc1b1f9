/*
 * Empty MonoBehaviour component whose constructor does nothing.
 */
using UnityEngine;

public class EnemyAi : MonoBehaviour {
	public EnemyAi()
	{

	}
}
