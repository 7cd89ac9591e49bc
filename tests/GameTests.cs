using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	/// <summary>
	/// Splash and scene load are over by 1.1 s (see the splash test), so the GameManager object
	/// exists after any run this long; any shorter run would make GetComponent fail on a null
	/// object.
	/// </summary>
	static GameManager Game(float seconds) {
		Program.Load();
		Engine.Run(seconds);
		return GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}

	static GUIs Gui() {
		return GameObject.FindWithTag("Controlls").GetComponent<GUIs>();
	}

	static Player PlayerScr() {
		return GameObject.FindWithTag("Player").GetComponent<Player>();
	}

	/// <summary>
	/// Step clears the key set at the end of its frame, so each call is one key-down seen by
	/// exactly one Update.
	/// </summary>
	static void Key(KeyCode key) {
		Engine.Press(key);
		Engine.Step();
	}

	// One from the game's pool, on the track at x, z ahead.
	static GameObject Comes(GameManager manager, float x, float z) {
		// The pool reuses an inactive copy before it makes a new one, so a test places whatever
		// the pool returns; x 0, z 1 is close enough to hit the player within the half second the
		// tests then run.
		return manager.spawnerScr.enemyPool.Spawn(new Vector3(x, 0, z), Quaternion.identity);
	}

	// One runs past the end of the outer track, away from the player.
	static void Pass(GameManager manager) {
		// x -4 is the outer track and z -9 is behind the player; half a second lets the game count
		// it as passed, which the level tests use to end a circle.
		Comes(manager, -4, -9);
		Engine.Run(0.5f);
	}

	static string Log(Action action) {
		TextWriter output = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try {
			action();
		} finally {
			Console.SetOut(output);
		}
		return log.ToString();
	}

	[Fact]
	public void SplashShowsOverBlackThenTheGameSceneLoads() {
		Program.Load();
		Engine.Run(0.5f);
		// The 2x2 texture covers the whole 480x800 screen, and the 240-high splash sits at y 280 =
		// (800 - 240) / 2.
		Assert.Equal(new[] { "texture 2x2 at (0, 0, 480, 800)", "texture splash at (0, 280, 480, 240)" }, Engine.screen);
		Assert.Null(GameObject.FindWithTag("GameManager"));
		// A requested level is only swapped in at the end of a Step, and by 1.1 s level 1 has
		// replaced the splash scene.
		Engine.Run(0.6f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.FindWithTag("GameManager"));
		Assert.DoesNotContain(Engine.screen, line => line.Contains("splash"));
	}

	[Theory]
	[InlineData(0, "Limbo", 1, 200, 3f, 1.3f)]
	[InlineData(3, "Gluttonous", 3, 800, 12.5f, 0.36f)]
	public void TheFirstCircleBeginsFourSecondsAfterTheGameLoads(int from, string name, int level, int enemies, float speed, float spawnRate) {
		Program.Load();
		while (GameObject.FindWithTag("Controlls") == null) Engine.Step();
		Gui().startFromLevel = from;
		// The 3.9 s and 4.1 s checks bracket the four-second mark: the level is one below before
		// it and the row's level after it.
		Engine.Run(3.9f);
		GameManager manager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		Assert.Equal(level - 1, manager.actualLevel);
		Engine.Run(0.2f);
		Assert.Equal(level, manager.actualLevel);
		Assert.Equal(enemies, manager.actualEnemiesInLevel);
		Assert.Equal(speed, manager.Speed);
		Assert.Equal(spawnRate, manager.spawnRate);
		Assert.Contains(Engine.screen, line => line.StartsWith("label \"" + name + "\""));
	}

	[Fact]
	public void AfterSpaceAndTheWaitPooledEnemiesRunDownAndGoBackToThePool() {
		GameManager manager = Game(12f);
		BreedPool pool = manager.spawnerScr.enemyPool;
		Engine.Run(1f);
		Assert.Equal(0, pool.GetActiveCount());
		manager.powers = 1;
		Key(KeyCode.Space);
		Assert.InRange(pool.GetActiveCount(), 1, manager.maxEnemiesInLine);
		GameObject first = GameObject.FindWithTag("PowerUp");
		Assert.Equal(60, first.transform.position.z);
		Assert.Contains(first.transform.position.x, new float[] { -4, -2, 0, 2, 4 });
		Engine.Run(1f);
		// One second at Limbo's speed of 3 moves it from z 60 to 57; the 1 sets the decimal places
		// the comparison rounds to.
		Assert.Equal(57, first.transform.position.z, 1);
		// At speed 100 it passes the end within a second and goes back to the pool, which also
		// lowers the count of 200.
		manager.Speed = 100;
		Engine.Run(1f);
		Assert.False(first.active);
		Assert.True(manager.actualEnemiesInLevel < 200);
	}

	[Fact]
	public void ArrowsMoveOneTrackNeverPastTheEdges() {
		Game(2f);
		Player player = PlayerScr();
		// Six left presses are two more than the four track steps from x 4 to -4, so extra presses
		// must stop at the edge; tors has one entry per track.
		for (int i = 0; i < 3; i++) Key(KeyCode.RightArrow);
		Engine.Run(1f);
		Assert.Equal(4, Math.Round(player.transform.position.x));
		Assert.Equal(new[] { false, false, false, false, true }, player.tors.Select(t => t.active));
		for (int i = 0; i < 6; i++) Key(KeyCode.LeftArrow);
		Engine.Run(1f);
		Assert.Equal(-4, Math.Round(player.transform.position.x));
		Assert.Equal(new[] { true, false, false, false, false }, player.tors.Select(t => t.active));
	}

	[Fact]
	public void AHitCostsALifeAndAtNoneTheGameIsOver() {
		GameManager manager = Game(12f);
		GUIs gui = Gui();
		manager.powers = 0;
		Key(KeyCode.Space);
		// Engine.Reset does not clear the static PlayerPrefs, so the sound flag is set back to 0
		// for later tests.
		PlayerPrefs.SetInt("soundOnOff", 1);
		string log = Log(() => { Comes(manager, 0, 1); Engine.Run(0.5f); });
		PlayerPrefs.SetInt("soundOnOff", 0);
		Assert.Equal(2, manager.lives);
		Assert.True(gui.isDevils);
		Assert.Contains("sound: enemySound", log);

		// A second hit half a second later costs no life while isDevils is still set; one second
		// later that flag has cleared.
		Comes(manager, 0, 1);
		Engine.Run(0.5f);
		Assert.Equal(2, manager.lives);
		Engine.Run(1f);
		Assert.False(gui.isDevils);

		// This hit takes the last life: no sound line is logged, control and spawning stop, and
		// Game Over is drawn.
		manager.lives = 1;
		log = Log(() => { Comes(manager, 0, 1); Engine.Run(0.5f); });
		Assert.DoesNotContain("sound:", log);
		Assert.Equal(0, manager.lives);
		Assert.False(PlayerScr().canControll);
		Assert.False(manager.spawnerScr.gameStart);
		Assert.Contains(Engine.screen, line => line.Contains("Game Over"));
	}

	[Fact]
	public void PowerUpsScoreAndLifePowerUpsGiveALife() {
		GameManager manager = Game(12f);
		manager.powers = 1;
		Comes(manager, 0, 1);
		Engine.Run(0.5f);
		Assert.Equal(100, manager.score);
		Assert.True(Gui().isAngels);

		manager.powers = 0;
		// With spawnLife and addLives set, the next spawn is tagged LifePowerUp and raises lives
		// from 2 to 3; the spawn after it is an Enemy again.
		manager.addLives = 1;
		manager.spawnLife = true;
		manager.lives = 2;
		Assert.Equal("LifePowerUp", Comes(manager, 0, 1).tag);
		Engine.Run(0.5f);
		Assert.Equal(3, manager.lives);
		Assert.Equal("Enemy", Comes(manager, -4, 1).tag);
	}

	[Fact]
	public void WhenTheCountRunsOutTheNextCircleTakesItsOwnConfig() {
		GameManager manager = Game(12f);
		// A count of 1 makes the next passed enemy the last of the circle, so each Pass below
		// moves on to the next circle.
		manager.actualEnemiesInLevel = 1;
		Pass(manager);
		Assert.Equal(GameManager.levels.Lustful, manager.levelType);
		Assert.Equal(400, manager.actualEnemiesInLevel);
		Assert.Equal(11.5f, manager.Speed);
		Assert.False(manager.spawnLife);
		Pass(manager);
		Assert.True(manager.Speed > 11.5f);

		manager.actualLevel = 3;
		manager.actualEnemiesInLevel = 1;
		Pass(manager);
		Assert.Equal(GameManager.levels.Avaricious, manager.levelType);
		Assert.True(manager.spawnLife);

		Gui().isFullVersion = true;
		manager.actualLevel = 9;
		manager.actualEnemiesInLevel = 1;
		Pass(manager);
		Assert.Equal(GameManager.levels.CenterOfHell, manager.levelType);
		Assert.Equal(9999999, manager.actualEnemiesInLevel);
		Assert.Contains(Engine.screen, line => line.StartsWith("label \"CenterOfHell\""));
	}

	[Fact]
	public void TheFreeVersionEndsAtTheSeventhCircle() {
		GameManager manager = Game(12f);
		// From circle 6 the free version stops at 7 as at game over; the second Space, unlike
		// after game over, does not restart.
		Key(KeyCode.Space);
		manager.actualLevel = 6;
		manager.actualEnemiesInLevel = 1;
		Pass(manager);
		Assert.Equal(7, manager.actualLevel);
		Assert.True(Gui().freeVerEnd);
		Assert.Equal(0, manager.lives);
		Assert.False(PlayerScr().canControll);
		Assert.False(manager.spawnerScr.gameStart);
		Assert.Contains(Engine.screen, line => line.Contains("The free version ends here"));

		Key(KeyCode.Space);
		Assert.Equal(0, manager.lives);
		Assert.False(manager.spawnerScr.gameStart);
	}

	[Fact]
	public void SpaceAfterGameOverRestartsTheSameCircle() {
		GameManager manager = Game(12f);
		BreedPool pool = manager.spawnerScr.enemyPool;
		manager.powers = 0;
		Key(KeyCode.Space);
		manager.score = 300;
		manager.lives = 1;
		// Only the enemy at x 0 is in the player's path. After game over the pool still holds more
		// active objects than one line, and Space must empty it.
		for (int x = -4; x <= 0; x += 2) Comes(manager, x, 1);
		Engine.Run(0.5f);
		Assert.Equal(0, manager.lives);
		Assert.True(pool.GetActiveCount() > manager.maxEnemiesInLine);

		Key(KeyCode.Space);
		Assert.Equal(0, manager.score);
		Assert.Equal(3, manager.lives);
		Assert.Equal(0, pool.GetActiveCount());
		Assert.Equal(GameManager.levels.Limbo, manager.levelType);
		Assert.Equal(200, manager.actualEnemiesInLevel);
		Assert.True(manager.spawnerScr.gameStart);
		Assert.True(PlayerScr().canControll);
	}

	[Fact]
	public void AdCallbacksReachTheListener() {
		Game(1.2f);
		GUIs gui = Gui();
		// adsIsOk is cleared first because it may already be true from the failure the stub agent
		// reports in its Start.
		gui.adsIsOk = false;
		AdmobAdAgent.OnReceiveAdInterstitial();
		Assert.True(gui.adsIsOk);

		gui.adsIsOk = false;
		string log = Log(() => AdmobAdAgent.OnFailedToReceiveAdInterstitial("no fill"));
		Assert.True(gui.adsIsOk);
		Assert.Contains("Flurry event: Interstitial AD FAILED", log);
	}

	[Fact]
	public void TheStartRunsSecondsAndKeysAndSaysWhatItDoesNotUnderstand() {
		TextReader input = Console.In;
		// Two of the six input lines must be reported as not understood; "s: Player (4, 0)" needs
		// Player to be the first collider in a view line that Run writes.
		Console.SetIn(new StringReader("2\nrightarrow\n-1\nRightArrow\nJump\n1\n"));
		try {
			string log = Log(() => typeof(Program).Assembly.EntryPoint.Invoke(null, new object[0]));
			Assert.Equal(2, log.Split('\n').Count(line => line.StartsWith("Not understood")));
			Assert.Contains("s: Player (4, 0)", log);
		} finally {
			Console.SetIn(input);
		}
	}
}
