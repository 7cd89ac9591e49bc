/*
 * Builds the game's two scenes and drives frames from console input. Load clears the engine,
 * registers Splash and Game as scene indexes 0 and 1, and requests level 0, which the first frame
 * loads at its end. Main then reads lines until input ends: a number runs that many seconds of
 * frames, and a key name presses that key for exactly one frame.
 */
using System;
using UnityEngine;

// The start: the build's scene list and its two scenes, built as the Unity player would load them, then frames run from typed input.
public static class Program {

	public static void Load () {
		Engine.Reset();
		Engine.scenes = new Action[] { Splash, Game };
		Application.LoadLevel(0);
	}

	static void Splash () {
		// A blank placeholder for the splash art.
		Texture2D splash = new Texture2D(512, 256);
		splash.name = "splash";
		new GameObject("Splash").AddComponent<InitGameSplashScreen>().splash = splash;
	}

	static void Game () {
		GameObject guis = new GameObject("GUIs");
		guis.tag = "Controlls";
		guis.AddComponent<GUIs>();

		GameObject manager = new GameObject("GameManager");
		manager.tag = "GameManager";
		manager.AddComponent<GameManager>();

		GameObject enemy = new GameObject("Enemy");
		// The template stays inactive, so its Enemy is never woken or updated and its collider
		// joins no collision check; clones copy this flag.
		enemy.active = false;
		enemy.tag = "Enemy";
		enemy.AddComponent<Enemy>();
		enemy.AddComponent<Collider>();

		Spawner spawner = new GameObject("Spawner").AddComponent<Spawner>();
		// Five spawn points far down the track at z = 60, while the player's points sit at z =
		// -0.5, like its start position.
		spawner.SpawnPoint = Tracks("SpawnPoint", 60);
		spawner.Enemy = enemy;

		GameObject playerObj = new GameObject("Player");
		playerObj.tag = "Player";
		playerObj.transform.position = new Vector3(0, 0, -0.5f);
		Player player = playerObj.AddComponent<Player>();
		playerObj.AddComponent<AudioSource>();
		playerObj.AddComponent<Collider>();
		player.PlayerPositions = Tracks("PlayerPosition", -0.5f);
		player.tors = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			player.tors[i] = new GameObject("tors" + i);
		}
		player.fxLocator = new GameObject("fxLocator").transform;
		player.getPowerUpEffect = new GameObject("getPowerUpEffect");
		player.enemyHitEffect = new GameObject("enemyHitEffect");
		player.kamera = new GameObject("Main Camera");
		player.enemySound = new AudioClip { name = "enemySound" };
		player.powerSound = new AudioClip { name = "powerSound" };
		player.newLifeSound = new AudioClip { name = "newLifeSound" };

		new GameObject("AdmobAdListener").AddComponent<AdmobAdListener>();
	}

	// One point a track, at x = -4, -2, 0, 2, 4.
	static Transform[] Tracks (string name, float z) {
		Transform[] points = new Transform[5];
		for (int i = 0; i < 5; i++) {
			points[i] = new GameObject(name + i).transform;
			points[i].position = new Vector3(i * 2 - 4, 0, z);
		}
		return points;
	}

	static void Main () {
		Load();
		string line;
		while ((line = Console.ReadLine()) != null) {
			float seconds;
			KeyCode key;
			// Run steps round(seconds × 60) frames, so "0.5" gives 30; negatives, infinity and NaN
			// fall through to the key check.
			if (float.TryParse(line, out seconds) && seconds >= 0 && float.IsFinite(seconds)) {
				Engine.Run(seconds);
			} else if (Enum.TryParse(line.Trim(), true, out key) && Enum.IsDefined(key)) {
				Engine.Press(key);
				Engine.Step();
			} else {
				Console.WriteLine("Not understood: \"" + line + "\" (type seconds to run, or LeftArrow, RightArrow, Space)");
			}
		}
	}
}
