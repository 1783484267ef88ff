// The example's part of Unity's editor: the Resources assets, and the five scenes with the objects
// and inspector values that the scripts look up, use or are given, and the buttons' wiring.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>Registers the assets and the scene builder; the player and the tests start here.</summary>
	public static void Setup ()
	{
		foreach (CubeType type in Enum.GetValues<CubeType> ())
		{
			// Prefab names follow the type: "Cube" plus its enum name, such as "CubeRed", with
			// Broken as plain "Cube" and Player as "Sphere". Every type up to Broken in enum order
			// gets the BoardPiece tag.
			var cube = Make (type == CubeType.Broken ? "Cube" : type == CubeType.Player ? "Sphere" : "Cube" + type, tag: type <= CubeType.Broken ? "BoardPiece" : "Untagged");
			cube.AddComponent<Cube> ().Type = type;
			if (type == CubeType.Player)
			{
				Add<Animation> ("Body", cube);
				Add<ParticleSystem> ("Zzz", cube);
			}
			// Registering takes the prefab and its children out of the live scene, so they are
			// found only as assets.
			Engine.Register (cube.name, cube);
		}
		var terrain = Make ("terrain", tag: "BoardTile");
		// grass is not registered, so Asset alone takes it out of the scene; it is reached only
		// through nextTile.
		terrain.AddComponent<terrainScript> ().nextTile = Engine.Asset (Make ("grass"));
		Engine.Register ("terrain", terrain);
		// A missing levels.txt throws here, before Main's loop and its catch.
		Engine.Register ("levels", new TextAsset (File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Resources", "levels.txt"))));
		// LoadScene calls this on every load, so Setup has to run before Engine.Boot.
		Engine.Builder = Build;
	}

	static void Build (int scene)
	{
		// Scene numbers: 0 loader, 1 menu, 2 level, 3 story, 4 map; any other number builds an
		// empty scene.
		switch (scene)
		{
			case 0:
				Add<loadingScript> ("Loader").items = new[] { Make ("Splash", active: false), Make ("LoadingText", active: false), Make ("LoadingIcon", active: false) };
				break;
			case 1:
				Menu ();
				break;
			case 2:
				Level ();
				break;
			case 3:
				GameManager ();
				Camera ();
				var skip = Make ("Skip", active: false);
				var first = Add<storyScript> ("cinematic_texture");
				first.skip = skip;
				Add<storyScript> ("story_2").skip = skip;
				// Both story scripts share the Skip object, but its button calls only the first
				// one's EndStory.
				skip.AddComponent<Button> ().onClick.AddListener (first.EndStory);
				break;
			case 4:
				Map ();
				break;
		}
	}

	static void Menu ()
	{
		GameManager ();
		var menu = Camera ().AddComponent<menuscript> ();
		menu.DayLight = Add<Light> ("Sun");
		menu.DaySky = new Material { name = "DaySky" };
		var ready = Add<Text> ("ReadySign", active: false);
		ready.text = "Press any key";
		ready.gameObject.AddComponent<blinkText> ();
		menu.readySign = ready.gameObject;
		Add<clouds> ("Cloud").transform.position = new Vector3 (-20, 0, 30);

		menu.mainMenu = Panel ("MainMenu");
		Button ("Play", menu.mainMenu, menu.Play);
		Button ("Options", menu.mainMenu, menu.Options);
		Button ("Credits", menu.mainMenu, menu.Credits);
		Button ("Rank", menu.mainMenu, menu.ShowRank);
		menu.GPlay = Button ("GP", menu.mainMenu, menu.GP).AddComponent<Image> ();
		Button ("Achievements", menu.mainMenu, menu.Achievements);

		var options = menu.optionsMenu = Panel ("OptionsMenu");
		menu.soundControllers = new[] { Add<Slider> ("Music", options), Add<Slider> ("Sound", options) };
		menu.stepControl = Add<Toggle> ("Step", options);
		menu.videoText = Add<Text> ("Quality", options);
		Button ("QualityUp", options, menu.GreaterQuality);
		Button ("QualityDown", options, menu.LowerQuality);
		Button ("Back", options, menu.Back);

		menu.toggleQuit = Make ("QuitPrompt");
		// The quit prompt stays active and is hidden by a zero scale instead.
		menu.toggleQuit.transform.localScale = Vector3.zero;
		Button ("Yes", menu.toggleQuit, menu.YesQuit);
		Button ("No", menu.toggleQuit, menu.NoQuit);

		var credits = Make ("Credits");
		var roll = Add<Text> ("Roll", credits);
		roll.text = "A game by its makers";
		roll.gameObject.AddComponent<creditsRoll> ();
		// The credits leave the scene as a prefab right after being built.
		menu.credits = Engine.Asset (credits);
	}

	static void Level ()
	{
		GameManager ();
		Camera ();
		var controller = Add<LevelController> ("LevelController");
		controller.scoreText = Add<Text> ("Score");
		controller.timeText = Add<Text> ("Time");
		controller.warningSign = Make ("WarningSign", active: false);
		controller.winPanel = Make ("WinPanel", active: false);
		controller.winScore = Add<Text> ("WinScore", controller.winPanel);
		// Star1 to Star3 start inactive under the win panel; SaveWin turns on the first ones, one
		// per star earned.
		controller.winStars = Enumerable.Range (1, 3).Select (i => Make ("Star" + i, controller.winPanel, false)).ToArray ();
		controller.losePanel = Make ("LosePanel", active: false);
		// The arrows carry ButtonEvents only and no Button, so the click command leaves them
		// alone.
		foreach (string arrow in new[] { "arrowLeft", "arrowRight", "arrowUp", "arrowDown" })
		{
			Add<ButtonEvents> (arrow);
		}
		controller.undoButton = Button ("Undo", null, controller.Undo);
		Button ("Pause", null, controller.Pause);
		Button ("Replay", null, controller.Replay);
		Button ("Back", null, controller.Back);
		// One tree for each type from Red up to but not including Broken, at x = -1 and z equal to
		// the type's number.
		for (var type = CubeType.Red; type < CubeType.Broken; type++)
		{
			var t = Add<tree> ("Tree" + type);
			t.gameObject.tag = "Tree";
			t.Type = type;
			t.transform.position = new Vector3 (-1, 0, (int)type);
		}
	}

	static void Map ()
	{
		GameManager ();
		var map = Camera ().AddComponent<LevelSelector> ();
		map.Score = Add<Text> ("Score");
		map.Soul = Add<Text> ("Soul");
		map.part2 = Make ("Part2", active: false);
		// Levels form a grid five wide, with the column and row taken from n - 1: x = -8 + 4 times
		// the column and z = 5.5 - 3 times the row. Level 7 gives column 1 and row 1, so it sits
		// at (-4, 0, 2.5).
		for (int n = 1; n <= 40; n++)
		{
			// A C# for loop has one n for all its iterations, so each lambda needs its own copy;
			// without it every button would select 41.
			int level = n;
			var position = new Vector3 (-8 + (n - 1) % 5 * 4, 0, 5.5f - (n - 1) / 5 * 3);
			var button = Button (n.ToString (), null, () => map.Selecta (level));
			button.AddComponent<levelsScript> ();
			button.transform.position = position;
			Make ("Label", button);
			// Each level also gets a root marker at the same spot, holding Name, Lock and three
			// inactive stars under Stars.
			var marker = Make ("Level " + n);
			marker.transform.position = position;
			Make ("Name", marker);
			var stars = Make ("Stars", marker);
			Make ("Lock", marker);
			for (int i = 1; i <= 3; i++)
			{
				Make ("Star" + i, stars, false);
			}
		}
		Button ("Back", null, map.Back);
		Button ("Story1", null, map.ReplayStory1);
		Button ("Story2", null, map.ReplayStory2);
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject (name) { tag = tag };
		g.transform.parent = parent?.transform;
		g.SetActive (active);
		return g;
	}

	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new () =>
		Make (name, parent, active).AddComponent<T> ();

	static GameObject Button (string name, GameObject parent, UnityAction action)
	{
		var button = Add<Button> (name, parent);
		button.onClick.AddListener (action);
		return button.gameObject;
	}

	/// <summary>A menu panel, hidden by its Animator's "hide" flag until it is shown.</summary>
	static GameObject Panel (string name)
	{
		var panel = Make (name, active: false);
		panel.AddComponent<Animator> ().SetBool ("hide", true);
		return panel;
	}

	static GameObject Camera ()
	{
		var camera = Make ("Main Camera", tag: "MainCamera");
		camera.AddComponent<Camera> ();
		return camera;
	}

	static void GameManager ()
	{
		var game = Add<Game> ("GameManager");
		// Seven clips, music0 to music6, so PlayMusicClip takes indexes 0 to 6.
		game.musicClips = Enumerable.Range (0, 7).Select (i => new AudioClip ("music" + i)).ToArray ();
		game.buttonSound = new AudioClip ("button");
		// MusicSource is added first, so it is child 0, the one Game.PlayMusicClip reads; swapping
		// these two lines would put the music on AmbienceSource.
		Add<AudioSource> ("MusicSource", game.gameObject);
		Add<AudioSource> ("AmbienceSource", game.gameObject);
	}
}
