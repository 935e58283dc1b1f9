using UnityEngine;

public class SpecialEffectsManager : MonoBehaviour {
	public static SpecialEffectsManager specialEffectsManager;
	
	
	public GameObject texiaohuoyan;
	// Use this for initialization
	void Start () {
		// Set in Start, so other objects' Awake calls still see null.
		specialEffectsManager=this;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//Speroll realizes the flame effect of flame
	public void blazeFlamboyanceFlameFlareup(bool b){
		// Turns the flame object and all its children on or off.
		texiaohuoyan.SetActiveRecursively(b);
	}
}
