/*
 * Makes a LensFlare's brightness pulse each frame by stepping it 0.08 up or down, and reverses the
 * direction once it passes 0.8 or falls below 0.6.
 */
using UnityEngine;

public class Taillight : MonoBehaviour {
	public bool taillightBool;
	private float time;
	private float maxTaillight = 0.8f;
	private float minTaillight = 0.6f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		taillightArithmetic();
	}

	/// <summary>
	/// The check runs after the step, so brightness can overshoot: 0.76 becomes 0.84 before it
	/// turns down.
	/// </summary>
	public void taillightArithmetic(){

		if (taillightBool) {
			gameObject.GetComponent<LensFlare>().brightness += 0.08f;
		} else {
			gameObject.GetComponent<LensFlare>().brightness -= 0.08f;
		}
		if (gameObject.GetComponent<LensFlare>().brightness > maxTaillight) {
			taillightBool = false;
		} else if (gameObject.GetComponent<LensFlare>().brightness < minTaillight) {
			taillightBool = true;
		}
	}



}
