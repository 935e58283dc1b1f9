/*
 * Checks the race rules one at a time in the running testScene: how pausing moves gamestate, the
 * three outcomes of a crash, the power-up buttons with and without stock, the player's move
 * states, where a new enemy lands along the roads, and the shield and magnet timers. Short
 * properties reach the game's static singletons, Frames steps time with a check after each step,
 * and Ads counts logged ad calls in Out. The button helpers map one button name to its stored
 * count, HUD label and running flag, so each power-up test runs as a Theory over all three.
 */
using System;
using UnityEngine;
using Xunit;

// The rules the race jobs rest on, checked in the running testScene: pause states, crash branches,
// power-up buttons, move states, where a new enemy is put, and the shield and magnet timers.
public class RaceRulesTest : RaceTest
{
	static GameController Game { get { return GameController.gameController; } }
	static UI_testScenemanager Ui { get { return UI_testScenemanager.ui_testScenemanager; } }
	static UI_showzhuangtai Hud { get { return UI_showzhuangtai.ui_showzhuangtai; } }
	static PropManager Props { get { return PropManager.propManager; } }
	static playerMove Move { get { return playerMove.PlayerMove; } }

	// Frame by frame for the given time, calling check after each frame.
	void Frames(float seconds, Action check)
	{
		// The frame count is seconds divided by GamePlayer.FrameStep, rounded, and each frame runs
		// 0.02 s. With a FrameStep of 0.02, 3.8 s gives 190 frames.
		for (int i = 0; i < (int)Math.Round(seconds / GamePlayer.FrameStep); i++) { Do("run 0.02"); check(); }
	}

	/// <summary>
	/// Splitting gives one more piece than there are matches, so a log holding the gamepause call
	/// twice splits into three pieces and returns 2.
	/// </summary>
	int Ads(string point) { return Out.Split(new[] { "ShowAd(" + point + ")" }, StringSplitOptions.None).Length - 1; }

	// ---- GameController.zanting ----

	[Fact]
	public void Pause_GoesOneTwoThreeAndContinueBackToOne_NotAfterGameOver()
	{
		StartRace();
		Assert.Equal(1, Game.gamestate);
		// Pausing sets gamestate 2 at once, shows the pause panel and logs one ad. One 0.02 s
		// frame later the state is 3 with both switches on.
		Do("click pausegame");
		Assert.Equal(2, Game.gamestate);
		Assert.True(Ui.gamezantingP.activeInHierarchy && !Ui.gamecentreP.activeInHierarchy);
		Assert.Equal(1, Ads("gamepause"));
		Do("run 0.02");
		Assert.Equal(3, Game.gamestate);
		Assert.True(Game.pauseTheGameSwitch && Game.aloneControlEnemyContr);
		float at = Car.naviTime, clock = Hud.fgametime;
		Transform enemy = GameObject.FindGameObjectsWithTag("enemy")[0].transform;
		Vector3 enemyAt = enemy.position;
		// During half a second in state 3, the car's path time, the HUD clock and an enemy's
		// position all stay unchanged.
		Do("run 0.5");
		Assert.Equal(at, Car.naviTime);
		Assert.Equal(clock, Hud.fgametime);
		Assert.Equal(enemyAt, enemy.position);

		Do("click continuegame");
		Assert.Equal(1, Game.gamestate);
		Assert.False(Game.pauseTheGameSwitch || Game.aloneControlEnemyContr);
		Assert.True(Ui.gamecentreP.activeInHierarchy && !Ui.gamezantingP.activeInHierarchy);
		Do("run 0.1");
		Assert.True(Car.naviTime > at && enemy.position.z > enemyAt.z);

		Do("click pausegame", "run 0.02");
		Game.pauseAndReset = true; // as a game over leaves it
		// With pauseAndReset set, continue does not resume: after 0.1 s the state is 3 again with
		// both switches on.
		Do("click continuegame", "run 0.1");
		Assert.Equal(3, Game.gamestate);
		Assert.True(Game.pauseTheGameSwitch && Game.aloneControlEnemyContr);
		NoErrors();
	}

	// ---- PlayerCollider.OnTriggerEnter: the three crash branches ----

	[Fact]
	public void Crash_WithTheShield_ScoresAHundredAndSpinsTheEnemyAway()
	{
		StartRace();
		// With the shield on, the crash adds 1 to igamechescore, sets the score to distance plus
		// 100, keeps the life, sets the enemy's boolzhi to 1 and does not pause.
		Do("click wudidun", "run 0.02");
		Assert.True(Props.playerCarInvincible);
		GameObject enemy = StandingEnemy(Car.tr.position);
		Do("run 0.02");
		Assert.Equal(1, Hud.igamechescore);
		Assert.Equal(Hud.igamkm + 100, Hud.igamescore);
		Assert.Equal(1, Car.playerBlood);
		Assert.Equal(1, enemy.GetComponent<EnemyController>().boolzhi);
		Assert.False(Game.pauseTheGameSwitch || Game.pauseAndReset);
		Do("run 0.6");
		Assert.True(enemy == null);
		Assert.False(Ui.gameoverP.activeInHierarchy);
		NoErrors();
	}

	[Fact]
	public void Crash_WithLivesLeft_LosesOneFreezesAndRevivesOnItsRoad()
	{
		// The second car starts with two lives. A crash leaves one, shows the bar at 1/3, pauses,
		// and clears chongjisuo, xinjisuo and wudidunsuo.
		RaceWithSecondCar();
		Assert.Equal(2, Car.playerBlood);
		Do("run 1");
		string road = Car.naviSpline.transform.parent.name;
		GameObject oldEnemy = GameObject.Find("diche0");
		StandingEnemy(Car.tr.position);
		Do("run 0.02");
		Assert.Equal(1, Car.playerBlood);
		Assert.Equal(1 / 3f, Hud.uixue.fillAmount, 3);
		Assert.Equal("100", Hud.uilife.text);
		Assert.True(Game.pauseTheGameSwitch);
		Assert.False(Ui.chongjisuo || Ui.xinjisuo || Ui.wudidunsuo);
		float at = Car.naviTime;
		Assert.True(at > 0);
		// For 1.4 s the path time is frozen in move state 2. By 1.6 s the car is back near the
		// start of the same road in move state 1, the three flags are set again, a new countdown
		// shows and diche0 is a new object.
		Do("run 1.4");
		Assert.Equal(at, Car.naviTime);
		Assert.Equal(2, Move.MoveStateVar);

		Do("run 0.2");
		Assert.False(Game.pauseTheGameSwitch || Game.pauseAndReset);
		Assert.Equal(road, Car.naviSpline.transform.parent.name);
		Assert.True(Car.naviTime < 0.5f, "naviTime " + Car.naviTime); // back at the road's start (one frame's step, see report)
		Assert.Equal(1, Move.MoveStateVar);
		Assert.True(Ui.chongjisuo && Ui.xinjisuo && Ui.wudidunsuo);
		UI_gamezhunbei countdown = UI_gamezhunbei.ui_gamezhunbei;
		Assert.True(countdown.zhunbeibeijing.activeInHierarchy && countdown.zhunbei[0].activeInHierarchy);
		Assert.True(oldEnemy == null);
		Assert.NotNull(GameObject.Find("diche0"));
		at = Car.naviTime;
		Do("run 1");
		Assert.Equal(at, Car.naviTime); // held by the new countdown
		Assert.False(Ui.gameoverP.activeInHierarchy);
		NoErrors();
	}

	[Fact]
	public void Crash_OnTheLastLife_EndsTheRunAndSavesIt()
	{
		// On the one life, with one coin collected by magnet, the crash ends the run: life 0, both
		// pause flags set, and the game-over panel shown in place of the centre panel.
		StartRace();
		Assert.Equal(1, Car.playerBlood);
		PickupAtCar(GoldManager.goldmanager.goldyuzhi);
		Do("click xijintie", "run 1");
		Assert.Equal(1, Hud.igamegold);
		StandingEnemy(Car.tr.position);
		Do("run 0.02");
		Assert.Equal(0, Car.playerBlood);
		Assert.True(Game.pauseAndReset && Game.pauseTheGameSwitch);
		Assert.True(Ui.gameoverP.activeInHierarchy && !Ui.gamecentreP.activeInHierarchy);
		int score = Hud.igamescore;
		Assert.True(score > 0);
		// The shown score and Scoring1 match igamescore, distance1 holds igamkm, and the single
		// coin is saved as singlegold1 and gold.
		Assert.Equal("" + score, Ui.u_score.text);
		Assert.Equal("" + score, PlayerPrefs.GetString("Scoring1"));
		Assert.Equal(Hud.igamkm, PlayerPrefs.GetInt("distance1"));
		Assert.Equal(1, PlayerPrefs.GetInt("singlegold1"));
		Assert.Equal(1, PlayerPrefs.GetInt("gold"));
		// The magnet used before the crash is saved as 0 under tie, while chong and dun keep 1.
		Assert.Equal(new[] { 1, 0, 1 }, Array.ConvertAll(new[] { "chong", "tie", "dun" }, PlayerPrefs.GetInt));
		float at = Car.naviTime;
		Do("run 1.1");
		Assert.Equal(at, Car.naviTime);
		Assert.True(Ui.gameoverP.activeInHierarchy);
		NoErrors();
	}

	// ---- the power-up buttons ----

	static int Stored(string button) { return button == "chongci" ? Ui.chongint : button == "xijintie" ? Ui.tieint : Ui.dunint; }

	/// <summary>
	/// As in Stored and Label, any name other than chongci and xijintie goes to the shield's
	/// dunint.
	/// </summary>
	static void Store(string button, int n)
	{
		if (button == "chongci") Ui.chongint = n; else if (button == "xijintie") Ui.tieint = n; else Ui.dunint = n;
	}

	static string Label(string button) { return (button == "chongci" ? Hud.uichong : button == "xijintie" ? Hud.uixi : Hud.uidun).text; }

	bool Running(string button)
	{
		// The sprint counts as running only with accTime set and move state 3. The other two
		// buttons read PropManager's flags.
		return button == "chongci" ? Car.accTime && Move.MoveStateVar == 3 : button == "xijintie" ? Props.playerCarMagnet : Props.playerCarInvincible;
	}

	[Theory, InlineData("chongci"), InlineData("xijintie"), InlineData("wudidun")]
	public void PowerUpButton_WithOneStored_StartsItAndEmptiesTheCount(string button)
	{
		StartRace();
		// A race starts with one of each stored. Pressing uses it and empties count and label,
		// without pausing or logging an ad.
		Assert.Equal(1, Stored(button));
		Do("click " + button, "run 1.1"); // the sprint starts 1 s after the press
		Assert.True(Running(button));
		Assert.Equal(0, Stored(button));
		Assert.Equal("0", Label(button));
		Assert.Equal(1, Game.gamestate);
		Assert.Equal(0, Ads("gamepause"));
		NoErrors();
	}

	[Theory, InlineData("chongci"), InlineData("xijintie"), InlineData("wudidun")]
	public void PowerUpButton_WithNoneStored_PausesWithTheAdAndMayGiftOne(string button)
	{
		StartRace();
		// With none stored, the press pauses with an ad instead. The count may come back as 0 or 1
		// with a matching label, and after 1.1 s the state is 3 with nothing running.
		Store(button, 0);
		Do("click " + button);
		Assert.Equal(1, Ads("gamepause"));
		Assert.Equal(2, Game.gamestate);
		Assert.True(Ui.gamezantingP.activeInHierarchy);
		int n = Stored(button);
		Assert.True(n == 0 || n == 1, "count " + n);
		Assert.Equal("" + n, Label(button));
		Do("run 1.1");
		Assert.Equal(3, Game.gamestate);
		Assert.False(Running(button));
		NoErrors();
	}

	[Theory, InlineData("chongci"), InlineData("xijintie"), InlineData("wudidun")]
	public void PowerUpButton_DuringTheCountdown_DoesNothing(string button)
	{
		// StartRace(false) leaves the car in the countdown. A press there uses nothing, changes no
		// label and leaves gamestate at 0.
		StartRace(false);
		Assert.Equal(1, Move.MoveStateVar);
		string label = Label(button);
		Do("click " + button, "run 1.1");
		Assert.Equal(1, Stored(button));
		Assert.Equal(label, Label(button));
		Assert.False(Running(button));
		Assert.Equal(0, Ads("gamepause"));
		Assert.Equal(0, Game.gamestate); // not paused
		NoErrors();
	}

	// ---- playerMove's move states ----

	[Fact]
	public void MoveState1_HoldsTheCarForFourSecondsThenStartsTheRace()
	{
		StartRace(false);
		// For 3.8 s the car holds in state 1 with zero speed and path time, and gamestate is never
		// 1. At 4 s state 2 and gamestate 1 begin.
		Frames(3.8f, () =>
		{
			Assert.Equal(1, Move.MoveStateVar);
			Assert.Equal(0, Car.naviAcceleration);
			Assert.Equal(0, Car.naviTime);
			Assert.NotEqual(1, Game.gamestate);
		});
		Do("run 0.2");
		Assert.Equal(2, Move.MoveStateVar);
		Assert.Equal(1, Game.gamestate);
		Assert.True(Car.naviAcceleration > 0);
		NoErrors();
	}

	[Fact]
	public void MoveStates_CruiseToMaxVelocity_SprintToMaxAcc_EaseDownToMaxDecThenCruise()
	{
		StartRace();
		Do("axis 1"); // between the enemy lanes, out of their way
		float last = Move.UniformVel;
		// In cruise the speed rises each frame up to maxVelocity, with naviAcceleration always
		// UniformVel times coefficientSpeed, and after 2 s it must be within 1 of maxVelocity.
		Frames(2f, () =>
		{
			Assert.Equal(2, Move.MoveStateVar);
			Assert.True(Move.UniformVel > last && Move.UniformVel <= Move.maxVelocity);
			Assert.Equal(Move.UniformVel * Move.coefficientSpeed, Car.naviAcceleration);
			last = Move.UniformVel;
		});
		Assert.True(Move.maxVelocity - last < 1, "cruise " + last);

		// A one-frame w press sets accTime. Over 2 s of state 3 the speed climbs towards MaxAcc
		// and must end more than 5 above maxVelocity.
		Do("key w down", "run 0.02", "key w up", "run 0.02");
		Assert.True(Car.accTime);
		Frames(2f, () =>
		{
			Assert.Equal(3, Move.MoveStateVar);
			Assert.True(Move.UniformVel > last && Move.UniformVel <= Move.MaxAcc);
			Assert.Equal(Move.UniformVel * Move.coefficientSpeed, Car.naviAcceleration);
			last = Move.UniformVel;
		});
		Assert.True(last > Move.maxVelocity + 5, "sprint " + last);

		Car.time1 = 11.9f; // the sprint's last 0.1 s
		// Keeps the last sprint speed, which must be more than 4 above MaxDec when state 4 begins.
		while (Move.MoveStateVar == 3) { Do("run 0.02"); last = Move.UniformVel; }
		Assert.Equal(4, Move.MoveStateVar);
		Assert.True(last > Move.MaxDec + 4, "sprint end " + last);
		int frames = 0;
		// The 500-frame cap keeps the loop finite. State 4 must lower the speed each frame down to
		// MaxDec over more than 50 frames, and 0.2 s later cruise is back at maxVelocity.
		while (Move.MoveStateVar == 4 && frames < 500)
		{
			Do("run 0.02");
			frames++;
			Assert.True(Move.UniformVel < last && Move.UniformVel >= Move.MaxDec);
			last = Move.UniformVel;
		}
		Assert.True(frames > 50, "eased down in " + frames + " frames");
		Assert.Equal(2, Move.MoveStateVar);
		Assert.Equal(Move.MaxDec, Move.UniformVel);
		Do("run 0.2");
		Assert.Equal(Move.maxVelocity, Move.UniformVel);
		Assert.Equal(2, Move.MoveStateVar);
		NoErrors();
	}

	[Fact]
	public void MoveState_HaltsWhenMaxDecDiffersFromMaxVelocity()
	{
		StartRace(false);
		// With MaxDec 2 above maxVelocity, times does not advance and the car stays in state 1
		// through 4.5 s.
		Move.MaxDec = Move.maxVelocity + 2;
		float times = Move.times;
		Do("run 4.5");
		Assert.Equal(times, Move.times);
		Assert.Equal(1, Move.MoveStateVar);
		Assert.NotEqual(1, Game.gamestate);
		Assert.Equal(0, Car.naviTime);
		NoErrors();
	}

	// ---- EnemyController.panduantiaojian: the 400-unit lead on this road, the next or the one after ----

	[Theory, InlineData(0), InlineData(1), InlineData(2)]
	public void NewEnemy_LandsWhereThe400UnitLeadFalls(int roads)
	{
		StartRace();
		int n = int.Parse(Car.naviSpline.transform.parent.name.Split('_')[1]);
		// With cunzhi 11, as Job10 checks, the lead is 400 / 11, about 36.36 time units.
		float lead = 400 / RoadManager.roadManager.cunzhi;
		float here = Car.naviSpline.Duration;
		float next = GameObject.Find("road_" + (n + 1)).transform.Find("points").GetComponent<SplineController>().Duration;
		Assert.True(lead < here && lead < next);
		// 1 time unit short of this road's end, or 1 into the next road, or into the one after;
		// with these roads the last only happens once the car reads past its road's end
		Car.naviTime = roads == 0 ? here - lead - 1 : roads == 1 ? here - lead + 1 : here + next - lead + 1;
		// Measured from the start of the road the enemy lands on: here minus 1 on this road,
		// otherwise 1.
		float want = roads == 0 ? here - 1 : 1;

		EnemyManager manager = EnemyManager.enemtManager;
		// The newest enemy's enemyId must equal the number of roads ahead it landed, with
		// EnemynaviTime equal to temporarySumTime and its path on road_(n + roads).
		manager.reinstallEnemyCar();
		EnemyController enemy = GameObject.Find("diche" + manager.enemyCarID).GetComponent<EnemyController>();
		Assert.Equal(roads, enemy.enemyId);
		Assert.Equal(want, enemy.temporarySumTime, 2);
		Assert.Equal(enemy.temporarySumTime, enemy.EnemynaviTime);
		Assert.Equal("road_" + (n + roads), enemy.GetComponent<EnemySplineController>().EnemySplineRoot.transform.parent.name);
		NoErrors();
	}

	// ---- PropManager's timers ----

	[Fact]
	public void ShieldAndMagnet_Last12SecondsOfPlay_NotWhilePaused_WithTheirBars()
	{
		StartRace();
		MeshRenderer[] shield = Array.ConvertAll(EffectsManager.effectsManager.invincibleShieldObj, g => g.GetComponent<MeshRenderer>());
		Assert.False(shield[0].enabled || shield[1].enabled);
		UI_daojutime bars = UI_daojutime.ui_daojutime;
		// After 6.5 s both timers read 6.5 but the bars read 6/12, so the bars move in whole
		// seconds.
		Do("click wudidun", "click xijintie", "run 6.5");
		Assert.True(shield[0].enabled && shield[1].enabled);
		Assert.Equal(6.5f, Props.invTime, 1);
		Assert.Equal(6.5f, Props.magTime, 1);
		Assert.Equal(6 / 12f, bars.dundaoju.fillAmount, 3);
		Assert.Equal(6 / 12f, bars.tiedaoju.fillAmount, 3);

		// Three seconds in pause state 3 leave both timers and the shield bar unchanged.
		Do("click pausegame", "run 3");
		Assert.Equal(3, Game.gamestate);
		Assert.Equal(6.5f, Props.invTime, 1);
		Assert.Equal(6.5f, Props.magTime, 1);
		Assert.Equal(6 / 12f, bars.dundaoju.fillAmount, 3);

		// 6.5 + 5.3 = 11.8 s of play puts both bars at 11/12 with both still on. 0.3 s more passes
		// 12 s, which ends both, hides the shield and resets both timers to 0.
		Do("click continuegame", "run 5.3");
		Assert.True(Props.playerCarInvincible && Props.playerCarMagnet && shield[0].enabled);
		Assert.Equal(11 / 12f, bars.dundaoju.fillAmount, 3);
		Assert.Equal(11 / 12f, bars.tiedaoju.fillAmount, 3);
		Do("run 0.3");
		Assert.False(Props.playerCarInvincible || Props.invbool || Props.playerCarMagnet || Props.magbool);
		Assert.False(shield[0].enabled || shield[1].enabled);
		Assert.Equal(0, Props.invTime);
		Assert.Equal(0, Props.magTime);
		NoErrors();
	}
}
