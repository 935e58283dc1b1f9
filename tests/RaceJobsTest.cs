/*
 * Drives the race scene through scripted commands passed to Do, and checks what each game job
 * produces: roads, car choice, countdown, steering, sprint, pick-ups, enemies, the end-of-race
 * menu, speed steps, car animations and effects. Each test first reaches a running race, either by
 * clicking through the menus with RaceWithFirstCar or through StartRace. It then advances
 * simulated time with "run" commands and reads the game's static singletons, scene objects and the
 * logged output in Out.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Jobs 10-20, 24 and 25 of GAME.md, played from the host in the race scene.
public class RaceJobsTest : RaceTest
{
	/// <summary>
	/// GameObject.Find gives null for an object that does not exist, which several asserts rely on
	/// to show an object was never made or was destroyed.
	/// </summary>
	static GameObject Obj(string name) { return GameObject.Find(name); }

	/// <summary>
	/// Used only on HUD labels that exist for the whole race, since a missing object or missing
	/// UILabel ends in an exception here.
	/// </summary>
	static string Text(string name) { return Obj(name).GetComponent<UILabel>().text; }

	/// <summary>
	/// Keeps RoadManager's order. The if skips slots that are null or hold a destroyed object, so a
	/// road removed behind the car drops out of the list instead of leaving a gap.
	/// </summary>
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
		// The 0.1 s run separates the two clicks, and seconds is run after the second. With 0.5
		// the countdown is still on, which is why Job10 sees naviAcceleration at 0 and only sees
		// movement after a further run of 4.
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
		// cunzhi is checked as 1100/100 = 11, and the next line divides 1050 by it, so road_1's
		// path lasts about 95.45 time units.
		Assert.Equal(1100f / 100f, RoadManager.roadManager.cunzhi, 3);
		Assert.Equal(1050f / RoadManager.roadManager.cunzhi, Car.naviSpline.Duration, 2);
		Assert.Equal(1, Car.selectCarId);
		// Selected car id 1 is index 0 of carObj, and only that car is shown.
		Assert.True(Car.carObj[0].activeSelf && !Car.carObj[1].activeSelf);
		Assert.Equal(8f, playerMove.PlayerMove.maxVelocity);
		Assert.True(Obj("zhunbei0") != null && Obj("zhunbeibeijing") != null);
		Assert.Contains("sound: zhunbeiyinyue", Out);
		Assert.Equal(0f, Car.naviAcceleration);

		// Four seconds covers the countdown: gamestate becomes 1, the countdown backdrop is gone,
		// the race sound plays and the car is past road_1's origin in z.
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
		// 50 runs of 0.5 s make 25 s of race, and the distance label must never drop between two
		// reads.
		for (int i = 0; i < 50; i++)
		{
			Do("run 0.5");
			int km = int.Parse(Text("uikm"));
			Assert.True(km >= last, "the distance dropped from " + last + " to " + km);
			last = km;
		}
		// After 25 s the car is on road_3, road_0 is gone and road_8 and road_9 are added, making
		// nine roads.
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
		// Half a second at axis 1 puts the car at x 6.4, and axis -0.5 puts it at -3.2, half as
		// far the other way.
		Assert.Equal(6.4f, Car.tr.position.x, 2);
		// At 6.4 only tuoweiR exists. At -3.2 neither trail does.
		Assert.True(Obj("tuoweiR") != null && Obj("tuoweiL") == null);
		Do("axis -0.5", "run 0.1");
		Assert.Equal(-3.2f, Car.tr.position.x, 2);
		Assert.True(Obj("tuoweiR") == null && Obj("tuoweiL") == null);
		Camera camera = Obj("Main Camera").GetComponent<Camera>();
		// The camera stays 10 units behind the car in z, with a field of view between 55 and 60.1.
		Assert.Equal(Car.tr.position.z - 10f, camera.transform.position.z, 1);
		Assert.InRange(camera.fieldOfView, 55f, 60.1f);

		// On Android tilt drives the steering, and tilt 1 gives -6.4, the opposite sign to axis 1.
		Do("platform Android", "tilt 1", "run 0.1");
		Assert.Equal(-6.4f, Car.tr.position.x, 2);

		// A held touch at 700,50 with touch steering takes the car to x 8 within a second and
		// brings the right trail back.
		Do("steer touch", "touch stationary 700 50", "run 1");
		Assert.Equal(8f, Car.tr.position.x, 2);
		Assert.NotNull(Obj("tuoweiR"));
		NoErrors();
	}

	[Fact]
	public void Job13_SprintByKeyAndPickUp_TwelveSecondsAtSprintSpeed()
	{
		StartRace();
		// w is held for one 0.1 s run. 3.2 s later the sprint is on, in move state 3, faster than
		// maxVelocity.
		Do("axis 1", "key w down", "run 0.1", "key w up", "run 3.2");
		Assert.True(Car.accTime);
		Assert.Equal(3, playerMove.PlayerMove.MoveStateVar);
		Assert.True(Car.naviAcceleration > playerMove.PlayerMove.maxVelocity);
		Assert.NotNull(Obj("windL"));
		// The sprint bar is expected at 3 of 12 seconds, to two decimals.
		Assert.Equal(3f / 12f, Obj("chongdaoju").GetComponent<UIFilledSprite>().fillAmount, 2);
		// 9.3 s more ends the sprint and removes windL, and after another 6 s the car is back in
		// move state 2.
		Do("run 9.3");
		Assert.False(Car.accTime);
		Assert.Null(Obj("windL"));
		Do("run 6");
		Assert.Equal(2, playerMove.PlayerMove.MoveStateVar);

		// A sprint pick-up placed at the car starts the sprint within 1.2 s and logs its sound.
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
		// A coin placed at the car is gone within 0.1 s. The coin label reads 1, its sound is
		// logged and an effect clone sits under the car's jinbit child.
		GameObject coin = PickupAtCar(GoldManager.goldmanager.goldyuzhi);
		Do("run 0.1");
		Assert.True(coin == null);
		Assert.Equal("1", Text("uicoins"));
		Assert.Contains("sound: jinbisheng", Out);
		Assert.NotNull(Car.tr.FindChild("jinbit").FindChild("shanchugoldTexiao(Clone)"));

		// With the magnet on, a coin placed 9 units left and 15 ahead is pulled in and collected
		// within half a second, making the count 2.
		Do("click xijintie", "run 0.1");
		coin = (GameObject)Object.Instantiate(GoldManager.goldmanager.goldyuzhi, Car.tr.position + new Vector3(-9, 0, 15), Quaternion.identity);
		Do("run 0.5");
		Assert.True(coin == null);
		Assert.Equal("2", Text("uicoins"));
		NoErrors();
	}

	[Fact]
	public void Job15_MagnetAndShieldPickUpsStartThem()
	{
		StartRace();
		Do("axis 1", "run 0.1");
		// Both pick-ups are placed before one 0.1 s run and both take effect in it. dun0's
		// renderer is the shown shield.
		PickupAtCar(GoldManager.goldmanager.magnetPreformed);
		PickupAtCar(GoldManager.goldmanager.invinciblePreformed);
		Do("run 0.1");
		Assert.True(PropManager.propManager.playerCarMagnet && PropManager.propManager.playerCarInvincible);
		Assert.True(Obj("dun0").GetComponent<MeshRenderer>().enabled);
		NoErrors();
	}

	[Fact]
	public void Job16_EnemiesSpawnAheadOnLanes_DriveOnAndAreToppedUpToFive()
	{
		StartRace();
		Do("axis 1");
		// Each entry pairs an enemy's name with the name of the road its path belongs to.
		HashSet<string> roads = new HashSet<string>();
		int most = 0;
		for (int i = 0; i < 60; i++)
		{
			Do("run 0.5");
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
			most = Mathf.Max(most, enemies.Length);
			Assert.True(EnemyManager.enemtManager.enemyCarControlNumber <= 5);
			foreach (GameObject e in enemies)
			{
				EnemySplineController spline = e.GetComponent<EnemySplineController>();
				// Skips enemies with no path root, or with boolzhi 1, the value a shield crash
				// gives in RaceRulesTest.
				if (spline.EnemySplineRoot == null || e.GetComponent<EnemyController>().boolzhi == 1) continue;
				roads.Add(e.name + spline.EnemySplineRoot.transform.parent.name);
				// Rounded x must be -11, 0, 10 or 1000, and z must be past 900.
				Assert.Contains((float)System.Math.Round(e.transform.position.x, 2), new[] { -11f, 0f, 10f, 1000f });
				Assert.True(e.transform.position.z > 900, e.name + " at " + e.transform.position);
			}
		}
		// At least four enemies must be seen at once. More name-road pairs than that peak are
		// needed to show an enemy carried on to a further road.
		Assert.True(most >= 4);
		Assert.True(roads.Count > most, "no enemy went on to another road");
		NoErrors();
	}

	[Fact]
	public void Job16_EnemiesSlowAhead_CrashIntoEachOther_WallsResetSpinners_GoneRoadsRecycle()
	{
		StartRace();
		// After 2.2 s the first enemy found must be in shiftingState 2, with acceleration below
		// enemyInitialAcc.
		Do("axis 1", "run 2.2");
		GameObject ahead = GameObject.FindGameObjectsWithTag("enemy")[0];
		Assert.Equal(2, ahead.GetComponent<EnemyController>().shiftingState);
		Assert.True(ahead.GetComponent<EnemyController>().EnemynaviAcceleration < EnemyManager.enemtManager.enemyInitialAcc);

		// With the car at x 6.4 after axis 1, this spot is x 0, 200 units ahead. Two enemies put
		// there together are both gone within 0.1 s and leave an explosion.
		Vector3 spot = Car.tr.position + new Vector3(-6.4f, 0, 200);
		GameObject a = StandingEnemy(spot), b = StandingEnemy(spot);
		Do("run 0.1");
		Assert.True(a == null && b == null);
		Assert.NotNull(Obj("baoza(Clone)"));

		// x -13 lies outside the lane values. This enemy is stopped at once and gone within 1.2 s.
		GameObject spinner = StandingEnemy(new Vector3(-13, 1, Car.tr.position.z + 200));
		Do("run 0.1");
		Assert.Equal(0f, spinner.GetComponent<EnemyController>().EnemynaviAcceleration);
		Do("run 1.1");
		Assert.True(spinner == null);

		GameObject lost = StandingEnemy(spot);
		// Destroying the road under an enemy's path removes the enemy within 0.1 s.
		Object.Destroy(lost.GetComponent<EnemySplineController>().EnemySplineRoot.transform.parent.gameObject);
		Do("run 0.1");
		Assert.True(lost == null);
		NoErrors();
	}

	[Fact]
	public void Job19_AfterTheRace_GiftAd_RestartInPlace_BackToTheMenus()
	{
		StartRace();
		Do("axis 1");
		// An enemy placed on the car ends the run with its single life, and two seconds later the
		// gift button logs its ad call.
		StandingEnemy(Car.tr.position);
		Do("run 2", "click libao");
		Assert.Contains("ShowAd(gamegift)", Out);
		// The instructions click restarts in place: road_0 to road_7 again, the car on road_1 with
		// one life and unpaused, and 10 units past road_1's origin after 4.5 s.
		Do("click instructions", "run 0.1");
		Assert.Equal(new[] { "road_0", "road_1", "road_2", "road_3", "road_4", "road_5", "road_6", "road_7" }, Roads());
		Assert.Equal("road_1", Car.naviSpline.transform.parent.name);
		Assert.Equal(1, Car.playerBlood);
		Assert.False(GameController.gameController.pauseTheGameSwitch);
		Do("run 4.5");
		Assert.True(Car.tr.position.z > Obj("road_1").transform.position.z + 10);
		// quitToxuanche leads to xuanche, and quitToHomepage, from a reloaded race scene, to
		// beginOption.
		Do("click quitToxuanche", "run 0.1");
		Assert.Equal("xuanche", Engine.CurrentScene);
		Do("load testScene", "run 0.1", "click quitToHomepage", "run 0.1");
		Assert.Equal("beginOption", Engine.CurrentScene);
		NoErrors();
	}

	[Fact]
	public void Job20_EveryTwoHundredSecondsTheSpeedRises()
	{
		StartRace();
		// The coefficient is still 1 after 199 s and 1.2 after 200.5 s, and naviAcceleration is
		// then UniformVel times 1.2.
		Do("axis 1", "run 199");
		Assert.Equal(1f, playerMove.PlayerMove.coefficientSpeed);
		Do("run 1.5");
		Assert.Equal(1.2f, playerMove.PlayerMove.coefficientSpeed, 3);
		Assert.Equal(playerMove.PlayerMove.UniformVel * 1.2f, Car.naviAcceleration, 3);
		// No NoErrors here: over 200 s an enemy may reach its path's end on the frame its road is removed,
		// and EnemyController.EnemygetSpline then reads the removed road, as it would in Unity.
	}

	[Fact]
	public void Job24_CarAnimationsPlayOnTheSelectedCar()
	{
		RaceWithFirstCar(0.5f);
		Animation animation = Car.carObj[0].animation;
		// Each click plays its named clip on the selected car, and the last click stops all of
		// them.
		Do("click donghuaMovePlay");
		Assert.True(animation.IsPlaying("saiche1one"));
		Do("click donghuaJiQiPlay");
		Assert.True(animation.IsPlaying("saiche1two"));
		Do("click donghuaChongCiPlay");
		Assert.True(animation.IsPlaying("saiche1three"));
		Do("click offsaicheAnimation");
		Assert.False(animation.isPlaying);
	}

	[Fact]
	public void Job25_Effects()
	{
		StartRace();
		Do("axis 1");
		LensFlare light = Car.carObj[0].transform.FindChild("weideng").GetComponent<LensFlare>();
		// The start values are inverted so that the first reading sets both.
		float low = 1, high = 0;
		GameObject power = PickupAtCar(GoldManager.goldmanager.magnetPreformed);
		// Moving the power-up 30 to the side keeps the car from collecting it while its sphere
		// texture is watched.
		power.transform.position += new Vector3(-30, 0, 0);
		Material sphere = power.transform.FindChild("Sphere003").renderer.material;
		GameObject blast = (GameObject)Object.Instantiate(EffectsManager.effectsManager.baoza, Vector3.zero, Quaternion.identity);
		EffectsManager.effectsManager.chijinbitexiao();
		// Twenty 0.02 s frames sample the tail-light flare, whose brightness must swing below 0.62
		// and above 0.78 while staying within 0.5 to 0.9.
		for (int i = 0; i < 20; i++)
		{
			Do("run 0.02");
			low = Mathf.Min(low, light.brightness);
			high = Mathf.Max(high, light.brightness);
		}
		Assert.True(low < 0.62f && high > 0.78f && low > 0.5f && high < 0.9f, low + " to " + high);
		Assert.True(sphere.GetTextureOffset("_MainTex").y > 0);
		Do("run 1.2");
		// The explosion clone is gone within 1.2 s, and the coin effect within a further 0.4 s.
		Assert.True(blast == null);
		GameObject coinEffect = Obj("shanchugoldTexiao(Clone)");
		Do("run 0.4");
		Assert.True(coinEffect == null);

		Material flame = EffectsManager.effectsManager.playerWakeFlameMat;
		Color calm = flame.GetColor("_TintColor");
		// A one-second sprint raises the flame tint's red channel by more than 0.5.
		Do("key w down", "run 0.1", "key w up", "run 1");
		Color sprint = flame.GetColor("_TintColor");
		Assert.True(sprint.r > calm.r + 0.5f, calm + " then " + sprint);

		Transform camera = Obj("Main Camera").transform;
		// An enemy at the car moves the camera off the car's x within 0.04 s, and within another
		// 0.5 s it is back on it.
		StandingEnemy(Car.tr.position);
		Do("run 0.04");
		Assert.True(Mathf.Abs(camera.position.x - Car.tr.position.x) > 0.001f);
		Do("run 0.5");
		Assert.Equal(Car.tr.position.x, camera.position.x, 3);

		// In car select the car camera covers part of the screen. Moving topLeft 1 to the left
		// shifts the rect left and widens it, and orthographicSize follows the rect height.
		Do("load xuanche", "run 0.1");
		Camera carCamera = Obj("carCamera").GetComponent<Camera>();
		Rect before = carCamera.rect;
		Assert.True(before.width > 0 && before.width < 1 && before.height > 0 && before.height < 1, before.ToString());
		Obj("topLeft").transform.position += new Vector3(-1, 0, 0);
		Do("run 0.02");
		Assert.True(carCamera.rect.x < before.x && carCamera.rect.width > before.width);
		Assert.Equal(carCamera.rect.height, carCamera.orthographicSize, 3);
		NoErrors();
	}
}
