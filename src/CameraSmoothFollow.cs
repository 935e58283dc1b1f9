/*
 * Keeps a camera behind its target in every late frame and eases the Main Camera's field of view
 * toward one of three presets. LateUpdate runs after the targets move. It first calls CameraDepth,
 * then places the camera distance units behind and height units above the target along the
 * target's own axes, and aims it two units above the target. Start publishes the instance through
 * the static CSFinitial.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class CameraSmoothFollow : MonoBehaviour
{
	public Transform target;
	// the distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 10.0f;
	public static CameraSmoothFollow CSFinitial ;

	private float field;
	private float curField = 30;
	public float maxCameraDis = 100f;
	public float normalCameraDis = 60f;
	public float minCameraDis = 30f;


	/// <summary>
	/// This selects the preset used in CameraDepth: 0 is normal, 1 is min and 2 is max. Any other
	/// value keeps the preset chosen last.
	/// </summary>
	public int CameraDepthPrice;//摄像头变化模式

	// Use this for initialization
	void Start () { 
		CSFinitial =this;
	}

	// Update is called once per frame
	void LateUpdate () {

		if (!target){ 
			Debug.Log("qing gei 'target' fu zhi !");
			return;
		}

		CameraDepth ();

		float wantedRotationAngle = target.eulerAngles.y; 
		float wantedHeight = target.position.y + height;

		float currentRotationAngle = transform.eulerAngles.y; 
		float currentHeight = transform.position.y;

		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		transform.position = target.position; 
		transform.position -= target.forward * distance;
		
		transform.position += target.up * height;
		transform.LookAt (target.position + target.up * 2);

	}

	public void CameraDepth()
	{
		switch(CameraDepthPrice)
		{
		case 0:field = normalCameraDis;
			break;
		case 1:field = minCameraDis;
			break;
		case 2:field = maxCameraDis;
			break;
		}
		// Each frame the view moves a tenth of the remaining gap, so going from 30 toward 60 gives
		// 33, then 35.7.
		curField +=(field - curField) *0.1f;
		GameObject.Find ("Main Camera").GetComponent<Camera> ().fieldOfView = curField;
	}
}
