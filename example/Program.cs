/*
 * Main moves the game on only through Run and RunUntil, which turn seconds into whole host frames
 * and print each scene change once, tracked in the shared shown field. Between runs it reads the
 * live scene with Find and FindOne and acts through UICamera clicks, while Ram stands in for
 * collisions by messaging the player's Damage trigger. A choice that CharacterData does not take
 * counts as locked and ends with exit code 1.
 */
using System;
using Object = UnityEngine.Object;
using UnityEngine;

/// <summary>
/// Plays the game on the stand-ins as the engine would: `character level` (default 0 0). Clicks the
/// character twice, the level twice, drives the player's car into each opponent until the round
/// ends, lets Results count and clicks Next. PlayerPrefs are kept in game.prefs in the working folder.
/// </summary>
public static class Program {
	static string shown;

	public static int Main(string[] args) {
		int character = args.Length > 0 ? int.Parse(args[0]) : 0;
		int level = args.Length > 1 ? int.Parse(args[1]) : 0;
		Host.PrefsFile = "game.prefs";
		Scenes.Register();
		Host.Load(Scenes.Select);
		Run(0.5f);

		// The disabled reward button also has index 0, so the enabled test is what picks the real
		// button when character 0 is asked for.
		CharacterButton button = Find<CharacterButton>(b => b.index == character && b.enabled);
		UICamera.Click(button.gameObject);
		if (CharacterData.currCharacter != character) {
			Console.WriteLine("Character " + character + " is locked.");
			return 1;
		}
		Console.WriteLine("Selected character " + character + " (" + CharacterData.names[character] + ")");
		Run(0.5f);
		UICamera.Click(button.gameObject);
		RunUntil("Map", 5);

		CharacterButtonMap map = Find<CharacterButtonMap>(b => b.index == level);
		UICamera.Click(map.gameObject);
		if (CharacterData.currLevel != level) {
			Console.WriteLine("Level " + level + " is locked.");
			return 1;
		}
		// A second click is sent only if the first one left Map loaded.
		if (Application.loadedLevelName == "Map")
			UICamera.Click(map.gameObject);
		RunUntil(Scenes.Level, 5);

		Run(7f);
		// At most 120 one-second rounds, ending early when the scene changes or no Clock is left.
		for (float t = 0; t < 120 && Application.loadedLevelName == Scenes.Level; t += 1) {
			Ram();
			Run(1f);
			if (FindOne<Clock>() == null)
				break;
			Console.WriteLine("clock " + FindOne<Clock>().label.text + "  score " + FindOne<Score>().label.text);
			Console.Write(FindOne<CarsStatus>().label.text);
		}

		ResultsBox results = FindOne<ResultsBox>();
		// Waits up to 60 s for Replay (buttons[1]) to appear; buttons[0] is Next.
		for (float t = 0; t < 60 && !results.buttons[1].gameObject.activeSelf; t += 1) {
			Run(1f);
			Console.WriteLine("health " + results.Health.text + "  clock " + results.Clock.text + "  score " + FindOne<Score>().label.text
				+ "  stars " + Star(results.star1) + Star(results.star2) + Star(results.star3));
		}
		if (results.buttons[0].gameObject.activeSelf) {
			UICamera.Click(results.buttons[0].gameObject);
			Run(2f);
		}
		// As the engine does on quitting.
		PlayerPrefs.Save();
		return 0;
	}

	/// <summary>As physics would: the player's car meets each live opponent at speed.</summary>
	static void Ram() {
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Damage trigger = player.GetComponentInChildren<Damage>();
		foreach (GameVehicle car in GameObject.FindGameObjectWithTag("Cars").GetComponentsInChildren<GameVehicle>()) {
			if (car.gameObject == player || car.Damage <= 0) continue;
			// The player's Damage trigger meets the opponent's rearTrigger at speed 6, and the
			// player is stopped again before the next opponent.
			player.rigidbody.velocity = (car.transform.position - player.transform.position).normalized * 6;
			car.rigidbody.velocity = Vector3.zero;
			trigger.SendMessage("OnTriggerEnter", car.transform.Find("rearTrigger").GetComponent<Collider>());
			player.rigidbody.velocity = Vector3.zero;
		}
	}

	static string Star(UISprite star) {
		return star.color.r == Color.grey.r && star.color.g == Color.grey.g ? "-" : "*";
	}

	static T FindOne<T>() where T : Component {
		return (T)Object.FindObjectOfType(typeof(T));
	}

	static T Find<T>(Predicate<T> match) where T : Component {
		foreach (Object o in Object.FindObjectsOfType(typeof(T)))
			if (match((T)o)) return (T)o;
		return null;
	}

	static void Run(float seconds) {
		// For example, 0.5 s at 1/60 s a frame rounds to 30 frames.
		for (int i = 0; i < (int)Math.Round(seconds / Host.FrameTime); i++) {
			Host.Frame();
			if (Application.loadedLevelName != shown) {
				shown = Application.loadedLevelName;
				Console.WriteLine("== scene " + shown);
			}
		}
	}

	static void RunUntil(string scene, float seconds) {
		// The scene is checked after each 0.25 s chunk, so a limit of 5 s allows at most 20
		// chunks.
		for (float t = 0; t < seconds && Application.loadedLevelName != scene; t += 0.25f)
			Run(0.25f);
	}
}
