/*
 * Builds every object that the game's scripts expect, entirely from code, and hands the layouts to
 * GameManager. The shared click clip and the camera sit in static fields that Button and Road
 * read, so Build must set them before it calls any layout builder. Each builder makes its root
 * object, fills it with nested children through the Object, Sprite and Button helpers, and returns
 * its controller. Templates for copying go under the inactive Prefabs object, and tables that
 * slide in later wait above the camera's view.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Kind = ButtonController.Button;

/// <summary>
/// Builds what the engine's scene would hold: the camera, the managers, the shared pause table and
/// each layout with the objects and values that its scripts read. Sprites are blank placeholders
/// named after what they show; clips are silent and named.
/// </summary>
public static class Scene
{
	static AudioClip click;
	static Camera camera;

	public static void Build()
	{
		Engine.Reset();
		// Button copies click into each ButtonController, so this must run before the first Button
		// call, or those buttons would get a null sound.
		click = Clip("click", 0.3f);

		// With the camera at the origin and orthographicSize 4, the view spans y -4 to 4, so the
		// tables and the map parked at y 7 to 9 start out of sight.
		camera = Object("Main Camera", null, 0, 0, -10).AddComponent<Camera>();
		camera.orthographicSize = 4;
		GameManager manager = Object("GameManager", null, 0, 0).AddComponent<GameManager>();
		Object("InputManager", null, 0, 0).AddComponent<InputManager>();
		GameObject prefabs = Object("Prefabs", null, 0, 0);
		// Objects parented under this inactive root stay inactive, so the obstacle, FX and
		// Exellent templates are not live in the scene.
		prefabs.SetActive(false);

		// At z -8, the pause buttons come ahead of every layout's objects, because InputManager
		// offers a touch to lower z first. One table is built here and handed to both Road and
		// Fire.
		GameObject pauseTable = Sprite("PauseTable", null, 0, 0, -8);
		PauseModule pause = pauseTable.AddComponent<PauseModule>();
		Button("Resume", pauseTable, Kind.Resume, 0, 0.8f);
		Button("PauseMenu", pauseTable, Kind.menuTable, 0, -0.8f);
		pauseTable.SetActive(false);

		// The order must match GameManager.Scenes, since LayoutTransition indexes layouts by the
		// enum value (Menu 0 through ChoiceApparatus 4).
		manager.layouts = new BaseController[] { Menu(), Garage(), Road(pause, prefabs.transform), Fire(pause, prefabs.transform), Object("ChoiceApparatus", null, 0, 0).AddComponent<ChoiceApparatus>() };
	}

	static MenuController Menu()
	{
		MenuController menu = Object("Menu", null, 0, 0).AddComponent<MenuController>();
		GameObject root = menu.gameObject;
		Sprite("MenuBackground", root, 0, 0);
		Button("Play", root, Kind.Play, 0, -0.5f, 2, 2);
		Button("Rate", root, Kind.rate, -6.2f, -3.4f);
		Button("Purchase", root, Kind.Purchase, -6.2f, 3.2f);
		// Kind.OtherGame1 + i - 1 walks six consecutive Kind values, and x = -6 + 2i places them
		// at -4, -2, 0, 2, 4 and 6.
		for(int i = 1; i <= 6; i++)
			Button("OtherGame" + i, root, Kind.OtherGame1 + i - 1, -6 + 2 * i, 3.2f);

		// Shown, the panel's Settings tab stands at y -0.6 above Music and Sounds; hidden, it slides
		// 3 units down so that only the tab stays on screen.
		GameObject anchor = Object("SettingsAnchor", root, 6.4f, -0.6f);
		// The panel is built with a RectTransform so that its 1.2 by 3 sizeDelta can be set.
		GameObject panel = new GameObject("SettingsPanel", typeof(RectTransform));
		panel.transform.parent = anchor.transform;
		((RectTransform)panel.transform).sizeDelta = new Vector2(1.2f, 3);
		SlidingPannel sliding = panel.AddComponent<SlidingPannel>();
		sliding.shown_by_default = false;
		sliding.slide_direction = new Vector2(0, -1);
		Button("Settings", panel, Kind.Settings, 0, 0);
		Button("Music", panel, Kind.Music, 0, -1.2f).radio = true;
		Button("Sounds", panel, Kind.Sounds, 0, -2.4f).radio = true;

		// At z -3, the dialogue's buttons win the touch over Play. For example, ExitSubmit's 1 by
		// 1 collider at (-1.2, -0.8) overlaps Play's 2 by 2 collider, which spans x -1 to 1.
		menu.exitDialogue = Sprite("ExitDialogue", root, 0, 0, -3);
		Button("ExitSubmit", menu.exitDialogue, Kind.ExitSubmit, -1.2f, -0.8f);
		Button("ExitCancel", menu.exitDialogue, Kind.ExitCancel, 1.2f, -0.8f);
		menu.music = Source("MenuMusic", root, 60);
		return menu;
	}

	static Garage Garage()
	{
		Garage garage = Object("Garage", null, 0, 0).AddComponent<Garage>();
		GameObject root = garage.gameObject;
		Sprite("GarageBackground", root, 0, 0);
		Button("MapButton", root, Kind.mapClick, 3, -2, 2, 2);
		Button("Back", root, Kind.EscButton, -6.2f, 3.2f);

		// The map starts at y 9, the same value as MapController's hiddenY, so it is closed before
		// any CloseMap call. Its z of -2 keeps its buttons ahead of MapButton and Back.
		GameObject map = Sprite("Map", root, 0, 9, -2);
		MapController controller = map.AddComponent<MapController>();
		controller.markers = new GameObject[3];
		float[,] points = { { -3, 1 }, { 0, -1 }, { 3, 1.5f } };
		for(int i = 0; i < 3; i++)
		{
			GameObject point = Button("FirePoint" + i, map, Kind.firePoint, points[i, 0], points[i, 1]).gameObject;
			// Number equals the markers index, so ActivateFirePoint(Number) shows the mark that
			// sits 0.6 above this point.
			point.AddComponent<FirePoint>().Number = i;
			controller.markers[i] = Sprite("Mark", point, 0, 0.6f);
			controller.markers[i].SetActive(false);
		}
		controller.goButton = Button("GoToFirePoint", map, Kind.goToFirePoint, 5, -3).gameObject;
		Button("BackToGarage", map, Kind.backToGarage, -5.5f, -3);
		return garage;
	}

	static RoadLocation Road(PauseModule pause, Transform prefabs)
	{
		RoadLocation road = Object("Road", null, 0, 0).AddComponent<RoadLocation>();
		GameObject root = road.gameObject;
		road.statRoadSpeed = 4;
		road.maxRoadSpeed = 8;
		road.randomKoef = 3;
		// Both lane lists share one array, so a change to one also changes the other. The lanes
		// lie 0.8 apart, from y 0 down to -2.4.
		road.linesRoadCar_y = road.linesRoadObstacles_y = new float[] { 0, -0.8f, -1.6f, -2.4f };

		road.roadSegments = new RoadSegment[2];
		for(int i = 0; i < 2; i++)
		{
			// The segments stand 14.2 units apart, one hundredth of the 1420-pixel placeholder
			// width.
			GameObject segment = Object("Segment" + i, root, 14.2f * i, 0);
			segment.AddComponent<SpriteRenderer>().sprite = Placeholder("road", 1420, 400);
			road.roadSegments[i] = segment.AddComponent<RoadSegment>();
		}

		// The numType values run 0 Puddle, 1 Stone, 2 Bump, 3 Drop and 4 Boost.
		road.obstaclePrefabs = new[] { Prefab("Puddle", prefabs, 0), Prefab("Stone", prefabs, 1), Prefab("Bump", prefabs, 2) };
		road.facilitationObjectPrefabs = new[] { Prefab("Drop", prefabs, 3), Prefab("Boost", prefabs, 4) };
		road.FX = new[] { Sprite("Splash", prefabs.gameObject, 0, 0), Sprite("Dust", prefabs.gameObject, 0, 0), Sprite("Sparkle", prefabs.gameObject, 0, 0) };

		// The car's parent stands at lane 0's height; the car starts in lane 1.
		GameObject car = Sprite("Car", Object("CarBase", root, -1.67f, 0), 0, -0.8f, -1);
		// The collider's half-height is 0.25, so CarController's OverlapPoint misses a point
		// centred in a neighbouring lane 0.8 away.
		car.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.5f);
		// The Animator goes on before CarAnimationsController, whose Awake looks it up.
		car.AddComponent<Animator>();
		road.car = car.AddComponent<CarController>();
		road._animator_car = car.AddComponent<CarAnimationsController>();
		road.carTransform = car.transform;

		road.interfaceBtn = Object("Interface", root, 0, 0);
		Button("Up", road.interfaceBtn, Kind.carUp, -6.2f, -1);
		Button("Down", road.interfaceBtn, Kind.carDown, -6.2f, -2.6f);
		Button("Pause", road.interfaceBtn, Kind.Pause, 6.2f, 3.3f);
		GameObject siren = Button("Siren", road.interfaceBtn, Kind.alarm, 6.2f, -3).gameObject;
		road.alarm = siren.AddComponent<AlarmBtnController>();
		road.alarm.siren = Source("SirenSound", siren, 2);

		road._camera = camera;
		road.btnNextLocation = Button("NextLocation", root, Kind.nextLocation, 0, 1.5f).gameObject;
		road.pump = Button("Pump", root, Kind.pump, 0, 0.3f).gameObject;
		// Button takes no z, so the pump's z is set afterwards; at -4 it comes ahead of the car
		// and the road.
		road.pump.transform.localPosition = new Vector3(0, 0.3f, -4);
		road.tablePause = pause;

		// At y 7 and z -6, the table starts above the view and in front of the road's buttons.
		road.tableTimeIsOver = Sprite("TimeIsOver", root, 0, 7, -6).transform;
		Button("Restart", road.tableTimeIsOver.gameObject, Kind.Restart, -1.2f, -0.8f);
		Button("TimeIsOverMenu", road.tableTimeIsOver.gameObject, Kind.menuTable, 1.2f, -0.8f);

		road.timerObTr = Sprite("TimerPanel", Object("TimerAnchor", root, -4.5f, 3.4f), 0.33f, 0).transform;
		road.timer = Timer("RoadTimer", road.timerObTr.gameObject, 90);
		road.timer.timeIsOver.AddListener(road.GameOver);

		road.IndObTr = Sprite("WaterPanel", Object("WaterAnchor", root, 3, 3.4f), 0, 0).transform;
		road.IndWater = road.IndObTr.gameObject.AddComponent<IndecatorWater>();
		road.IndWater.level = Sprite("WaterLevel", road.IndObTr.gameObject, 0, 0).transform;

		road.music = Source("RoadMusic", root, 60);
		road.engine = Source("RoadEngine", root, 5);
		road.fanfar = Source("RoadFanfare", root, 3);
		road.fanfar_not = Source("RoadFanfareNot", root, 3);
		road.crash_SFX = Clip("crash", 1);
		road.crash2_SFX = Clip("crash2", 1);
		road.clips = new[] { Clip("slow", 0.5f), Clip("breakdown", 0.5f), Clip("drop", 0.5f), Clip("bump", 0.5f), Clip("boost", 0.5f) };
		return road;
	}

	static FireLocation Fire(PauseModule pause, Transform prefabs)
	{
		FireLocation fire = Object("Fire", null, 0, 0).AddComponent<FireLocation>();
		GameObject root = fire.gameObject;
		Sprite("FireBackground", root, 0, 0);

		// From the ladder's base at y -2, the rows of windows at y 0, 1.5 and 3 take each of
		// LadderActivate's three branches.
		fire.houses = new House[2];
		for(int h = 0; h < 2; h++)
		{
			// The two houses stand at x -4.75 and -0.25, one unit behind the fire layout's other
			// objects at z 1.
			GameObject houseObject = Sprite("House" + h, root, -4.75f + 4.5f * h, 1.5f, 1);
			House house = fire.houses[h] = houseObject.AddComponent<House>();
			house.spriteR = houseObject.GetComponent<SpriteRenderer>();
			house.windows = new Window[6];
			for(int i = 0; i < 6; i++)
			{
				// As an example, window i = 3 of house 1 sits at local (0.75, 0) and is named
				// Window10. The windows stand 1.5 apart, so their 1 by 0.8 colliders never
				// overlap.
				GameObject windowObject = Button("Window" + (h * 6 + i + 1), houseObject, Kind.window, i % 2 * 1.5f - 0.75f, i / 2 * 1.5f - 1.5f, 1, 0.8f).gameObject;
				Window window = house.windows[i] = windowObject.AddComponent<Window>();
				window.fire = Sprite("Fire", windowObject, 0, 0).transform;
				GameObject animal = Object("Animal", windowObject, 0, 0);
				window.PersonageAnimation = animal.AddComponent<SkeletonAnimation>();
				window.PersonageTransform = animal.transform;
			}
		}
		// There are twelve entries, as many as the windows of both houses.
		fire.windowParameters = new[] { 2, 2, 2, 2, 2, 2, 1, 1, 1, 1, 1, 1 };
		fire.nameSkinPersonage = new[] { "cat", "dog", "rabbit", "duck", "pig", "goat", "hedgehog" };
		fire.colors = new[] { new Color32(230, 120, 90, 255), new Color32(120, 170, 230, 255) };

		GameObject carObject = Sprite("FireEngine", root, 3, -2.5f, -1);
		Animator arrival = carObject.AddComponent<Animator>();
		fire.car = carObject.AddComponent<FireCar>();
		arrival.length = 3;
		// The lambda reads fire.car only when the clip ends, so assigning the car on the next line
		// is enough.
		arrival.onClipEnd = () => fire.car.animetionEnd = true;
		// In world space the base sits at (2.5, -2), the height the ladder rows are measured from.
		fire.car.ladderPos_y = Object("LadderBase", carObject, -0.5f, 0.5f).transform;
		fire.car.ladders = Enumerable.Range(0, 3).Select(i => Sprite("Ladder" + i, fire.car.ladderPos_y.gameObject, 0, 0).transform).ToArray();
		// The car and the fire layout share one AudioSource.
		fire.car.ladder = fire.ladder = Source("LadderSound", carObject, 1);
		// The maket has the engine's x and y, but at z 0 it sits behind the engine.
		fire.carMaket = Sprite("CarMaket", root, 3, -2.5f);

		GameObject hoseObject = Sprite("Hose", root, 8, -1, -5);
		hoseObject.AddComponent<BoxCollider2D>();
		fire.hose = hoseObject.AddComponent<Hose>();
		fire.hose.hoseTransform = hoseObject.transform;
		fire.hose.pointWater = Object("PointWater", hoseObject, 0, 2).transform;
		fire.hose.waterFX = new[] { fire.hose.pointWater.gameObject.AddComponent<ParticleSystem>() };
		fire.hose.water = Source("HoseWater", hoseObject, 2);
		fire.prefabFxExellent = Sprite("Exellent", prefabs.gameObject, 0, 0);

		fire.btnPause = Button("FirePause", root, Kind.Pause, 6.2f, 3.3f).gameObject;
		fire.tablePause = pause;
		fire.timer = Timer("FireTimer", Object("FireTimerPanel", root, -4.5f, 3.4f), 90);
		fire.timer.timeIsOver.AddListener(fire.Finish);

		// At y 8, the finish table starts out of sight.
		GameObject table = Sprite("FinishTable", root, 0, 8, -5);
		TableFinish finish = fire.tableFinish = table.AddComponent<TableFinish>();
		finish.tableTransform = table.transform;
		finish.countF_ob = Object("FiresCount", table, -1.5f, 0.3f).transform;
		finish.countFire = finish.countF_ob.gameObject.AddComponent<Text>();
		finish.countP_ob = Object("AnimalsCount", table, 1.5f, 0.3f).transform;
		finish.countPersone = finish.countP_ob.gameObject.AddComponent<Text>();
		finish.medals = Enumerable.Range(0, 3).Select(i => Sprite("Medal" + i, table, i * 1.5f - 1.5f, 1.5f).transform).ToArray();
		finish.spine = Object("Victory", table, 0, 2.5f);
		// The Victory animation is set looping at build time, not when the table shows.
		finish.spine.AddComponent<SkeletonAnimation>().state.SetAnimation(0, "Victory", true);
		Button("FinishMenu", table, Kind.menuTable, 0, -1.5f);
		finish.fanfar = Source("Fanfare", table, 3);
		finish.fanfarNot = Source("FanfareNot", table, 3);
		// finish.din and fire.din are separate clips that share the name din.
		finish.din = Clip("din", 0.5f);

		fire.music = Source("FireMusic", root, 60);
		fire.fire = Source("FireCrackle", root, 5);
		fire.engine = Source("FireEngineSound", root, 5);
		fire.alarm = Clip("alarm", 2);
		fire.din = Clip("din", 0.5f);
		return fire;
	}

	static GameObject Object(string name, GameObject parent, float x, float y, float z = 0)
	{
		var go = new GameObject(name);
		if(parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Sprite(string name, GameObject parent, float x, float y, float z = 0)
	{
		GameObject go = Object(name, parent, x, y, z);
		go.AddComponent<SpriteRenderer>().sprite = Placeholder(name, 100, 100);
		return go;
	}

	static Sprite Placeholder(string name, int width, int height)
	{
		// With the pivot at the centre, an object's position marks the middle of its sprite.
		Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}

	/// <summary>
	/// A radio button takes the on pair, then the off pair.
	/// </summary>
	static ButtonController Button(string name, GameObject parent, Kind type, float x, float y, float width = 1, float height = 1)
	{
		GameObject go = Sprite(name, parent, x, y);
		// Button has no z parameter, so a button takes its parent's z, as the pump shows.
		go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		ButtonController button = go.AddComponent<ButtonController>();
		button.type = type;
		button.click_sound = click;
		// The four sprites are named NAME_up, NAME_down, NAME_off_up and NAME_off_down, in that
		// order.
		button.sprites = new[] { "_up", "_down", "_off_up", "_off_down" }.Select(s => Placeholder(name + s, 100, 100)).ToArray();
		return button;
	}

	static GameObject Prefab(string name, Transform prefabs, int numType)
	{
		GameObject go = Sprite(name, prefabs.gameObject, 0, 0);
		go.AddComponent<Obstacle>().numType = numType;
		return go;
	}

	static Timer Timer(string name, GameObject parent, float seconds)
	{
		GameObject go = Object(name, parent, 0, 0);
		Timer timer = go.AddComponent<Timer>();
		// The Text goes on the Timer's own object.
		timer.text = go.AddComponent<Text>();
		timer.seconds = seconds;
		return timer;
	}

	static AudioClip Clip(string name, float seconds)
	{
		// Clips are mono at 44100 Hz with seconds * 44100 samples, truncated. For example, the 0.3
		// s click has 13230 samples.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	static AudioSource Source(string name, GameObject parent, float seconds)
	{
		AudioSource source = Object(name, parent, 0, 0).AddComponent<AudioSource>();
		// Each source's clip is named after the source.
		source.clip = Clip(name, seconds);
		return source;
	}
}
