// The menu scenes: beginOption with its background track, xuanche, shopScene, paihangbang, and the
// ad SDK's demo scene.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Each menu road piece is 500 long, so the six pivots MenuRoad lays run from z 0 to 500 in
	/// steps of 100 (500 * i / 5), and the last pivot meets the "end" mark.
	/// </summary>
	const float MenuRoadLength = 500;

	static void BeginOption()
	{
		// First, so that its Awake writes the first-launch defaults before anything reads them.
		Build.Add<DataAccessArrangement>(Build.Obj("DataAccessArrangement"));

		GameObject ui = Build.Obj("UI Root");
		UI_beginOption menu = Build.Add<UI_beginOption>(ui);
		menu.zhugame = Build.Obj("zhugame", ui);
		// The exit panel starts inactive, and the two exit buttons are its children, so they stay
		// hidden with it until it is switched on.
		menu.exitGame = Build.Inactive(Build.Obj("exitGame", ui));
		menu.musicControlkai = Build.Button("musicControlkai", ui);
		menu.musicControlguan = Build.Button("musicControlguan", ui);
		menu.beijingyinxiao = new GameObject[] { Build.Sound("beijingyinxiao", ui) };
		// Short names for the two parent panels, so the buttons below can be put under the right
		// one.
		GameObject z = menu.zhugame, x = menu.exitGame;
		// Holds both music toggles and the buttons of both panels: seven under zhugame and two
		// under the exit panel.
		menu.yinxiao = new GameObject[] { menu.musicControlkai, menu.musicControlguan,
			Build.Button("playGame", z), Build.Button("showGame", z), Build.Button("panghangbang", z), Build.Button("quitGame", z),
			Build.Button("gameRate", z), Build.Button("moreGame", z), Build.Button("gameGift", z),
			Build.Button("exitgameG", x), Build.Button("exitgameK", x) };

		Build.Add<UnityReceiveAndroidMsg>(Build.Obj("UnityReceiveAndroidMsg"));

		// The background track: RoadManager1 lays copies of its templates and starts the car on them.
		RoadManager1 roads = Build.Add<RoadManager1>(Build.Obj("RoadManager1"));
		// Eight templates, menuRoad1 to menuRoad8, each built by MenuRoad and stored as a prefab.
		roads.gameObj11 = new GameObject[8];
		for (int i = 0; i < roads.gameObj11.Length; i++) roads.gameObj11[i] = Build.Prefab(MenuRoad("menuRoad" + (i + 1)));
		// The car is a separate root object; its only setting here is naviAcceleration1, which is
		// set straight after the component is added.
		Build.Add<PlayerController1>(Build.Obj("player1")).naviAcceleration1 = 20;
	}

	// A road template of the menu track: a straight piece whose "points" is its own spline root.
	static GameObject MenuRoad(string name)
	{
		GameObject road = Build.Road(name, MenuRoadLength);
		// Pivots at x 0, so the spline follows the middle of the piece.
		GameObject points = Build.Pivots("points", road, 6, MenuRoadLength);
		Build.Add<SplineInterpolator1>(points);
		Build.Add<SplineController1>(points).SplineRoot1 = points;
		return road;
	}

	static void Xuanche()
	{
		// Three empty placeholders, car0 to car2, one for each of the three cars counted by
		// carQuantity below.
		for (int i = 0; i < 3; i++) Build.Obj("car" + i);

		// Before UICarSelect: its Start shows the first car through ui_xuanchemanager, set in this one's Start.
		GameObject ui = Build.Obj("UI Root");
		UI_xuanchemanager panel = Build.Add<UI_xuanchemanager>(ui);
		// life is the only fill sprite on this panel; the other read-outs are labels and lockSp is
		// a plain object.
		panel.life = Build.Fill("life", ui);
		panel.priceLabel = Build.Label("priceLabel", ui);
		panel.lockSp = Build.Obj("lockSp", ui);
		panel.lifeshow = Build.Label("lifeshow", ui);
		panel.coinLabel = Build.Label("coinLabel", ui);
		panel.beijingyinxiao = new GameObject[] { Build.Sound("beijingyinxiao", ui) };
		panel.yinxiao = Build.Buttons(ui, "chooseCarsLeft", "chooseCarsRight", "buycar", "shopGame", "backgame");

		// carQuantity must match the three car objects made above.
		Build.Add<UICarSelect>(Build.Obj("UICarSelect")).carQuantity = 3;

		GameObject main = Build.Obj("Main Camera");
		// Tagged so that lookups by the MainCamera tag find this camera and not the car camera.
		main.tag = "MainCamera";
		Camera mainCamera = Build.Add<Camera>(main);

		// The car's camera, drawn into the region between two corners of the UI.
		GameObject carCamera = Build.Obj("carCamera", null, -9.28f, -10, 20);
		Build.Add<Camera>(carCamera);
		UIViewport viewport = Build.Add<UIViewport>(carCamera);
		viewport.sourceCamera = mainCamera;
		// The two corners are children of the UI root at (-2, 1.5) and (2, -1.5), both at z 10, so
		// they mark out a 4 by 3 region centred on the root.
		viewport.topLeft = Build.Obj("topLeft", ui, -2, 1.5f, 10).transform;
		viewport.bottomRight = Build.Obj("bottomRight", ui, 2, -1.5f, 10).transform;
	}

	static void ShopScene()
	{
		GameObject ui = Build.Obj("UI Root");
		UI_shopGame shop = Build.Add<UI_shopGame>(ui);
		shop.movePropHurdleObj = Build.Obj("movePropHurdleObj", ui);
		shop.scaleProp = new GameObject[3];
		string[] props = { "chongji", "tie", "dun" };
		for (int i = 0; i < props.Length; i++)
		{
			// The props sit 420 apart along movePropHurdleObj: chongji at x 0, tie at 420 and dun
			// at 840.
			shop.scaleProp[i] = Build.Obj(props[i], shop.movePropHurdleObj, 420 * i, 0, 0);
			// Only the first prop keeps full size; the other two are scaled to 0.7 in x and y.
			if (i > 0) shop.scaleProp[i].transform.localScale = new Vector3(0.7f, 0.7f, 1);
		}
		shop.uiqian = Build.Label("uiqian", ui);
		// Each prop's name and count labels are children of that prop, so they move and scale with
		// it.
		shop.uichongji = Build.Label("uichongji", shop.scaleProp[0]);
		shop.uichongjishu = Build.Label("uichongjishu", shop.scaleProp[0]);
		shop.uitie = Build.Label("uitie", shop.scaleProp[1]);
		shop.uitieshu = Build.Label("uitieshu", shop.scaleProp[1]);
		shop.uidun = Build.Label("uidun", shop.scaleProp[2]);
		shop.uidunshu = Build.Label("uidunshu", shop.scaleProp[2]);
		shop.beijingyinxiao = new GameObject[] { Build.Sound("beijingyinxiao", ui) };
		shop.yinxiao = Build.Buttons(ui, "buydaoju", "enterGame", "backxuanche");
	}

	static void Paihangbang()
	{
		GameObject ui = Build.Obj("UI Root");
		UI_paihangbang board = Build.Add<UI_paihangbang>(ui);
		// In this scene yinxiao is one sound object, not an array of buttons as in the other
		// menus.
		board.yinxiao = Build.Sound("yinxiao", ui);
		// Three ranks, one, two and three, each with a score, coins and distance label.
		board.onescore = Build.Label("onescore", ui);
		board.onecoins = Build.Label("onecoins", ui);
		board.onedistance = Build.Label("onedistance", ui);
		board.twoscore = Build.Label("twoscore", ui);
		board.twocoins = Build.Label("twocoins", ui);
		board.twodistance = Build.Label("twodistance", ui);
		board.threescore = Build.Label("threescore", ui);
		board.threecoins = Build.Label("threecoins", ui);
		board.threedistance = Build.Label("threedistance", ui);
	}

	static void AdunionDemo()
	{
		// The demo scene holds this one object and nothing else.
		Build.Add<AdunionEntry>(Build.Obj("AdunionEntry"));
	}
}
