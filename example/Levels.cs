// The host's part of Unity: the levels and Resources prefabs, built in code with just the objects, names, tags,
// colliders and inspector values that the scripts look up or are wired to. Art is blank placeholders.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds every scene and prefab in code. Obj sets transform.position after parenting, so every
/// position given below is a world position, even for children.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Length along z of one track segment. Game places the second segment at this z so that it
	/// starts where the first ends, and Segment stretches each ground box over exactly this length.
	/// </summary>
	public const float TrackLength = 434f;

	/// <summary>Registers every level and prefab; the tests call it after each reset.</summary>
	public static void Register()
	{
		// Each level is registered under an index and a name, together with the method that builds
		// its objects. The indices jump from 5 to 9, so 6 to 8 are not registered.
		Host.RegisterLevel(0, "Boot", Boot);
		Host.RegisterLevel(1, "Menu", Menu);
		Host.RegisterLevel(2, "LoadingScene", LoadingScene);
		Host.RegisterLevel(3, "Game", Game);
		Host.RegisterLevel(4, "TryAgain", TryAgain);
		Host.RegisterLevel(5, "CharacterSelect", CharacterSelect);
		Host.RegisterLevel(9, "GameMode", GameMode);
		for (int i = 1; i <= 3; i++)
		{
			// name is declared inside the loop body, so each lambda captures its own copy and the
			// three resources build Player1, Player2 and Player3. These names match the character
			// buttons made in CharacterSelect.
			string name = "Player" + i;
			Host.RegisterResource(name, () => Runner(name));
		}
		// What is registered is the GameObject of a small 8 by 8 GUITexture at the left edge of
		// the viewport, not the component itself.
		Host.RegisterResource("Point", () => Gui("Point", 0.01f, 0, 8, 8).gameObject);
	}

	static GameObject Obj(string name, Vector3 position, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		// The parent is set before the position. A null parent leaves the object at the root.
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = position;
		return g;
	}
	static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger = false, string tag = "Untagged", GameObject parent = null)
	{
		GameObject g = Obj(name, position, parent);
		g.tag = tag;
		BoxCollider c = g.AddComponent<BoxCollider>();
		c.size = size;
		// A trigger collider reports overlaps instead of blocking. The pickups, coins, obstacles,
		// water and finish here are triggers, and the ground and buttons are not.
		c.isTrigger = trigger;
		return g;
	}
	static GameObject Button(string name, float x, float y, GameObject parent = null)
	{
		// Buttons are solid boxes so that Physics.Raycast, which characterSelectioNEW uses to
		// route taps, can hit them. The hit object's name is the only thing that tells the buttons
		// apart.
		GameObject g = Box(name, new Vector3(x, y, 0), new Vector3(1.4f, 0.9f, 0.2f), false, "Untagged", parent);
		g.AddComponent<Renderer>();
		return g;
	}
	/// <summary>A GUITexture at a viewport point; its pixel inset has the design size that the scripts scale from.</summary>
	static GUITexture Gui(string name, float x, float y, float w, float h, float alpha = 1, GameObject parent = null)
	{
		GameObject g = Obj(name, new Vector3(x, y, 1), parent);
		// With x and y scale at zero, a legacy GUITexture is drawn only by its pixelInset. The w
		// by h inset is then its size in pixels, and the x, y position is a viewport point from 0
		// to 1.
		g.transform.localScale = new Vector3(0, 0, 1);
		GUITexture t = g.AddComponent<GUITexture>();
		t.texture = new Texture2D(name);
		t.pixelInset = new Rect(0, 0, w, h);
		// Gray 0.5 is the neutral GUITexture tint. An alpha of 0 builds an element that starts
		// invisible, as many menu and help items here do.
		t.color = new Color(0.5f, 0.5f, 0.5f, alpha);
		return t;
	}
	static GUIText Text(string name, float x, float y, GameObject parent = null)
	{
		return Obj(name, new Vector3(x, y, 1), parent).AddComponent<GUIText>();
	}
	static TextMesh Mesh(string name, float x, float y)
	{
		return Obj(name, new Vector3(x, y, 0)).AddComponent<TextMesh>();
	}
	static GameObject MainCamera(Vector3 position)
	{
		GameObject g = Obj("Main Camera", position);
		g.tag = "MainCamera";
		g.AddComponent<Camera>();
		return g;
	}

	static void Boot()
	{
		MainCamera(new Vector3(0, 0, -10));
		GameObject configs = Obj("gameConfigs", Vector3.zero);
		gameConfigs config = configs.AddComponent<gameConfigs>();
		config.gameXML_ID = 1;
		config.gameName = "runner";
		configs.AddComponent<ImageLoader>();
		configs.AddComponent<AppodealManager>();

		GameObject multi = Obj("MironoMultiManager", Vector3.zero);
		multi.AddComponent<MironoMultiManager>();
		PopupManager popups = multi.AddComponent<PopupManager>();
		multi.AddComponent<GPGSMultiplayerEventListener>();
		Obj("MironoTest1", Vector3.zero, multi).AddComponent<MironoTest1>();
		CountryDetection country = Obj("CountryDetection", Vector3.zero, multi).AddComponent<CountryDetection>();
		// CountryDetection.LoadFlag compares each flag's name with the located country code, which
		// is why these textures are given two-letter strings.
		country.flags = new Texture2D[] { new Texture2D("IN"), new Texture2D("US"), new Texture2D("GB"), new Texture2D("DE") };
		// The popups hang under the MironoMultiManager object and are wired into PopupManager
		// fields, which other scripts reach through PopupManager.mee.
		popups.joiningRoom = Gui("joiningRoom", 0.2f, 0.45f, 400, 160, 1, multi).gameObject;
		popups.blurBoard = Gui("blurBoard", 0, 0, 720, 1280, 0.5f, multi).gameObject;
		popups.timerPop = Gui("timerPop", 0.2f, 0.5f, 400, 160, 0, multi).gameObject;
		popups.synicingplayerPop = Gui("synicingplayerPop", 0.17f, 0.45f, 480, 180, 1, multi).gameObject;
		popups.connectionFailPop = Gui("connectionFailPop", 0.17f, 0.45f, 480, 180, 1, multi).gameObject;
		popups.loadingscreen = Gui("loadingscreen", 0.25f, 0.3f, 360, 120, 1, multi).gameObject;
		popups.waitingPop = Gui("waitingPop", 0.2f, 0.45f, 400, 160, 1, multi).gameObject;
		popups.waitingPopClose = Gui("waitingPopClose", 0.75f, 0.47f, 60, 60, 1, multi).gameObject;
		// The rematch object is only a parent for three GUITextures and is not assigned to any
		// PopupManager field here.
		GameObject rematch = Obj("rematchPrefab", Vector3.zero, multi);
		Gui("rematchBox", 0.2f, 0.4f, 400, 200, 1, rematch);
		Gui("rematchPopYes", 0.25f, 0.42f, 120, 60, 1, rematch);
		Gui("rematchPopNo", 0.6f, 0.42f, 120, 60, 1, rematch);
		popups.wheelTexture = new Texture2D("wheel");
		popups.timerTexts = new Texture2D[] { new Texture2D("3"), new Texture2D("2"), new Texture2D("1"), new Texture2D("GO") };
	}

	static void Menu()
	{
		MainCamera(new Vector3(0, 0, -10));
		GameObject page = Obj("MenuPage", Vector3.zero);
		page.AddComponent<AudioSource>().clip = new AudioClip();
		MenuPage menu = page.AddComponent<MenuPage>();
		menu.title = Obj("title", new Vector3(0, 20, 30));
		menu.title.AddComponent<Renderer>();
		menu.Player = Obj("menuRunner", new Vector3(0, -2, 20));
		menu.Gplus = Gui("Gplus", 0.05f, 0.9f, 72, 72);
		menu.Settings = Gui("Settings", 0.05f, 0.05f, 90, 90, 0);
		menu.Lboard = Gui("Lboard", 0.25f, 0.05f, 72, 72, 0);
		menu.Achievments = Gui("Achievments", 0.4f, 0.05f, 72, 72, 0);
		menu.FBShare = Gui("FBShare", 0.55f, 0.05f, 90, 90, 0);
		menu.Store = Gui("Store", 0.75f, 0.05f, 90, 90, 0);
		menu.playBtn = Gui("playBtn", 0.42f, 0.45f, 120, 120, 0);
		menu.Mg = Gui("Mg", 0.8f, 0.9f, 90, 90, 0);
		// audioBtn, settingsClose and MgBtn sit at viewport x -0.2, left of the screen, and
		// SettingsPop sits at y -0.3, below it. All have alpha 0, so they start off screen and
		// invisible.
		menu.audioBtn = Gui("audioBtn", -0.2f, 0.35f, 90, 90, 0);
		menu.settingsClose = Gui("settingsClose", -0.2f, 0.6f, 72, 72, 0);
		menu.MgBtn = Gui("MgBtn", -0.2f, 0.35f, 90, 90, 0);
		menu.SettingsPop = Gui("SettingsPop", 0.08f, -0.3f, 600, 300, 0);
		menu.moreGamesCamera = Obj("moreGamesCamera", Vector3.zero);
		menu.newMgPoses = new Vector3[] { new Vector3(0, 0, 0), new Vector3(0, -2, 0) };
		// moreGames is a raycastable box button rather than a GUITexture, and carries
		// moregamesBtn.
		Button("moreGames", 2.4f, 4.6f).AddComponent<moregamesBtn>();
	}

	static void LoadingScene()
	{
		MainCamera(new Vector3(0, 0, -10));
		// Loading.loadImg receives the GameObject of a 288 by 100 GUITexture, not the component.
		Obj("Loading", Vector3.zero).AddComponent<Loading>().loadImg = Gui("loadImg", 0.3f, 0.4f, 288, 100).gameObject;
	}

	static void GameMode()
	{
		MainCamera(new Vector3(0, 0, -10));
		MultiSetup setup = Obj("MultiSetup", Vector3.zero).AddComponent<MultiSetup>();
		Button("singlePlayer", 0, 3);
		Button("quickRun", 0, 1.5f);
		Button("runWithFriends", 0, 0);
		Button("runWithFriends4", 0, -1.5f);
		Button("invitations", 0, -3);
		Button("back", -2.4f, -4.6f);
		// profilePop is created active so that its profileClose child can be attached under it.
		// Deactivating the popup afterwards hides the child with it.
		setup.profilePop = Obj("profilePop", new Vector3(0, 0, -1));
		Button("profileClose", 2.4f, 4.6f, setup.profilePop);
		setup.profilePop.SetActive(false);
	}

	static void CharacterSelect()
	{
		MainCamera(new Vector3(0, 0, -10));
		characterSelectioNEW select = Obj("characterSelection", Vector3.zero).AddComponent<characterSelectioNEW>();
		// The character buttons are named Player1 to Player3, like the runner resources.
		// characterSelectioNEW copies the tapped name into charSelected and bikeToLoad.
		select.characters = new GameObject[] { Button("Player1", -2, 1), Button("Player2", 0, 1), Button("Player3", 2, 1) };
		// prices runs parallel to characters. Player1 costs 0, and isUnlocked always accepts index
		// 0. Buying Player2 with 250 coins stores 50 and sets Char2Unlocked to "true".
		select.prices = new int[] { 0, 200, 500 };
		select.playOrBuy = Button("playOrBuy", 0, -3);
	}

	static void TryAgain()
	{
		MainCamera(new Vector3(0, 0, -10));
		levelFail fail = Obj("levelFail", Vector3.zero).AddComponent<levelFail>();
		fail.highTxt = Mesh("highTxt", 0, 3.5f);
		fail.Distance = Mesh("Distance", 0, 2.5f);
		fail.Coins = Mesh("Coins", 0, 1.5f);
		fail.title = Obj("title", new Vector3(0, 4.5f, 0));
		fail.title.AddComponent<Renderer>();
		fail.Blank = Obj("Blank", new Vector3(0, 0, 5));
		fail.mg = Button("mg", 2, -1);
		// allElements holds the five action buttons plus the four share buttons, nine in all. mg
		// is wired separately and is not among them.
		List<GameObject> buttons = new List<GameObject> { Button("replay", 0, -1), Button("home", -2, -1), Button("achievs", -2, -2.6f), Button("LB", 0, -2.6f), Button("linktoRunrun2", 2, -2.6f) };
		string[] shares = { "Whatsapp", "TWi", "Mess", "FbShare" };
		// Share buttons step 1.6 apart starting at -2.4: Whatsapp at -2.4, TWi at -0.8, Mess at
		// 0.8 and FbShare at 2.4, all at y -4.2.
		for (int i = 0; i < shares.Length; i++) buttons.Add(Button(shares[i], -2.4f + 1.6f * i, -4.2f));
		fail.allElements = buttons.ToArray();
	}

	/// <summary>A runner prefab: both scripts (LoopTrackCs enables one), the body and the child collider.</summary>
	static GameObject Runner(string name)
	{
		GameObject root = Obj(name, Vector3.zero);
		root.tag = "MainPlayer";
		// The body's box collider is on the child myplayer. Because of this Rigidbody on the root,
		// Unity treats that collider as part of the root's rigidbody.
		root.AddComponent<Rigidbody>();
		Animator anim = root.AddComponent<Animator>();
		root.AddComponent<AudioSource>();
		GameObject body = Box("myplayer", Vector3.zero, new Vector3(2, 1.8f, 2), false, "Untagged", root);
		GameObject arrow = Obj("arrow", new Vector3(0, 3, 0), root);
		GameObject pic = Obj("myttpic", Vector3.zero, root);
		// Lane x positions -10, 0 and 10 match the coin row at -10, the obstacles at 0 and 10, and
		// the moving obstacle's waypoints at -10 and 10.
		float[] lanes = { -10, 0, 10 };
		PlyerMStright player = root.AddComponent<PlyerMStright>();
		player.myplayer = body; player.anim = anim; player.myttpic = pic; player.playerArrow = arrow;
		player.myPlayerPos = lanes; player.StopRun = false;
		player.fallClip = new AudioClip(); player.coinClip = new AudioClip(); player.jumpClip = new AudioClip();
		player.slideClip = new AudioClip(); player.magnetClip = new AudioClip();
		// Opponent gets the same body, animator, picture, arrow and lanes as PlyerMStright and
		// starts disabled. One prefab can therefore act as the local runner or as an opponent.
		Opponent opponent = root.AddComponent<Opponent>();
		opponent.myplayer = body; opponent.anim = anim; opponent.myttpic = pic; opponent.opponentArrow = arrow;
		opponent.myPlayerPos = lanes; opponent.enabled = false;
		return root;
	}

	/// <summary>One track segment: ground, a start point, eight themes, booster places and coins.</summary>
	static GameObject Segment(string name, float z, out GameObject[] themes, out Transform[] places)
	{
		GameObject seg = Obj(name, new Vector3(0, 0, z));
		// The ground is centred half a length past z, so it covers z to z + 434. For track2 at z
		// 434, that is 434 to 868.
		Box("Ground", new Vector3(0, -0.5f, z + TrackLength / 2), new Vector3(34, 1, TrackLength), false, "Ground", seg);
		// The startPoint trigger sits 8 units into the segment and spans nearly the full 34-unit
		// width of the ground.
		Box("startPoint", new Vector3(0, 1, z + 8), new Vector3(30, 4, 6), true, "startPoint", seg);
		themes = new GameObject[8];
		places = new Transform[8];
		for (int i = 0; i < 8; i++)
		{
			themes[i] = Obj("theme" + i, new Vector3(0, 0, z), seg);
			// The themes all sit at the segment origin. Booster places step 10 apart from z + 150,
			// so for i from 0 to 7 they run from z + 150 to z + 220.
			places[i] = Obj("boosterPlace" + i, new Vector3(0, 1, z + 150 + 10 * i), seg).transform;
		}
		// Box005 is the only object placed under a theme (theme3), in the right lane near the
		// segment's end.
		Box("Box005", new Vector3(10, 1, z + 380), new Vector3(4, 3, 2), false, "Untagged", themes[3]);
		// Five Coin triggers lie in the left lane at z + 60, 75, 90, 105 and 120.
		for (int c = 0; c < 5; c++) Box("coin", new Vector3(-10, 1, z + 60 + 15 * c), new Vector3(1, 1, 1), true, "Coin", seg);
		return seg;
	}

	static void Game()
	{
		GameObject track = Obj("LoopTrack", Vector3.zero);
		LoopTrackCs loop = track.AddComponent<LoopTrackCs>();
		GameObject[] themes1, themes2;
		Transform[] places1, places2;
		loop.TrackGroup2 = new GameObject[] { Segment("track1", 0, out themes1, out places1), Segment("track2", TrackLength, out themes2, out places2) };
		// keyPlaces reuses the boosterPlaces array, so both fields refer to the same eight
		// transforms.
		loop.track1 = new LoopTrackCs.Tracks { themes = themes1, boosterPlaces = places1, keyPlaces = places1 };
		loop.track2 = new LoopTrackCs.Tracks { themes = themes2, boosterPlaces = places2, keyPlaces = places2 };
		loop.waterDrops = Obj("waterDrops", Vector3.zero).AddComponent<ParticleEmitter>();
		loop.help1 = Gui("help1", 0.35f, 0.5f, 160, 220, 0);
		loop.help2 = Gui("help2", 0.2f, 0.4f, 240, 170, 0);
		loop.help3 = Gui("help3", 0.5f, 0.4f, 240, 170, 0);
		Gui("miniMapBorder", 0.01f, 0.3f, 20, 300);
		Gui("miniMapPlayer", 0.01f, 0, 20, 20);
		Obj("Directional light", new Vector3(0, 10, 0)).AddComponent<Light>();
		Obj("PlayerPos2", new Vector3(0, 1, 400));
		Obj("PlayerStartPos", new Vector3(0, 1, 10));
		Obj("AJ", Vector3.zero);
		loop.bostertimerrr = Obj("boosterTimer", Vector3.zero);
		// The power-ups start at z -100, behind PlayerStartPos at z 10. Magnet and Key carry tags,
		// while Shield and CoinDoubler are left Untagged and differ only by name.
		loop.powerUps = new GameObject[] { Box("Magnet", new Vector3(0, 1, -100), Vector3.one * 2, true, "Magnet"), Box("Shield", new Vector3(0, 1, -100), Vector3.one * 2, true),
			Box("CoinDoubler", new Vector3(0, 1, -100), Vector3.one * 2, true), Box("Key", new Vector3(0, 1, -100), Vector3.one * 2, true, "Key") };
		for (int i = 0; i < 4; i++)
		{
			// Obstacles alternate between lanes x 0, 10, 0, 10 at z 300, 550, 800 and 1050. Their
			// kinematic rigidbodies keep physics from moving them.
			GameObject obstacle = Box("obstacle" + i, new Vector3(i % 2 == 0 ? 0 : 10, 1, 300 + 250 * i), new Vector3(6, 3, 2), true, "Obstacle");
			obstacle.AddComponent<Rigidbody>().isKinematic = true;
			obstacle.AddComponent<Obstacle>();
		}
		Box("slideObstacle", new Vector3(0, 2, 600), new Vector3(6, 2, 2), true, "SlideObstacle");
		GameObject booster = Box("booster", new Vector3(15, 1, 700), Vector3.one * 2, true);
		booster.AddComponent<Rigidbody>().isKinematic = true;
		booster.AddComponent<Booster>();
		loop.booster = booster;
		GameObject coins = Obj("coinGroup", new Vector3(10, 1, 500));
		GameObject coinCheck = Box("coinCheck", new Vector3(10, 1, 500), Vector3.one * 3, true, "Untagged", coins);
		coinCheck.AddComponent<Rigidbody>().isKinematic = true;
		coinCheck.AddComponent<CoinCheck>();
		// The Fluid-tagged water lies in lane x 10 under coinGroup, from z 495 to 515.
		Box("water", new Vector3(10, 0, 505), new Vector3(10, 1, 20), true, "Fluid");
		GameObject mover = Box("movingObstacle", new Vector3(-10, 1, 1200), new Vector3(4, 3, 2), true, "Obstacle");
		// The waypoints are root objects, not children of the mover, so they stay fixed while it
		// moves. The obstacle starts on waypointA.
		mover.AddComponent<MovingObstacle>().waypoints = new Transform[] { Obj("waypointA", new Vector3(-10, 1, 1200)).transform, Obj("waypointB", new Vector3(10, 1, 1200)).transform };
		mover.GetComponent<MovingObstacle>().loop = true;
		GameObject smash = Box("smashBox", new Vector3(0, 8, 1500), new Vector3(4, 4, 4), true, "Obstacle");
		Obj("SmashBoxAttacher", new Vector3(0, 12, 1500), smash);
		// yCenter 8 equals the smash box's starting height.
		smash.AddComponent<pingPong2>().yCenter = 8;
		// MenuPage.isSinglePlayer is read when Game is built, so the TheEnd trigger exists only in
		// a race. It sits at z 8400, before the end camera spot at 8430 and the rank spots at
		// 8450.
		if (!MenuPage.isSinglePlayer) Box("TheEnd", new Vector3(0, 1, 8400), new Vector3(34, 6, 2), true, "TheEnd");

		GameObject cam = MainCamera(new Vector3(0, 6, 0));
		SmoothFollowCs follow = cam.AddComponent<SmoothFollowCs>();
		follow._distance = Text("distance", 0.5f, 0.95f);
		follow._distance2 = Text("distance2", 0.8f, 0.95f);
		follow.dropsEffect = Obj("dropsEffect", Vector3.zero);
		follow.dropsEffect.AddComponent<ParticleSystem>();
		follow.magnetIcon = Gui("magnetIcon", 0, 0, 60, 60).gameObject;
		follow.endParticle = Obj("endParticle", new Vector3(0, 2, 8450));
		follow.EndCamPos = Obj("EndCamPos", new Vector3(0, 8, 8430));
		follow.rankspos = new Transform[4];
		// Rank spots run x -6, -2, 2, 6 and y 4, 3, 2, 1 for rank1 to rank4, so first place stands
		// highest.
		for (int i = 0; i < 4; i++) follow.rankspos[i] = Obj("rank" + (i + 1), new Vector3(-6 + 4 * i, 1 + (3 - i), 8450)).transform;

		GameObject hud = Obj("Gui_PlayArea", Vector3.zero);
		Gui_PlayArea gui = hud.AddComponent<Gui_PlayArea>();
		gui.coinsText = Text("coins", 0.1f, 0.95f);
		gui.oppCoinsText = Text("oppCoins", 0.1f, 0.9f);
		gui.doublerTimeText = Text("doublerTime", 0.5f, 0.85f);
		// The doubler text, shield effect and doubler effect start inactive. Gui_PlayArea turns
		// the text on in CoinDoublerTimer and the doubler effect on in coinDoublerEffect.
		gui.doublerTimeText.gameObject.SetActive(false);
		gui.shieldEffect = Gui("shieldEffect", 0.4f, 0.8f, 80, 80).gameObject;
		gui.shieldEffect.SetActive(false);
		gui.doublerEffect = Gui("doublerEffect", 0.45f, 0.75f, 60, 60).gameObject;
		gui.doublerEffect.SetActive(false);
		gui.pauseBtn = Gui("pauseBtn", 0.85f, 0.9f, 90, 90);
		GameObject pause = Obj("pauseScreen", Vector3.zero);
		pause.AddComponent<pauseScreen>();
		foreach (string button in new[] { "reset", "mute", "home", "Tgame", "closebutton" })
			Gui(button, 0, 0, 90, 90, 1, pause).transform.position = Vector3.zero;
		pause.SetActive(false);
		gui.pauseScreenObj = pause;
	}
}
