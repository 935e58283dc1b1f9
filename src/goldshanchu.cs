using UnityEngine;

public class goldshanchu : MonoBehaviour {
//金币删除特效
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The effect object is removed 1.5 seconds after its first update.
		Destroy(this.gameObject,1.5f);
	}
}
