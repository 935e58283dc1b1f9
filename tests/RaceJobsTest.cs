using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Jobs 10-20, 24 and 25 of GAME.md, played from the host in the race scene.
public class RaceJobsTest : RaceTest
{
	static GameObject Obj(string name) { return GameObject.Find(name); }

	static string Text(string name) { return Obj(name).GetComponent<UILabel>().text; }

	static List<string> Roads()
	{
		List<string> names = new List<string>();
		foreach (GameObject r in RoadManager.roadManager.Shelfiocation) if (r) names.Add(r.name);
		return names;
	}

	// From the menu with the first car, through car select, into the race (normal mode).
	void RaceWithFirstCar(float seconds)
	{
		Start();
		Do("click playGame", "run 0.1", "click shopGame", "run " + seconds);
	}

	[Fact]
	public void Job10_RaceStartsWithRoadsTheChosenCarAndTheCountdown()
	{
		RaceWithFirstCar(0.5f);
		Assert.Equal("testScene", Engine.CurrentScene);
		Assert.Equal(new[] { "road_0", "road_1", "road_2", "road_3", "road_4", "road_5", "road_6", "road_7" }, Roads());
		Assert.Equal(11, GameObject.FindGameObjectsWithTag("wuxiao").Length);
		Transform road = Obj("road_1").transform;
		Assert.Equal(-11f, road.FindChild("enemypoints1").GetChild(2).position.x, 3);
		Assert.Equal(10f, road.FindChild("enemypoints2").GetChild(2).position.x, 3);
		Assert.Equal("road_1", Car.naviSpline.transform.parent.name);
		Assert.Equal(1100f / 100f, RoadManager.roadManager.cunzhi, 3);
		Assert.Equal(1050f / RoadManager.roadManager.cunzhi, Car.naviSpline.Duration, 2);
		Assert.Equal(1, Car.selectCarId);
		Assert.True(Car.carObj[0].activeSelf && !Car.carObj[1].activeSelf);
		Assert.Equal(8f, playerMove.PlayerMove.maxVelocity);
		Assert.True(Obj("zhunbei0") != null && Obj("zhunbeibeijing") != null);
		Assert.Contains("sound: zhunbeiyinyue", Out);
		Assert.Equal(0f, Car.naviAcceleration);

		Do("run 4");
		Assert.Equal(1, GameController.gameController.gamestate);
		Assert.Null(Obj("zhunbeibeijing"));
		Assert.Contains("sound: saichebeijing", Out);
		Assert.True(Car.naviAcceleration > 0 && Car.tr.position.z > Obj("road_1").transform.position.z);
		NoErrors();
	}

	[Fact]
	public void Job11_RoadsStreamAheadAndTheHudKeepsRising()
	{
		StartRace();
		Do("axis 1");
		int last = -1;
		for (int i = 0; i < 50; i++)
		{
			Do("run 0.5");
			int km = int.Parse(Text("uikm"));
			Assert.True(km >= last, "the distance dropped from " + last + " to " + km);
			last = km;
		}
		Assert.Equal("road_3", Car.naviSpline.transform.parent.name);
		Assert.Equal(new[] { "road_1", "road_2", "road_3", "road_4", "road_5", "road_6", "road_7", "road_8", "road_9" }, Roads());
		Assert.Null(Obj("road_0"));
		Assert.NotNull(Obj("road_9").transform.FindChild("goldfuji09"));
		Assert.True(int.Parse(Text("uiTime")) >= 24 && int.Parse(Text("uiscore")) >= last);
		NoErrors();
	}

	[Fact]
	public void Job12_SteeringByKeysTiltAndTouch_WithTrailsAndTheCamera()
	{
		StartRace();
		Do("axis 1", "run 0.5");
		Assert.Equal(6.4f, Car.tr.position.x, 2);
		Assert.True(Obj("tuoweiR") != null && Obj("tuoweiL") == null);
		Do("axis -0.5", "run 0.1");
		Assert.Equal(-3.2f, Car.tr.position.x, 2);
		Assert.True(Obj("tuoweiR") == null && Obj("tuoweiL") == null);
		Camera camera = Obj("Main Camera").GetComponent<Camera>();
		Assert.Equal(Car.tr.position.z - 10f, camera.transform.position.z, 1);
		Assert.InRange(camera.fieldOfView, 55f, 60.1f);

		Do("platform Android", "tilt 1", "run 0.1");
		Assert.Equal(-6.4f, Car.tr.position.x, 2);

		Car.playerControllerMode = true; // the touch mode
		Do("touch stationary 700 50", "run 1");
		Assert.Equal(8f, Car.tr.position.x, 2);
		Assert.NotNull(Obj("tuoweiR"));
		NoErrors();
	}

	[Fact]
	public void Job13_SprintByKeyAndPickUp_TwelveSecondsAtSprintSpeed()
	{
		StartRace();
		Do("axis 1", "key w down", "run 0.1", "key w up", "run 3.2");
		Assert.True(Car.accTime);
		Assert.Equal(3, playerMove.PlayerMove.MoveStateVar);
		Assert.True(Car.naviAcceleration > playerMove.PlayerMove.maxVelocity);
		Assert.NotNull(Obj("windL"));
		Assert.Equal(3f / 12f, Obj("chongdaoju").GetComponent<UIFilledSprite>().fillAmount, 2);
		Do("run 9.3");
		Assert.False(Car.accTime);
		Assert.Null(Obj("windL"));
		Do("run 6");
		Assert.Equal(2, playerMove.PlayerMove.MoveStateVar);

		PickupAtCar(GoldManager.goldmanager.sprintPreformed);
		Do("run 1.2");
		Assert.True(Car.accTime);
		Assert.Contains("sound: chongcisheng", Out);
		NoErrors();
	}

	[Fact]
	public void Job14_CoinsArePickedUpAndTheMagnetPullsThemIn()
	{
		StartRace();
		Do("axis 1", "run 0.1");
		GameObject coin = PickupAtCar(GoldManager.goldmanager.goldyuzhi);
		Do("run 0.1");
		Assert.True(coin == null);
		Assert.Equal("1", Text("uicoins"));
		Assert.Contains("sound: jinbisheng", Out);
		Assert.NotNull(Car.tr.FindChild("jinbit").FindChild("shanchugoldTexiao(Clone)"));

		Do("click xijintie", "run 0.1");
		coin = (GameObject)Object.Instantiate(GoldManager.goldmanager.goldyuzhi, Car.tr.position + new Vector3(-9, 0, 15), Quaternion.identity);
		Do("run 0.5");
		Assert.True(coin == null);
		Assert.Equal("2", Text("uicoins"));
		NoErrors();
	}
}
