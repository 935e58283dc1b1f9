/*
 * Publishes itself as roadDist and, in Start, finds the object named "player". It also exposes a
 * public SplineNode list b.
 */
using UnityEngine;
using System.Collections.Generic;

public class roadDistance : MonoBehaviour {

	public List<SplineNode> b = new List<SplineNode>();

	public GameObject playerObj;

	public static roadDistance roadDist;

	void Start () {
		roadDist = this;
		playerObj = GameObject.Find("player");
	}

	void Update () {
	
	}
}
