// Stand-in for the NGUI widgets and tweens the game uses: labels hold text, fills hold their value,
// tweens move and scale over their time. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIFilledSprite : MonoBehaviour
{
	public float fillAmount = 1f;
	public void setFillValue(float value) { fillAmount = Mathf.Clamp01(value); }
}

public class UIButtonSound : MonoBehaviour
{
	public float volume = 1f;
}

public abstract class UITweener : MonoBehaviour
{
	public float duration;
	public Vector3 from, to;
	float factor;

	protected static T Begin<T>(GameObject go, float duration, Vector3 from, Vector3 to) where T : UITweener
	{
		T tw = go.GetComponent<T>() ?? go.AddComponent<T>();
		tw.duration = duration;
		tw.from = from;
		tw.to = to;
		tw.factor = 0f;
		tw.enabled = true;
		// A zero or negative duration snaps to the end value here but leaves the tween enabled
		// until its next Update, whereas NGUI also disables it at once.
		if (duration <= 0f) tw.Apply(to);
		return tw;
	}

	void Update()
	{
		factor = duration > 0f ? Mathf.Clamp01(factor + Time.deltaTime / duration) : 1f;
		Apply(Vector3.Lerp(from, to, factor));
		if (factor >= 1f) enabled = false;
	}

	protected abstract void Apply(Vector3 value);
}

public class TweenPosition : UITweener
{
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		return Begin<TweenPosition>(go, duration, go.transform.localPosition, pos);
	}
	protected override void Apply(Vector3 value) { transform.localPosition = value; }
}

public class TweenScale : UITweener
{
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		return Begin<TweenScale>(go, duration, go.transform.localScale, scale);
	}
	protected override void Apply(Vector3 value) { transform.localScale = value; }
}
