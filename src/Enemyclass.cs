using UnityEngine;



/// <summary>
/// Start and cheshiyad have empty bodies, so this component does nothing at runtime.
/// </summary>
public class Enemyclass : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	

	public void cheshiyad(){
		
	}
}
