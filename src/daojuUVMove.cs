/*
 * Scrolls the main texture by 1/70 every 0.1 seconds, vertically on "Sphere003" and horizontally
 * on "Sphere004"; objects with other names stay still.
 */
using UnityEngine;

public class daojuUVMove : MonoBehaviour {
	public static daojuUVMove daojuUvMove;
	private float nowFram;
	private float time1;
	private float totalFrams = 70;
	// Use this for initialization
	void Start () {
		daojuUvMove = this;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(this.gameObject.name.Equals("Sphere003"))
		{
		time1+=Time.deltaTime;
		if(time1>=0.1f)
		{
		this.gameObject.renderer.material.SetTextureOffset("_MainTex",new Vector2(0,(1/(totalFrams))*nowFram));
		nowFram++;
		// Resetting to zero rather than subtracting 0.1 means a long frame still gives only one
		// step; when nowFram reaches 35 the offset is 0.5.
		time1=0.0f;
		}
		}
		else if(this.gameObject.name.Equals("Sphere004"))
		{
		time1+=Time.deltaTime;
		if(time1>=0.1f)
		{
		this.gameObject.renderer.material.SetTextureOffset("_MainTex",new Vector2((1/(totalFrams))*nowFram,0));
		nowFram++;
		time1=0.0f;
		}
		
		}
			
			
			
		}
}
