// Stand-in for iTween: MoveTo moves an object's position to the target over its time (linearly).
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float time, elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween tw = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tw.from = target.transform.position;
		tw.to = position;
		tw.time = time;
		tw.elapsed = 0f;
		tw.enabled = true;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float f = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		transform.position = Vector3.Lerp(from, to, f);
		if (f >= 1f) enabled = false;
	}
}
