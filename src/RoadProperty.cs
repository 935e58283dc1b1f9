/*
 * Holds three integer road settings and publishes itself statically in Start.
 */
using UnityEngine;

public class RoadProperty : MonoBehaviour {
	public static RoadProperty roadProperty;
	
	
	public int roadTypeID;
	
	public int roadWhetherGold;
	
	public int roadWhetherProp;
	// Use this for initialization
	void Start () {
		roadProperty=this;
	}
	

}
