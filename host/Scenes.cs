/*
 * Register fills the engine's scene list, and the Engine runs one builder when it loads that
 * scene. The helpers below make named objects, GUI textures, labels, boxes and scripts with their
 * inspector fields filled in. Level also hands prefabs to Engine.AddAsset, which takes them out of
 * the scene's objects so that only Resources.Load can reach them.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's scenes in build order. Each holds the objects, names, tags, textures (blank placeholders) and
/// inspector fields that its scripts use. GUI positions are in screen units (0..1, origin bottom left).
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Clearing first keeps the build indices starting at zero when Register runs again, so
		// Engine.Load(0) in Program still opens the loading scene.
		Engine.ClearScenes();
		Engine.AddScene("loading", Loading);
		Engine.AddScene("menu", MenuScene);
		Engine.AddScene("characterselection", CharacterScene);
		Engine.AddScene("boardselection", BoardScene);
		Engine.AddScene("levelselection", LevelSelectionScene);
		Engine.AddScene("store", StoreScene);
		// The ten level scenes, indices 6 to 15, share the one Level builder and differ only in
		// name.
		for (int i = 1; i <= 10; i++)
			Engine.AddScene("level" + i, Level);
	}

	/// <summary>
	/// With parent null, parent?.transform passes null and the object sits at the root of the
	/// scene.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	static Texture Tex(string name) => new Texture { name = name };
	static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>
	/// Without a texture argument each GUI gets a blank texture named after the object; its
	/// pixelInset is zero until GUIUtils.FindAndFit sizes it.
	/// </summary>
	static GUITexture Gui(string name, float x, float y, GameObject parent = null, Texture texture = null)
	{
		var gui = Obj(name, x, y, 0, parent).AddComponent<GUITexture>();
		gui.texture = texture ?? Tex(name);
		return gui;
	}

	static GUIText Text(string name, float x, float y, GameObject parent = null) => Obj(name, x, y, 0, parent).AddComponent<GUIText>();

	static TextMesh Label(GameObject o, string text)
	{
		var mesh = o.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	/// <summary>A script on its own object, with the AudioSource its sounds play through.</summary>
	static T Script<T>(GameObject o) where T : Component, new()
	{
		// Every script made here gets its own AudioSource on the same object.
		o.AddComponent<AudioSource>();
		return o.AddComponent<T>();
	}

	static GameObject Box(GameObject o, float width, float height, float depth, bool trigger)
	{
		// The box is centred on the object's position; a moving CharacterController sends
		// OnTrigger messages for trigger boxes and OnControllerColliderHit for solid ones.
		var box = o.AddComponent<Collider>();
		box.size = new Vector3(width, height, depth);
		box.isTrigger = trigger;
		return o;
	}

	static void Loading()
	{
		var page = Obj("Loadingpage").AddComponent<Loadingpage>();
		Gui("title", .5f, .7f);
		Gui("loading", .5f, .4f);
		// The bar starts with zero width in x.
		Obj("bar", .5f, .3f).transform.localScale = new Vector3(0, 1, 1);
		page.count = Label(Obj("count", .5f, .25f), "0%");
	}

	static void MenuScene()
	{
		var camera = Obj("Main Camera", tag: "MainCamera");
		camera.AddComponent<Camera>();
		var menu = Script<Menu>(camera);
		menu.playsound = Clip("playsound");
		menu.soundon = Tex("soundon");
		menu.soundoff = Tex("soundoff");
		menu.menu = Obj("menu");
		Gui("title", .5f, .85f, menu.menu);
		Gui("bg_board", .5f, .65f, menu.menu);
		Gui("play", .5f, .5f, menu.menu);
		Gui("store", .5f, .35f, menu.menu);
		Gui("leaderboard", .2f, .2f, menu.menu);
		Gui("achievement", .4f, .2f, menu.menu);
		Gui("moregames", .6f, .2f, menu.menu);
		Gui("settings", .8f, .2f, menu.menu);
		menu.settingsobj = Obj("settingsobj");
		Gui("settingsbg", .5f, .5f, menu.settingsobj);
		// The sound button starts with the same texture object assigned to menu.soundon.
		Gui("soundbutton", .5f, .55f, menu.settingsobj, menu.soundon);
		Gui("smoregames", .5f, .4f, menu.settingsobj);
		Gui("sclose", .8f, .7f, menu.settingsobj);
		// black sits outside both menu and settingsobj, so switching either group off leaves it in
		// place.
		Gui("black", .5f, .5f);
	}

	static void CharacterScene()
	{
		var selection = Obj("CharacterSelection").AddComponent<CharacterSelection>();
		// Three labelled skaters at z 5; this count is the upper bound CharacterSelection checks
		// against players.Length.
		selection.players = Enumerable.Range(1, 3).Select(i => Label(Obj("player" + i, 0, 0, 5), "skater " + i).gameObject).ToArray();
		Gui("left", .15f, .3f);
		Gui("right", .85f, .3f);
		Gui("back", .15f, .08f);
		Gui("play_btn", .5f, .15f);
	}

	static void BoardScene()
	{
		var selection = Script<BoardSelection>(Obj("BoardSelection"));
		selection.swipesound = Clip("swipesound");
		selection.play = Tex("play");
		selection.buy = Tex("buy");
		selection.dboard = Obj("dboard", 0, 0, 5);
		selection.Boards = Enumerable.Range(1, 10).Select(i => Obj("board" + i, parent: selection.dboard)).ToArray();
		selection.names = Enumerable.Range(1, 10).Select(i => Label(Obj("name" + i, .5f, .6f), "board " + i).gameObject).ToArray();
		// Starting at 1 hides every board and name but the first, so board1 and its name show when
		// the scene opens.
		for (int i = 1; i < 10; i++)
		{
			selection.Boards[i].SetActive(false);
			selection.names[i].SetActive(false);
		}
		Gui("plus", .85f, .92f);
		Gui("coins", .6f, .92f);
		Text("coinstext", .7f, .92f);
		Gui("left", .15f, .4f);
		Gui("right", .85f, .4f);
		Gui("back", .15f, .08f);
		Gui("play_btn", .5f, .15f, null, selection.play);
		// buy1 to buy10 all sit at the same spot, each with its own price texture.
		for (int i = 1; i <= 10; i++)
			Gui("buy" + i, .5f, .3f, null, Tex("price" + i));
	}

	static void LevelSelectionScene()
	{
		var selection = Script<LevelSelection>(Obj("LevelSelection"));
		selection.swipesound = Clip("swipesound");
		selection.levels = Obj("levels");
		// Three pages a screen wide: levels 1-4, 5-7 and 8-10.
		float[] x = { .2f, .4f, .6f, .8f, 1.25f, 1.5f, 1.75f, 2.25f, 2.5f, 2.75f };
		for (int i = 1; i <= 10; i++)
		{
			// An x above 1 puts levels 5 to 10 past the right edge, so Program reports them off
			// the screen until the levels parent moves.
			Gui("level" + i, x[i - 1], .5f, selection.levels);
			// Level 1 has no lock textures; for 2 to 10 the public fields lock2..unlock10 are
			// filled by name, and a missing field makes GetField return null so SetValue throws.
			if (i > 1)
				foreach (var state in new[] { "lock", "unlock" })
					typeof(LevelSelection).GetField(state + i).SetValue(selection, Tex(state + i));
		}
		Gui("plus", .85f, .92f);
		Gui("coins", .6f, .92f);
		Text("coinstext", .7f, .92f);
		Gui("left", .1f, .3f);
		Gui("right", .9f, .3f);
		Gui("play_btn", .5f, .1f);
	}

	static void StoreScene()
	{
		Obj("Store").AddComponent<Store>();
		Gui("store_bg", .5f, .5f);
		for (int i = 1; i <= 6; i++)
		{
			// Six rows downward: i = 1 gives y .75 and i = 6 gives y .25.
			Gui("coins" + i, .3f, .85f - i * .1f);
			Gui("buy_btn" + i, .7f, .85f - i * .1f);
		}
		Gui("moregames", .3f, .1f);
		Gui("home", .7f, .1f);
	}

	/// <summary>One street piece, 135 long, tagged level, with an obstacle 100 in unless it is the start piece.</summary>
	static GameObject Piece(string name, float z, float obstacleHeight)
	{
		// The piece's trigger box is 40 wide, 4 high and 2 deep at z; an obstacle height below 1
		// makes a barrier, 1 or more a bar, and 0 none, so .5 gives a barrier and 1.7 a bar.
		var piece = Box(Obj(name, 0, 0, z, null, "level"), 40, 4, 2, true);
		if (obstacleHeight > 0)
			Box(Obj(obstacleHeight < 1 ? "barrier" : "bar", 0, obstacleHeight, 100, piece, "obstacle"), 6, 1, 2, false);
		return piece;
	}

	static void Level()
	{
		// Low barriers (jump) and high bars (slide) on the street the skater runs along z.
		GameObject[] theme1 = { Piece("street1", 0, 0), Piece("street2", 135, .5f) };
		// park2 is placed at z -1000, far behind the start piece.
		GameObject[] theme2 = { Piece("park1", 270, 1.7f), Piece("park2", -1000, .5f) };
		// levelend is a child of street2 at local z 134.
		Box(Obj("levelend", 0, 0, 134, theme1[1], "levelend"), 40, 4, 2, true);

		var coins = Obj("coins");
		// Five coins at z 10, 15, 20, 25 and 30; once the group becomes the coins asset, its Coin
		// scripts leave the objects that Frame updates.
		for (int i = 0; i < 5; i++)
			Box(Obj("coin", 0, .5f, 10 + i * 5, coins, "coin"), 1, 1, 1, true).AddComponent<Coin>();
		Engine.AddAsset("coins", coins);
		// The returned prefab is kept so each player gets a reference to it.
		var magnet = Engine.AddAsset("magnet", Box(Obj("magnet", tag: "magnet"), 2, 2, 2, false));
		var coin2x = Engine.AddAsset("coin2x", Box(Obj("coin2x", tag: "coinmultiplier"), 2, 2, 2, false));
		Engine.AddAsset("coineffect", Obj("coineffect"));

		Gui("tex1", .5f, .6f, null, Tex("swipe up"));
		Gui("tex2", .5f, .6f, null, Tex("swipe down"));
		Gui("start", .5f, .5f, null, Tex("3"));
		// Two trigger boxes at z 110 and 130, tagged after their names.
		GameObject[] swipeobj = { Box(Obj("swipeup", 0, 0, 110, null, "swipeup"), 40, 4, 2, true), Box(Obj("swipedown", 0, 0, 130, null, "swipedown"), 40, 4, 2, true) };

		// Three players are built, each with its own controller, animator, board renderer and
		// script, but they share the swipe triggers, theme arrays and prefabs.
		var players = Enumerable.Range(1, 3).Select(i => Obj("player" + i, tag: "Player")).ToArray();
		foreach (var body in players)
		{
			body.AddComponent<CharacterController>();
			body.AddComponent<Animator>();
			Obj("board", parent: body).AddComponent<Renderer>();
			var player = Script<Player>(body);
			player.swipeobj = swipeobj;
			player.t1 = Tex("3");
			player.t2 = Tex("2");
			player.t3 = Tex("1");
			player.go = Tex("go");
			player.hitsound = Clip("hit");
			player.fallsound = Clip("fall");
			player.coinsound = Clip("coin");
			player.afterjumpsound = Clip("afterjump");
			player.jumpsound = Clip("jump");
			player.slidesound = Clip("slide");
			player.coins = coins;
			player.magnet = magnet;
			player.coin2x = coin2x;
			player.theme1 = theme1;
			player.theme2 = theme2;
		}
		var camera = Obj("Main Camera", 0, 5, -10, null, "MainCamera");
		camera.AddComponent<Camera>();
		// The camera follows players[CharacterSelection.player - 1], so that static must be 1 to 3
		// here or the index throws.
		camera.AddComponent<SmoothFollow2D>().target = players[CharacterSelection.player - 1].transform;

		var characters = Obj("charactersinlevel").AddComponent<charactersinlevel>();
		characters.players = players;
		// Ten board materials named board1 to board10, matching the ten boards of the board
		// screen.
		characters.boardmaterial = Enumerable.Range(1, 10).Select(i => new Material { name = "board" + i }).ToArray();

		Obj("InGameUi").AddComponent<InGameUi>();
		Gui("multiplier", .85f, .85f, null, Tex("2x"));

		var results = Script<Results>(Obj("Results"));
		results.bgsound = Clip("bgsound");
		results.lcsound = Clip("lcsound");
		// The panel waits above the screen and the bottom buttons below it until the results show.
		var panel = Obj("panel", 0, 1);
		Gui("lcbg", .5f, .5f, panel);
		Gui("yourscore", -.5f, .7f, panel);
		Gui("replay", -.5f, .3f, panel);
		Text("totalscore", .5f, .6f, panel);
		Text("levelscore", .5f, .55f, panel);
		Text("dist", .5f, .5f, panel);
		Text("highscoretext", .5f, .45f, panel);
		Gui("share", .2f, -.2f);
		Gui("lhome", .5f, -.2f);
		Gui("moregames", .8f, -.2f);

		// A second runner beside the street, facing back along it, recycles its own pieces behind it.
		var runner = Obj("bgmove", 60);
		// Yaw 180 turns the runner to face back along the street.
		runner.transform.eulerAngles = new Vector3(0, 180, 0);
		runner.AddComponent<CharacterController>();
		var background = runner.AddComponent<bgmove>();
		// The background pieces sit at x 60 beside the street, narrower than street pieces but
		// tagged level like them.
		background.theme1 = new[] { Box(Obj("bgpiece1", 60, 0, 0, null, "level"), 20, 4, 2, true) };
		background.theme2 = new[] { Box(Obj("bgpiece2", 60, 0, -135, null, "level"), 20, 4, 2, true), Box(Obj("bgpiece3", 60, 0, -270, null, "level"), 20, 4, 2, true) };
		// t1 and t2 start as the first piece of each theme.
		background.t1 = background.theme1[0];
		background.t2 = background.theme2[0];
	}
}
