using UnityEngine;

//样条插值用的数学工具: 缓动和四元数 squad
public static class MathUtils
{
	// Sine ease-in over 0..k1, constant speed over k1..k2, sine ease-out over k2..1.
	// t is clamped to 0..1; (0, 1) gives linear.
	public static float Ease(float t, float k1, float k2)
	{
		t = Mathf.Clamp01(t);
		k1 = Mathf.Clamp01(k1);
		k2 = Mathf.Clamp(k2, k1, 1.0f);

		float _f = k1 * 2.0f / Mathf.PI + (k2 - k1) + (1.0f - k2) * 2.0f / Mathf.PI;
		float _s;

		if(t < k1)
		{
			_s = k1 * 2.0f / Mathf.PI * (Mathf.Sin(t / k1 * Mathf.PI * 0.5f - Mathf.PI * 0.5f) + 1.0f);
		}
		else if(t <= k2)
		{
			_s = k1 * 2.0f / Mathf.PI + (t - k1);
		}
		else
		{
			_s = k1 * 2.0f / Mathf.PI + (k2 - k1) + (1.0f - k2) * 2.0f / Mathf.PI * Mathf.Sin((t - k2) / (1.0f - k2) * Mathf.PI * 0.5f);
		}

		return _s / _f;
	}

	// Squad control quaternion at q1: q1 * exp(-(log(q1^-1 q2) + log(q1^-1 q0)) / 4)
	public static Quaternion GetSquadIntermediate(Quaternion q0, Quaternion q1, Quaternion q2)
	{
		Quaternion _q1Inv = Quaternion.Inverse(q1);
		Quaternion _l2 = Log(_q1Inv * q2);
		Quaternion _l0 = Log(_q1Inv * q0);

		Quaternion _sum = new Quaternion(-0.25f * (_l2.x + _l0.x), -0.25f * (_l2.y + _l0.y), -0.25f * (_l2.z + _l0.z), 0.0f);

		return q1 * Exp(_sum);
	}

	// squad(t) = slerp(slerp(q0, q1, t), slerp(a0, a1, t), 2t(1 - t)); t = 0 gives q0, t = 1 gives q1
	public static Quaternion GetQuatSquad(float t, Quaternion q0, Quaternion q1, Quaternion a0, Quaternion a1)
	{
		float _slerpT = 2.0f * t * (1.0f - t);

		Quaternion _p = SlerpNoInvert(q0, q1, t);
		Quaternion _q = SlerpNoInvert(a0, a1, t);

		return SlerpNoInvert(_p, _q, _slerpT);
	}

	// Log of a unit quaternion: (v * angle, 0)
	private static Quaternion Log(Quaternion q)
	{
		float _angle = Mathf.Acos(Mathf.Clamp(q.w, -1.0f, 1.0f));
		float _sin = Mathf.Sin(_angle);

		// 角度接近0时 angle/sin -> 1, 防止除零
		float _k = Mathf.Abs(_sin) > 0.0001f ? _angle / _sin : 1.0f;

		return new Quaternion(q.x * _k, q.y * _k, q.z * _k, 0.0f);
	}

	// Exp of a pure quaternion (v, 0): (v / |v| * sin|v|, cos|v|)
	private static Quaternion Exp(Quaternion q)
	{
		float _angle = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z);
		float _sin = Mathf.Sin(_angle);

		float _k = _angle > 0.0001f ? _sin / _angle : 1.0f;

		return new Quaternion(q.x * _k, q.y * _k, q.z * _k, Mathf.Cos(_angle));
	}

	// Slerp that keeps the sign of q (no shortest-path flip), as squad needs.
	private static Quaternion SlerpNoInvert(Quaternion p, Quaternion q, float t)
	{
		float _dot = Mathf.Clamp(Quaternion.Dot(p, q), -1.0f, 1.0f);
		float _angle = Mathf.Acos(_dot);
		float _sin = Mathf.Sin(_angle);

		if(Mathf.Abs(_sin) < 0.001f)
		{
			// 两个四元数几乎相同, 线性插值 (相同时结果就是 p)
			if(t >= 1.0f)
				return q;
			return new Quaternion(p.x + t * (q.x - p.x), p.y + t * (q.y - p.y), p.z + t * (q.z - p.z), p.w + t * (q.w - p.w));
		}

		float _w0 = Mathf.Sin((1.0f - t) * _angle) / _sin;
		float _w1 = Mathf.Sin(t * _angle) / _sin;

		return new Quaternion(_w0 * p.x + _w1 * q.x, _w0 * p.y + _w1 * q.y, _w0 * p.z + _w1 * q.z, _w0 * p.w + _w1 * q.w);
	}
}
