using UnityEngine;

//主相机震动, 挂在主相机上(和 CameraSmoothFollow 一起)
public class SC_shakeCamera : MonoBehaviour {
	public static SC_shakeCamera scShakeCamera;

	public float shakeTime = 0.4f;		//震动时长
	public float shakeAmount = 0.5f;	//震动幅度

	private float shakeTimer;

	void Start () {
		scShakeCamera = this;
	}

	// CameraSmoothFollow sets the position every LateUpdate, so the offset is added on top of it.
	void LateUpdate () {
		if(shakeTimer > 0)
		{
			shakeTimer -= Time.deltaTime;
			transform.position += new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount));
		}
	}

	//碰撞时调用
	public void shakeCamera()
	{
		shakeTimer = shakeTime;
	}
}
