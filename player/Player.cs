// The example that does Unity's part: it sets the scenes up, boots scene 0 (or the scene given) as
// the editor's Play button would, and takes one typed command a line until the input ends or the
// game quits. Preferences are loaded from playerprefs.txt at start and saved to it at the end.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
	public static void Main (string[] args)
	{
		PlayerPrefs.Load ("playerprefs.txt");
		Scenes.Setup ();
		// Boot builds the scene without running a frame, so its scripts wake on the first command
		// that ends in one; a non-numeric argument throws outside the catch.
		Engine.Boot (args.Length > 0 ? int.Parse (args[0]) : 0);
		string line;
		while (!Engine.Stopped && (line = Console.ReadLine ()) != null)
		{
			// A failing command prints its message and skips the frame at the end of Run; the loop
			// then goes on.
			try
			{
				Run (line);
			}
			catch (Exception e)
			{
				Console.WriteLine (e.Message);
			}
		}
		PlayerPrefs.Save ();
	}

	/// <summary>Runs one command; each input lasts one frame.</summary>
	public static void Run (string command)
	{
		// The name is all words after the first, joined by one space, so "press Main   Camera"
		// gives "Main Camera"; a lone word gives null, and an empty line reaches the help text.
		string[] words = command.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string name = words.Length > 1 ? string.Join (" ", words.Skip (1)) : null;
		switch (words.FirstOrDefault ())
		{
			case "wait":
				// At 0.02 s a frame, "wait 1" runs 50 frames, and no extra frame follows.
				Engine.Run (float.Parse (name));
				return;
			case "key":
				// Engine.Frame clears these inputs at the end of the frame run below, so only that
				// one frame sees each of them.
				Input.anyKey = true;
				break;
			case "cancel":
				Input.buttonDown = "Cancel";
				break;
			case "touch":
				Input.touches = new[] { new Touch { deltaPosition = new Vector2 (float.Parse (words[1]), float.Parse (words[2])) } };
				break;
			case "press":
			case "release":
				var pointer = new PointerEventData { pointerCurrentRaycast = new RaycastResult { gameObject = Find (name) } };
				foreach (Component c in pointer.pointerCurrentRaycast.gameObject.components)
				{
					if (words[0] == "press")
					{
						(c as IPointerDownHandler)?.OnPointerDown (pointer);
					}
					else
					{
						(c as IPointerUpHandler)?.OnPointerUp (pointer);
					}
				}
				break;
			case "click":
				// Unlike Find, GameObject.Find sees only active objects; a missing object, a
				// missing Button or a disabled Button is ignored, and a frame still runs.
				var button = GameObject.Find (name)?.GetComponent<Button> ();
				if (button != null && button.enabled)
				{
					button.onClick.Invoke ();
				}
				break;
			case "slide":
				Find (words[1]).GetComponent<Slider> ().value = float.Parse (words[2]);
				break;
			case "toggle":
				var toggle = Find (name).GetComponent<Toggle> ();
				toggle.isOn = !toggle.isOn;
				break;
			case "show":
				// With no name this prints each root object's tree; with a name it prints each
				// object of that name, wherever it sits. No frame runs.
				foreach (GameObject g in Engine.Objects.Where (g => name == null ? g.transform.parent == null : g.name == name).ToArray ())
				{
					Show (g, "");
				}
				if (name == null && Application.loadedLevel == 2)
				{
					ShowBoard (LevelController.level);
				}
				return;
			case "prefs":
				foreach (var p in PlayerPrefs.All)
				{
					Console.WriteLine (p.Key + " = " + p.Value);
				}
				return;
			default:
				Console.WriteLine ("commands: wait S, key, cancel, touch DX DY, press NAME, release NAME, click NAME, slide NAME VALUE, toggle NAME, show [NAME], prefs");
				return;
		}
		Engine.Frame ();
	}

	static GameObject Find (string name) =>
		Engine.Objects.FirstOrDefault (g => g.name == name) ?? throw new ArgumentException ("no object " + name);

	static void Show (GameObject g, string indent)
	{
		var shown = g.components.Select (Describe).Where (d => d != null);
		// Only activeSelf is checked, so an active child of an inactive parent is not marked.
		Console.WriteLine (indent + g.name + (g.activeSelf ? "" : " (inactive)") + (shown.Any () ? ": " + string.Join (", ", shown) : ""));
		foreach (Transform child in g.transform.children)
		{
			Show (child.gameObject, indent + "  ");
		}
	}

	/// <summary>
	/// Other component types, such as Transform or game scripts, give null and are left out of the
	/// line.
	/// </summary>
	static string Describe (Component c) => c switch
	{
		Text t => $"text \"{t.text}\" {t.color}",
		Image i => $"colour {i.color}",
		Slider s => $"slider {s.value}",
		Toggle t => $"toggle {(t.isOn ? "on" : "off")}",
		Button b => b.enabled ? "button enabled" : "button disabled",
		Animator a => "animator " + string.Join (" ", a.flags.Select (f => f.Key + "=" + f.Value)),
		AudioSource a => $"audio {a.clip?.name ?? "none"} volume {a.volume}",
		Camera cam => $"field of view {cam.fieldOfView:F1}",
		Light l => $"light {l.intensity:F2}",
		_ => null
	};

	/// <summary>The board, row y = 0 first, in the level file's letters with @ for the sheep.</summary>
	static void ShowBoard (LevelGrid level)
	{
		for (int y = 0; y < level.y; y++)
		{
			char[] row = new char[level.x];
			for (int x = 0; x < level.x; x++)
			{
				GameObject cell = level.instancesMatrix[x, y];
				// A cell with an object shows that cube's own Type rather than the matrix value.
				CubeType type = cell == null ? level.matrix[x, y] : cell.GetComponent<Cube> ().Type;
				row[x] = type == CubeType.Player ? '.' : LevelController.Letters[(int)type];
			}
			// The sheep's rounded x and z are its column and row: at (2, 0, 3.4) it is drawn as @
			// in column 2 of row 3.
			if (level.Player != null && Mathf.RoundToInt (level.Player.transform.position.z) == y)
			{
				row[Mathf.RoundToInt (level.Player.transform.position.x)] = '@';
			}
			Console.WriteLine (new string (row));
		}
		Console.WriteLine ($"score {level.Score}, {(int)level.LevelTimer} seconds left");
	}
}
