// Does the engine's part: it builds the levels as their scenes would and plays the player's commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Prints the state after loading, then one state printout per input line until standard input
	/// ends.
	/// </summary>
	public static void Main()
	{
		Console.WriteLine(Start());
		for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Command(line));
	}

	/// <summary>
	/// Resets every static the stubs and scripts share, so each call starts a fresh game even
	/// within one process, then loads the first level and returns its printout.
	/// </summary>
	public static string Start()
	{
		PlayerPrefs.prefs.Clear();
		Time.timeScale = 1;
		AudioListener.pause = false;
		AdMediator.asked = 0;
		// A new handler puts shown back to null, so the printout tells whether anything was shown
		// since this start.
		MoreAppsHandler.instance = new MoreAppsHandler();
		var resource = new GameObject("1");
		// The three parts stay inactive and are reachable only through Resources.Load("1"),
		// because the load in the first frame below clears Engine.objects, dropping this object
		// from the scene list while the assets dictionary keeps it.
		for (int i = 0; i < 3; i++) Place("part" + i, resource, active: false);
		Resources.assets["1"] = resource;
		// Index order matters: LoadLevel(0) opens Loading, and name lookups search this list.
		Engine.levels = new List<(string, Action)> { ("Loading", () => Place("loader").AddComponent<loadgame>()), ("Vehicle Selection", () =>
		{
			Place("carTurntable").AddComponent<rotateCar>();
			Place("bikeTurntable", x: 2).AddComponent<rotateObject>();
		}) };
		// Fifteen race levels share one builder, so Level1 and Level15 build identical scenes.
		for (int i = 1; i <= 15; i++) Engine.levels.Add(("Level" + i, Race));
		Engine.levels.Add(("Game Over", () => { }));
		// LoadLevel only marks the index; the level is built at the start of the next Frame.
		Application.LoadLevel(0);
		Engine.Frame();
		return Show();
	}

	// One command a line: pref KEY N, load LEVEL, wait SECONDS, touch OBJECT PHASE, move OBJECT X Y Z.
	public static string Command(string line)
	{
		// Four empty words are appended, so a command with missing arguments reads "" instead of
		// throwing; "move" has at least one real word, so word[4] always exists.
		var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Concat(Enumerable.Repeat("", 4)).ToArray();
		// Everything after the first word, so level names with spaces such as "Vehicle Selection"
		// stay whole.
		var rest = string.Join(" ", word.Skip(1)).Trim();
		var found = GameObject.Find(word[1]);
		var frames = 1;
		switch (word[0])
		{
			// A pref runs no frame, so the printout shows the value before any script reacts to
			// it.
			case "pref" when int.TryParse(word[2], out var value):
				PlayerPrefs.SetInt(word[1], value);
				frames = 0;
				break;
			// An unknown name falls to the default case rather than passing FindIndex's -1 to
			// LoadLevel.
			case "load" when Engine.levels.Any(level => level.name == rest):
				Application.LoadLevel(rest);
				break;
			case "wait" when float.TryParse(rest, out var seconds):
				// Rounded to whole frames of 0.02 s: "wait 0.96" runs 48 frames and "wait 1" runs
				// 50.
				frames = (int)Math.Round(seconds / Engine.frameTime);
				break;
			// The guard covers both patterns, so either command on a missing or inactive object
			// returns before any frame runs.
			case "touch" or "move" when found == null:
				return "no object " + word[1];
			// A phase that is not a TouchPhase name falls to the default case.
			case "touch" when Enum.TryParse(word[2], out TouchPhase phase):
				// The touch takes the object's world x and y, which the stub camera turns into a
				// ray straight through that point.
				Input.touches = new[] { new Touch { position = new Vector2 { x = found.transform.position.x, y = found.transform.position.y }, phase = phase } };
				break;
			case "move" when float.TryParse(word[2], out var x) && float.TryParse(word[3], out var y) && float.TryParse(word[4], out var z):
				found.transform.position = new Vector3(x, y, z);
				break;
			default:
				return "unknown command: " + line;
		}
		// Touches are cleared after the first frame, so one touch command is seen by exactly one
		// frame of Updates however long the run.
		for (; frames > 0; frames--, Input.touches = new Touch[0]) Engine.Frame();
		return Show();
	}

	/// <summary>
	/// Lists only active objects, in creation order; a rotation is shown only when it is not zero,
	/// and each component adds only its text, alpha or last played sound or animation.
	/// </summary>
	static string Show() =>
		$"{Application.loadedLevelName}: timeScale {Time.timeScale}, sound {(AudioListener.pause ? "paused" : "on")}, screen {Screen.orientation}, "
		+ $"sleep {Screen.sleepTimeout}, ads asked {AdMediator.asked}, more apps shown {MoreAppsHandler.instance.shown}\nprefs "
		+ string.Join(", ", PlayerPrefs.prefs.Select(pref => pref.Key + "=" + pref.Value))
		+ string.Concat(Engine.objects.Where(o => o.activeInHierarchy).Select(o => $"\n  {o.name} {o.transform.position}"
			+ (o.transform.rotation.ToString() == "(0, 0, 0)" ? "" : " turned " + o.transform.rotation)
			+ string.Concat(o.components.Select(c => c switch
			{
				TextMesh text => $" text \"{text.text}\"",
				SpriteRenderer sprite => " alpha " + sprite.color.a,
				AudioSource sound when sound.played != null => " sound " + sound.played,
				Animation animation when animation.played != null => " animation " + animation.played,
				_ => ""
			}))));

	// The race level of Level1 to Level15, as its scene holds it.
	static void Race()
	{
		var ui = Place("UICamera");
		var race = ui.AddComponent<touchrace>();
		race.Camra = ui.AddComponent<Camera>();
		ui.AddComponent<AudioSource>();
		race.adio = new AudioClip { name = "gear" };
		// Each button's x is the child count before it is added, so they sit at x 0 to 5 in this
		// order, and pause is child 5.
		foreach (var (name, tag) in new[] { ("race", "race"), ("reverse", "reverse"), ("Gear", ""), ("camera", "cambutton"), ("hs", "hs"), ("pause", "") })
			Button(name, ui, ui.transform.childCount, 0, tag);
		race.pausebutton = ui.transform.GetChild(5);
		race._CountDown = Place("countdown", ui, 0, -2).AddComponent<TextMesh>();
		race._CountDown.text = "3";
		race.head = Place("head", ui, 6).transform;
		race.head.gameObject.AddComponent<Animation>();
		Button("headTab", race.head.gameObject, 0, 1);
		race.pauseBackGround = Place("pauseBackGround", ui, active: false).transform;
		race.pauseDialog = Place("pauseDialog", ui, active: false).transform;
		race.pauseDialog.gameObject.AddComponent<Animation>();
		foreach (var (name, x) in new[] { ("resume", 0), ("restart", 1), ("menu", 2) })
			Button(name, race.pauseDialog.gameObject, x, 2).AddComponent<SpriteRenderer>();
		race.chance = Place("Chance", ui).transform;
		Button("play", race.chance.gameObject, 0, 3, active: false);
		Button("sameLap", race.chance.gameObject, 1, 3, active: false);
		var crash = Place("crash", ui, active: false);
		Place("lapShown", ui, active: false);

		// Built without a parent, at world (0, 10), away from the UI buttons.
		var view = Place("Camera", null, 0, 10);
		view.AddComponent<AudioSource>();
		var follow = view.AddComponent<followhorse>();
		follow.brief = "";
		follow.breff = Place("brief", view).AddComponent<TextMesh>();
		follow.adio = new AudioClip { name = "letter" };
		// The four bikes start inactive at x 12, 14, 16 and 18 and y 5.
		follow.Bikes = Enumerable.Range(1, 4).Select(i => Button("vehicle" + i, null, 10 + 2 * i, 5, "bike", false).transform).ToArray();
		// The car starts at x 20, which is the spot a second chance puts it back to.
		var car = Button("car", null, 20, 0, "car");
		car.AddComponent<MotorControl>();
		follow.targetsArray = new[] { car };
		Place("MYindi", null, 0, 5).AddComponent<followTarget>();
		// The hurdle's trigger box at x 30 overlaps anything moved to x 30: |30 − 30| · 2 = 0 < 1
		// + 1.
		var obstacle = Button("hurdle", null, 30, 0);
		obstacle.GetComponent<Collider>().isTrigger = true;
		obstacle.AddComponent<hurdle>().Crash = crash.transform;
	}

	static GameObject Place(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
	{
		var o = new GameObject(name) { tag = tag };
		// Transform.parent is a plain field, so the child has to be added to the parent's list
		// here as well; childCount and GetChild read only that list.
		o.transform.parent = parent?.transform;
		parent?.transform.children.Add(o.transform);
		o.transform.localPosition = new Vector3(x, y, 0);
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// The collider is what lets a touch's raycast hit the object; objects made by Place alone
	/// cannot be touched.
	/// </summary>
	static GameObject Button(string name, GameObject parent, float x, float y, string tag = "Untagged", bool active = true) =>
		Place(name, parent, x, y, tag, active).AddComponent<Collider>().gameObject;
}
