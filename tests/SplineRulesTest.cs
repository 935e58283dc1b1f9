using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Each spline family must pass through every pivot at its arrival time: Duration*i/(n-1), or in
// proportion to the distance travelled when the "new method" is on.
public class SplineRulesTest
{
	const float D = 10f;
	static readonly Vector3[] P = { new Vector3(0, 0, 0), new Vector3(2, 0, 10), new Vector3(5, 1, 14), new Vector3(3, 0, 30), new Vector3(0, 0, 38) };

	static GameObject Points()
	{
		Engine.Reset();
		PlayerPrefs.UseFile(null);
		GameObject points = new GameObject("points");
		for (int i = 0; i < P.Length; i++)
		{
			GameObject pivot = new GameObject("pivot" + (i + 1).ToString("D2"));
			pivot.transform.parent = points.transform;
			pivot.transform.position = P[i];
		}
		return points;
	}

	static float[] Arrivals(bool byDistance)
	{
		float[] cum = new float[P.Length], t = new float[P.Length];
		for (int i = 1; i < P.Length; i++) cum[i] = cum[i - 1] + Vector3.Distance(P[i], P[i - 1]);
		for (int i = 0; i < P.Length; i++) t[i] = D * (byDistance ? cum[i] / cum[P.Length - 1] : i / (P.Length - 1f));
		return t;
	}

	static void Near(Vector3 want, Vector3 got, string what)
	{
		Assert.True(Vector3.Distance(want, got) < 2e-3f, what + ": want " + want.x + "," + want.y + "," + want.z + " got " + got.x + "," + got.y + "," + got.z);
	}

	// Samples in increasing time, as the game does frame by frame: at each pivot's arrival the
	// point is the pivot (the last one just before its arrival, since arriving ends the path),
	// and in between it is the curve that GetHermiteAtTime gives for that time.
	static void FollowsPivots(bool byDistance, Func<float, Vector3> atTime, Func<float, Vector3> hermite)
	{
		float[] arrive = Arrivals(byDistance);
		SortedDictionary<float, int> times = new SortedDictionary<float, int>();
		for (int k = 0; k < 40; k++) times[D * k / 40] = -1;
		for (int i = 0; i < P.Length - 1; i++) times[arrive[i]] = i;
		times[D - 1e-4f] = P.Length - 1;
		foreach (KeyValuePair<float, int> s in times)
			Near(s.Value < 0 ? hermite(s.Key) : P[s.Value], atTime(s.Key), "t=" + s.Key + (s.Value < 0 ? "" : " pivot " + (s.Value + 1)));
		Near(P[P.Length - 1], hermite(D), "hermite at the end");
	}

	[Theory, InlineData(false), InlineData(true)]
	public void RoadSplinePassesEveryPivot(bool byDistance)
	{
		GameObject points = Points();
		points.AddComponent<SplineInterpolator>();
		SplineController c = points.AddComponent<SplineController>();
		c.SplineRoot = points; c.Duration = D; c.useNewMeth = byDistance;
		c.GetAllChildAndInit();
		FollowsPivots(byDistance, t => c.getPointAtTime(t).p, t => c.getPoint(t / D));
	}

	[Theory, InlineData(false), InlineData(true)]
	public void MenuSplinePassesEveryPivot(bool byDistance)
	{
		GameObject points = Points();
		points.AddComponent<SplineInterpolator1>();
		SplineController1 c = points.AddComponent<SplineController1>();
		c.SplineRoot1 = points; c.Duration1 = D; c.useNewMeth1 = byDistance;
		c.GetAllChildAndInit1();
		FollowsPivots(byDistance, t => c.getPointAtTime1(t).p1, t => c.getPoint1(t / D));
	}

	[Theory, InlineData(false), InlineData(true)]
	public void EnemySplinePassesEveryPivot(bool byDistance)
	{
		GameObject points = Points();
		GameObject car = new GameObject("car");
		car.AddComponent<EnemySplineInterpolator>();
		EnemySplineController c = car.AddComponent<EnemySplineController>();
		c.EnemySplineRoot = points; c.EnemyDuration = D; c.EnemyuseNewMeth = byDistance;
		c.EnemyGetAllChildAndInit();
		FollowsPivots(byDistance, t => c.EnemygetPointAtTime(t, car).Enemyp, t => c.EnemygetPoint(t / D));
	}

	// A closed path with the new method reaches the last pivot at Duration, then goes back to the
	// first pivot in the time its length takes at the same pace.
	[Fact]
	public void ClosedSplinesReturnToTheFirstPivot()
	{
		float length = 0;
		for (int i = 1; i < P.Length; i++) length += Vector3.Distance(P[i], P[i - 1]);
		float close = D * (1 + Vector3.Distance(P[0], P[P.Length - 1]) / length);
		Action<Func<float, Vector3>, string> closes = (at, what) => { Near(P[P.Length - 1], at(D), what + " last pivot"); Near(P[0], at(close), what + " closed"); };

		GameObject points = Points();
		points.AddComponent<SplineInterpolator>();
		SplineController road = points.AddComponent<SplineController>();
		road.SplineRoot = points; road.Duration = D; road.useNewMeth = true; road.AutoClose = true;
		road.GetAllChildAndInit();
		closes(t => road.getPoint(t / D), "road");

		points = Points();
		points.AddComponent<SplineInterpolator1>();
		SplineController1 menu = points.AddComponent<SplineController1>();
		menu.SplineRoot1 = points; menu.Duration1 = D; menu.useNewMeth1 = true; menu.AutoClose1 = true;
		menu.GetAllChildAndInit1();
		closes(t => menu.getPoint1(t / D), "menu");

		points = Points();
		GameObject car = new GameObject("car");
		car.AddComponent<EnemySplineInterpolator>();
		EnemySplineController enemy = car.AddComponent<EnemySplineController>();
		enemy.EnemySplineRoot = points; enemy.EnemyDuration = D; enemy.EnemyuseNewMeth = true; enemy.EnemyAutoClose = true;
		enemy.EnemyGetAllChildAndInit();
		closes(t => enemy.EnemygetPoint(t / D), "enemy");

		points = Points();
		GameObject coin = new GameObject("coin");
		coin.AddComponent<goldSplineInterpolator>();
		goldSplineController gold = coin.AddComponent<goldSplineController>();
		gold.goldSplineRoot = points; gold.goldDuration = D; gold.golduseNewMeth = true; gold.goldAutoClose = true;
		gold.goldGetAllChildAndInit();
		closes(t => gold.goldgetPoint(t / D), "gold");
	}

	// Coins are placed by time: the index is first set from the distance cunzhi*t, and past the
	// end the coin stays on the last pivot.
	[Fact]
	public void GoldSplinePlacesByTimeAndHoldsTheEnd()
	{
		GameObject points = Points();
		float length = 0;
		for (int i = 1; i < P.Length; i++) length += Vector3.Distance(P[i], P[i - 1]);
		new GameObject("roads").AddComponent<RoadManager>().cunzhi = length / D;
		GameObject coin = new GameObject("coin");
		goldSplineInterpolator interp = coin.AddComponent<goldSplineInterpolator>();
		goldSplineController c = coin.AddComponent<goldSplineController>();
		c.goldSplineRoot = points; c.goldDuration = D; c.golduseNewMeth = true;
		c.goldGetAllChildAndInit();
		Func<float, Vector3> at = t =>
		{
			c.goldresetInterIndexByTime(t);
			goldPositionAndRotationValue v = interp.goldgetPointAndRotationAtTime(t);
			Assert.NotNull(v);
			return v.goldp;
		};
		FollowsPivots(true, at, t => c.goldgetPoint(t / D));
		Near(P[P.Length - 1], at(D), "at the end");
		Near(P[P.Length - 1], at(D + 3), "past the end");
	}
}
