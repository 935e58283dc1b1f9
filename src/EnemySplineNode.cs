/*
 * Holds one spline control point: position, rotation, arrival time and an ease in/out pair, built
 * from values, from another node, or from a Transform.
 */
using UnityEngine;

public class EnemySplineNode
{
  internal Vector3 EnemyPoint;
  internal Quaternion EnemyRot;
  internal float EnemyArrivalTime;
  internal Vector2 EnemyEaseIO;

  internal EnemySplineNode( Vector3 Enemyp, Quaternion Enemyq, float EnemytArrival, Vector2 Enemyio )
  {
		EnemyPoint = Enemyp;
		EnemyRot = Enemyq;
		EnemyArrivalTime = EnemytArrival;
		EnemyEaseIO = Enemyio;
  }

  internal EnemySplineNode( EnemySplineNode Enemyo )
  {
		EnemyPoint = Enemyo.EnemyPoint;
		EnemyRot = Enemyo.EnemyRot;
		EnemyArrivalTime = Enemyo.EnemyArrivalTime;
		EnemyEaseIO = Enemyo.EnemyEaseIO;
  }

  /// <summary>
  /// The name is not stored; arrival time stays 0 and easing stays (0,0).
  /// </summary>
  internal EnemySplineNode( string Enemyn, Transform Enemyt )
  {
		EnemyPoint = Enemyt.position;
		EnemyRot = Enemyt.rotation;
  }

  /// <summary>
  /// Leave time equals arrival time, so a node has no dwell.
  /// </summary>
  public float EnemyGetLeaveTime()
  {
		return EnemyArrivalTime;
  }
}
