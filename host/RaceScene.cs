// The race scene, testScene: what GAME.md lists for it, with placeholder geometry. Roads are straight
// pieces along +z with three enemy lanes (enemypoints0 in the middle, its two copies made by RoadManager)
// and side walls; GameController comes last, so the managers have started when its Start lays the roads.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The base length of a race road; RaceRoads adds multiples of its step to it.
	/// </summary>
	public const float RoadLength = 1000f;
	/// <summary>
	/// Side walls sit 14 to each side of the centre line, outside the lanes at x 0.
	/// </summary>
	const float WallX = 14f;

	static GameObject RaceRoad(float length)
	{
		GameObject road = Build.Road("road", length);
		RoadProperty property = Build.Add<RoadProperty>(road);
		// Both flags are 0 on every template built here.
		property.roadWhetherGold = 0;
		property.roadWhetherProp = 0;
		// Six pivots at x 0, the same spacing as the menu track: with length 1000 they fall at z
		// 0, 200, ..., 1000.
		GameObject points = Build.Pivots("points", road, 6, length);
		SplineController spline = Build.Add<SplineController>(points);
		Build.Add<SplineInterpolator>(points);
		spline.SplineRoot = points;
		// The middle enemy lane is a second set of pivots on the same line as points, with no
		// spline components of its own.
		Build.Pivots("enemypoints0", road, 6, length);
		foreach (float x in new[] { -WallX, WallX })
		{
			// Centred at half the length with a box as deep as the road, the wall covers z 0 to
			// length: for 1000 the centre is at 500 and the box spans 0 to 1000.
			GameObject wall = Build.Obj(x < 0 ? "wallL" : "wallR", road, x, 0, length / 2);
			Build.Add<WallColliderTrigger>(wall);
			Build.Box(wall, 2, 6, length);
		}
		// What is returned is the prefab, not the object just built.
		return Build.Prefab(road);
	}

	static GameObject[] RaceRoads(int count, float step)
	{
		GameObject[] roads = new GameObject[count];
		// Lengths cycle every four pieces: RaceRoads(8, 50) gives 1000, 1050, 1100, 1150, 1000,
		// 1050, 1100, 1150, and a step of 0 gives pieces of 1000.
		for (int i = 0; i < count; i++) roads[i] = RaceRoad(RoadLength + step * (i % 4));
		return roads;
	}

	// A pick-up laid on a road's points: coins and the three power-ups.
	static GameObject Pickup(string name, string tag)
	{
		// Show.Race counts pick-ups by this tag, so it has to be one of gold, xijin, chong or
		// wudi.
		GameObject g = Build.Obj(name);
		g.tag = tag;
		Build.Add<goldSplineController>(g);
		Build.Add<goldSplineInterpolator>(g);
		Build.Add<goldShengcheng>(g);
		// A 2 by 2 by 2 box, so the pick-up can be hit.
		Build.Box(g, 2, 2, 2);
		return g;
	}

	static GameObject PowerUp(string name, string tag, int propId)
	{
		GameObject g = Pickup(name, tag);
		// A propId of 0 adds no PropProperty, so the sprint power-up has none, while invincible
		// gets 1 and magnet gets 2.
		if (propId > 0) Build.Add<PropProperty>(g).propId = propId;
		// Two child spheres, each with a renderer and daojuUVMove; plain coins don't get them.
		foreach (string sphere in new[] { "Sphere003", "Sphere004" })
		{
			GameObject s = Build.Obj(sphere, g);
			Build.Add<MeshRenderer>(s);
			Build.Add<daojuUVMove>(s);
		}
		return Build.Prefab(g);
	}

	static GameObject[] Sounds(GameObject parent, params string[] names)
	{
		GameObject[] sounds = new GameObject[names.Length];
		// Like Build.Buttons, but each object gets an AudioSource instead of a click sound.
		for (int i = 0; i < names.Length; i++) sounds[i] = Build.Sound(names[i], parent);
		return sounds;
	}

	static void TestScene()
	{
		RoadManager roads = Build.Add<RoadManager>(Build.Obj("RoadManager"));
		// Eight templates of varying length go in gameObj1; the other three sets each hold a
		// single piece of 1000.
		roads.gameObj1 = RaceRoads(8, 50);
		roads.gameObj2 = RaceRoads(1, 0);
		roads.gameObj3 = RaceRoads(1, 0);
		roads.gameObj4 = RaceRoads(1, 0);

		GoldManager gold = Build.Add<GoldManager>(Build.Obj("GoldManager"));
		// goldParent is the prefab of an empty object.
		gold.goldParent = Build.Prefab(Build.Obj("goldParent"));
		// The coin goes through Pickup, not PowerUp, so it gets goldMove but no spheres and no
		// PropProperty.
		GameObject coin = Pickup("goldyuzhi", "gold");
		Build.Add<goldMove>(coin);
		gold.goldyuzhi = Build.Prefab(coin);
		gold.magnetPreformed = PowerUp("magnetPreformed", "xijin", 2);
		gold.sprintPreformed = PowerUp("sprintPreformed", "chong", 0);
		gold.invinciblePreformed = PowerUp("invinciblePreformed", "wudi", 1);

		// PropManager gets no fields set here.
		Build.Add<PropManager>(Build.Obj("PropManager"));
		EnemyManager enemies = Build.Add<EnemyManager>(Build.Obj("EnemyManager"));
		GameObject car = Build.Obj("carCopyPrototype");
		Build.Add<EnemyController>(car);
		Build.Add<EnemySplineController>(car);
		Build.Add<EnemySplineInterpolator>(car);
		Build.Add<AiCollider>(car);
		Build.Box(car, 3, 2, 5);
		// Only one enemy prototype, with a 3 by 2 by 5 box.
		enemies.carCopyPrototype = new[] { Build.Prefab(car) };
		Build.Add<EnemyAistate>(Build.Obj("EnemyAistate"));
		Build.Add<RankingAlgorithm>(Build.Obj("RankingAlgorithm"));
		Build.Add<donghuaManager>(Build.Obj("donghuaManager"));

		// the player's car, with its three models, trails, shield and flame
		GameObject player = Build.Obj("player");
		PlayerController controller = Build.Add<PlayerController>(player);
		Build.Add<playerMove>(player);
		// xuanzhuan holds the three car models, so they sit one level below the player.
		GameObject xuanzhuan = Build.Obj("xuanzhuan", player);
		for (int i = 0; i < 3; i++)
		{
			GameObject model = Build.Obj("saiche" + (i + 1), xuanzhuan);
			Build.Add<Animation>(model);
			foreach (float x in new[] { -1f, 1f })
			{
				// Two tail lights per model, at x -1 and 1, 0.5 up and 2.5 behind.
				GameObject light = Build.Obj("weideng", model, x, 0.5f, -2.5f);
				Build.Add<LensFlare>(light);
				Build.Add<Taillight>(light);
			}
			// This writes into carObj by index, so carObj must already exist with at least three
			// slots.
			controller.carObj[i] = model;
		}
		Build.Obj("jinbit", player, 0, 1, 0);
		GameObject body = Build.Obj("playerCollider", player);
		// The collider object gets a reference back to the player root and a 3 by 3 by 5 box.
		Build.Add<PlayerCollider>(body).player = player;
		Build.Box(body, 3, 3, 5);

		SpecialEffectsManager special = Build.Add<SpecialEffectsManager>(Build.Obj("SpecialEffectsManager"));
		// The flame starts inactive as a child of the player, so it moves with the car.
		special.texiaohuoyan = Build.Inactive(Build.Obj("texiaohuoyan", player));

		EffectsManager effects = Build.Add<EffectsManager>(Build.Obj("EffectsManager"));
		// The two trails sit 1.5 to each side of the player and start inactive.
		effects.playerOneEffects = new[] { Build.Inactive(Build.Obj("tuoweiL", player, -1.5f)), Build.Inactive(Build.Obj("tuoweiR", player, 1.5f)) };
		effects.playerWakeFlameMat = new Material("playerWakeFlameMat");
		effects.WakeFlameMatPrimary = new Color(0.2f, 0.4f, 1f, 0.5f);
		effects.WakeFlameMatChange = new Color(1f, 0.4f, 0.1f, 0.5f);
		effects.windTeXiao = new[] { Build.Inactive(Build.Obj("windL", player)), Build.Inactive(Build.Obj("windR", player)) };
		effects.invincibleShieldObj = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			effects.invincibleShieldObj[i] = Build.Obj("dun" + i, player);
			// The shields stay active objects; they are hidden only by turning off their
			// renderers.
			Build.Add<MeshRenderer>(effects.invincibleShieldObj[i]).enabled = false;
		}
		GameObject baoza = Build.Obj("baoza");
		// A one-second particle system, paired with CFX_AutoDestructShuriken.
		Build.Add<ParticleSystem>(baoza).duration = 1f;
		Build.Add<CFX_AutoDestructShuriken>(baoza);
		effects.baoza = Build.Prefab(baoza);
		GameObject coinEffect = Build.Obj("shanchugoldTexiao");
		Build.Add<goldshanchu>(coinEffect);
		effects.shanchugoldTexiao = Build.Prefab(coinEffect);

		yinyueManager music = Build.Add<yinyueManager>(Build.Obj("yinyueManager"));
		music.beijingyinxiao = Sounds(music.gameObject, "saichebeijing", "zhunbeiyinyue", "chongcisheng", "zhuangchesheng");
		// Of the four tracks, only the second, zhunbeiyinyue, is set to play when it wakes.
		music.beijingyinxiao[1].GetComponent<AudioSource>().playOnAwake = true;
		GameObject coinSound = Build.Obj("jinbisheng");
		Build.Add<AudioSource>(coinSound);
		music.jinbisheng = Build.Prefab(coinSound);
		// Empty, not null, so code that loops over it finds no items.
		music.yinxiao = new GameObject[0];

		GameObject cameraObj = Build.Obj("Main Camera", null, 0, 5, -10);
		cameraObj.tag = "MainCamera";
		Build.Add<Camera>(cameraObj);
		// The camera starts at (0, 5, -10) and follows the player's transform; the shake script on
		// the same object adds its offset after the follow.
		Build.Add<CameraSmoothFollow>(cameraObj).target = player.transform;
		Build.Add<SC_shakeCamera>(cameraObj);

		// the race UI
		GameObject ui = Build.Obj("UI Root");
		UI_testScenemanager manager = Build.Add<UI_testScenemanager>(ui);
		manager.gamecentreP = Build.Obj("gamecentreP", ui);
		// The game-over and pause panels start inactive; the three result labels are children of
		// the game-over panel, so they show only with it.
		manager.gameoverP = Build.Inactive(Build.Obj("gameoverP", ui));
		manager.gamezantingP = Build.Inactive(Build.Obj("gamezantingP", ui));
		manager.u_gold = Build.Label("u_gold", manager.gameoverP);
		manager.u_score = Build.Label("u_score", manager.gameoverP);
		manager.u_distance = Build.Label("u_distance", manager.gameoverP);
		// The same array object as music.beijingyinxiao, not a copy, so both scripts refer to the
		// same four tracks.
		manager.beijingyinxiao = music.beijingyinxiao;
		manager.yinxiao = Build.Buttons(ui, "chongci", "xijintie", "wudidun", "pausegame", "continuegame", "quitToHomepage", "quitToxuanche", "libao");

		GameObject hud = manager.gamecentreP;
		// The status script sits on its own object under the UI root, but its labels are children
		// of gamecentreP, so they show and hide with that panel.
		UI_showzhuangtai status = Build.Add<UI_showzhuangtai>(Build.Obj("zhuangtai", ui));
		status.ui_player = player;
		status.uiTime = Build.Label("uiTime", hud);
		status.uiscore = Build.Label("uiscore", hud);
		status.uikm = Build.Label("uikm", hud);
		status.uicoins = Build.Label("uicoins", hud);
		status.uilife = Build.Label("uilife", hud);
		status.uichong = Build.Label("uichong", hud);
		status.uixi = Build.Label("uixi", hud);
		status.uidun = Build.Label("uidun", hud);
		status.uixue = Build.Fill("uixue", hud);

		UI_daojutime bars = Build.Add<UI_daojutime>(Build.Obj("daojutime", ui));
		bars.chongdaoju = Build.Fill("chongdaoju", hud);
		bars.dundaoju = Build.Fill("dundaoju", hud);
		bars.tiedaoju = Build.Fill("tiedaoju", hud);

		// The countdown backdrop and its four steps, zhunbei0 to zhunbei3, all start inactive.
		UI_gamezhunbei countdown = Build.Add<UI_gamezhunbei>(Build.Obj("gamezhunbei", ui));
		countdown.zhunbeibeijing = Build.Inactive(Build.Obj("zhunbeibeijing", ui));
		countdown.zhunbei = new GameObject[4];
		for (int i = 0; i < 4; i++) countdown.zhunbei[i] = Build.Inactive(Build.Obj("zhunbei" + i, ui));

		Build.Add<GameController>(Build.Obj("GameController"));
	}
}
