// Plays the engine's part: builds in code the objects that the game's scenes would hold, runs frames,
// and turns typed commands into the clicks, rides and waits of a player.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using MadLevelManager;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Stands in for Unity's player. Build creates each scene's objects, Step runs frames, and Command
/// turns one typed line into a click, level load, trigger hit, wait or ad outcome.
/// </summary>
public static class Program
{
	// Seconds of one frame.
	const float Dt = 0.25f;
	// The panels, buttons, texts, bikes, levels, rings and arrow that the screen line reports.
	static readonly List<GameObject> shown = new List<GameObject>();
	/// <summary>
	/// The scene's controlling script, set by Build. It stays null in the level-select scene, where
	/// a click has no script to call and throws.
	/// </summary>
	public static MonoBehaviour script;

	public static void Main()
	{
		Start();
		string line;
		// The loop ends at end of input or once Application.Quit sets Engine.quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// Reflection wraps the game's exceptions in a TargetInvocationException, so the inner
			// message is printed; a bad command does not stop the loop.
			try { Command(line); } catch (Exception e) { Console.WriteLine((e.InnerException ?? e).Message); }
			Print();
		}
	}

	public static void Start()
	{
		// This order fixes the build indices: Application.loadedLevel 1 is "Shop", and Print looks
		// names up by that index.
		Engine.scenes = new[] { "MainMenu", "Shop", "MadLevel", "GamePlay" };
		Engine.build = Build;
		// Ten levels all use the GamePlay scene; "Level 3" gets arguments "3". None has extension
		// scenes, so CanContinue stays false.
		MadLevel.levels = Enumerable.Range(1, 10).Select(i => new MadLevelConfiguration { name = "Level " + i, scene = "GamePlay", arguments = i.ToString() }).ToArray();
		// Engine.Start builds MainMenu at once, and Step then runs its first frame so its Start
		// method runs.
		Engine.Start();
		Step();
		Print();
	}

	public static void Command(string line)
	{
		var word = line.Split(' ');
		switch (word[0])
		{
			// The name must exactly match a public parameterless method of the scene script; an
			// unknown name leaves GetMethod null and the call throws.
			case "click": script.GetType().GetMethod(word[1]).Invoke(script, null); break;
			case "level": MadLevel.LoadLevelByName("Level " + word[1]); break;
			case "hit":
				// The shop's static index picks which of the five bikes receives the hit.
				var bike = ((GamePlay)script).Bikes[inappurchase.index];
				// The collider of the first active object with that tag is sent. With no such
				// object the lookup gives null and GetComponent throws.
				bike.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag(word[1]).GetComponent<Collider>());
				break;
			case "wait":
				// Runs S/Dt frames, rounding up: "wait 1" gives 4 frames, "wait 0.3" gives 2.
				// Returning skips the extra frame at the end of Command.
				for (int i = 0; i < float.Parse(word[1]) / Dt; i++) Step();
				return;
			case "ad":
				Advertisement.ready = word[1] != "notready";
				// On an unknown word TryParse sets result to its default, Failed; "notready" ends
				// up Failed as well, and not-ready Show reports Failed anyway.
				Enum.TryParse(word[1], true, out Advertisement.result);
				break;
			default: Console.WriteLine("Commands: click NAME, level N, hit TAG, wait S, ad finished|skipped|failed|notready"); return;
		}
		// One frame after each command, so a scene load it asked for is done before Print.
		Step();
	}

	// Runs a frame, and one more when it loaded a scene, so that the new scene has started.
	static void Step()
	{
		while (Engine.Frame(Dt)) { }
	}

	static void Print()
	{
		var line = Engine.scenes[Application.loadedLevel] + ":";
		// Only objects active in the hierarchy are listed, so hidden panels and the rings of
		// inactive levels are left out.
		foreach (var o in shown.Where(o => o.activeInHierarchy))
		{
			line += " [" + o.name;
			if (o.GetComponent<Text>() != null) line += " " + o.GetComponent<Text>().text;
			if (o.GetComponent<Image>()?.sprite != null) line += " " + o.GetComponent<Image>().sprite.name;
			// The arrow is reported by its forward vector, to two decimals.
			if (o.GetComponent<ArrowScript>() != null) line += " " + o.transform.forward.ToString("0.00", null);
			line += "]";
		}
		line += " Totalscore " + PlayerPrefs.GetInt("Totalscore") + ", time scale " + Time.timeScale;
		Console.WriteLine(script is MainMenu ? line + ", volume " + AudioListener.volume : line);
	}

	/// <summary>
	/// Only objects made here appear on the screen line; the scripts, Sounds and Camera are made
	/// with plain constructors and do not.
	/// </summary>
	static GameObject Show(string name, bool active = true)
	{
		var o = new GameObject(name);
		o.SetActive(active);
		shown.Add(o);
		return o;
	}

	static Text Label(string name)
	{
		return Show(name).AddComponent<Text>();
	}

	static GameObject Child(GameObject parent, string name, string tag, Vector3 position)
	{
		// Rings start hidden and every other tag starts visible; the collider is what "hit" hands
		// to OnTriggerEnter.
		var o = Show(name, tag != "Rings");
		o.tag = tag;
		o.AddComponent<Collider>();
		o.transform.parent = parent?.transform;
		o.transform.position = position;
		return o;
	}

	static void Build(string scene)
	{
		// The list is cleared because the previous scene's objects are gone. The level-select
		// scene matches no branch, so script stays null.
		shown.Clear();
		script = null;
		if (scene == "MainMenu")
		{
			var m = new GameObject("MainMenu").AddComponent<MainMenu>();
			m.exitPanel = Show("Quit prompt");
			m.ratePanel = Show("Rate panel");
			m.volumeBtn = Show("Volume").AddComponent<Button>();
			m.volumeBtn.gameObject.AddComponent<Image>();
			m.otherthings = new[] { Show("Play"), Show("Rate"), Show("Exit"), m.volumeBtn.gameObject };
			script = m;
		}
		if (scene == "Shop")
		{
			var s = new GameObject("Shop").AddComponent<inappurchase>();
			s.buyy = Show("Buy");
			s.play = Show("Play");
			s.watchVideo = Show("Watch video offer", false);
			s.buyPanel = Show("Buy panel", false);
			// All bikes start hidden, and so does the buy panel.
			s.player = Enumerable.Range(0, 5).Select(i => Show("Bike " + i, false)).ToArray();
			s.other = new[] { Show("Next"), Show("Back") };
			s.scoretxt = Label("Score");
			s.price = Label("Price");
			s.playerprices = new[] { "0", "2000", "5000", "7000", "8000" };
			script = s;
		}
		if (scene == "GamePlay")
		{
			var g = new GameObject("GamePlay").AddComponent<GamePlay>();
			g.Bikes = Enumerable.Range(0, 5).Select(i => Show("Bike " + i)).ToArray();
			foreach (var bike in g.Bikes)
			{
				// Every bike's controller starts disabled.
				bike.AddComponent<BikeControl>().enabled = false;
				bike.AddComponent<rings>().collideSound = new GameObject("Collide sound");
				bike.GetComponent<rings>().collideSound.AddComponent<AudioSource>();
			}
			g.Levels = Enumerable.Range(1, 10).Select(i => Show("Level " + i)).ToArray();
			for (int i = 1; i <= 10; i++)
			{
				// Even levels get one Finish at z = 100·i. Odd levels get three rings; Level 1's
				// lie at (10,5,40), (20,5,80) and (30,5,120).
				if (i % 2 == 0) Child(g.Levels[i - 1], "Finish", "Finish", new Vector3(0, 0, 100 * i));
				else for (int r = 1; r <= 3; r++) Child(g.Levels[i - 1], "Ring " + r, "Rings", new Vector3(10 * r, 5, 40 * r));
			}
			Child(null, "Lava", "Lava", Vector3.Zero);
			g.positions = Enumerable.Range(1, 10).Select(i => new GameObject("Start " + i)).ToArray();
			for (int i = 0; i < 10; i++)
			{
				// Each start has its own position and yaw (0.1·i radians), so a test can tell
				// which start the bike took.
				g.positions[i].transform.position = new Vector3(i, 0, -10 * i);
				g.positions[i].transform.rotation = Quaternion.CreateFromYawPitchRoll(0.1f * i, 0, 0);
			}
			g.otherThings = new[] { Show("Pause") };
			g.SuccessPanel = Show("Success panel");
			g.SuccessPanel.AddComponent<AudioSource>().enabled = false;
			g.FailedPanel = Show("Failed panel");
			g.FailedPanel.AddComponent<AudioSource>().enabled = false;
			g.ratePanel = Show("Rate panel");
			g.pausePanel = Show("Pause panel");
			g.score = Label("Score");
			g.totalTime = Label("Time");
			Show("Arrow").AddComponent<ArrowScript>();
			new GameObject("Sounds").tag = "sounds";
			// The camera's sound is already playing when the scene starts.
			new GameObject("Camera") { tag = "MainCamera" }.AddComponent<AudioSource>().Play();
			script = g;
		}
		// Every scene, level select included, gets an ads object.
		new GameObject("Ads").AddComponent<ads>();
	}
}
