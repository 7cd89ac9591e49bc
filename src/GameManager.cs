/*
 * Drives level progression. Each call to levelActualization counts down the current level's enemy
 * quota and nudges Speed up and spawnRate down. When the quota runs out, actualLevel moves to the
 * next level: previousLevelConf and levelParmActualization take the previous level's values as the
 * new start, and levelsSpeedIncrease spreads the gap to the new targets over the enemy count.
 * Spawner reads spawnRate and maxEnemiesInLine, and GUIs receives level changes and game over.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Values run 0 to 9 while actualLevel runs 1 to 10, so when levelActualization sets levelType
	/// it is one below the level number (Limbo = 0 for level 1).
	/// </summary>
	public enum levels{
		Limbo,
		Lustful,
		Gluttonous,
		Avaricious,
		Wrathful,
		Heretical,
		Violent,
		Fraudulent,
		Treacherous,
		CenterOfHell
	}
	
	public levels levelType;
	
	/// <summary>
	/// These start values are repeated in Restart, which resets score to 0 and lives to 3; both
	/// places must change together.
	/// </summary>
	[System.NonSerialized]
	public int score = 0;
	[System.NonSerialized]
	public int lives = 3;
	[System.NonSerialized]
	public float powers = 0.1f;
	[System.NonSerialized]
	public float enemies = 0.9f;
	[System.NonSerialized]
	public float addLives = 0.05f;
	[System.NonSerialized]
	public int maxNewLifes = 3;
	
	public int actualLevel = 0;
	/// <summary>
	/// Remaining enemies before the level advances; levelActualization decrements it on every call,
	/// and levelsSpeedIncrease uses it as the divisor that spreads the ramp.
	/// </summary>
	public int actualEnemiesInLevel = 0;
	/// <summary>
	/// How many spawn attempts Spawner makes per wave; an attempt that lands on a disabled point
	/// produces nothing.
	/// </summary>
	public int maxEnemiesInLine = 1;
	
	/// <summary>
	/// Fields marked NonSerialized are not stored with the scene, so each level's enemies,
	/// maxInLine, speed and spawn come from these initializers rather than the Inspector.
	/// </summary>
	[System.Serializable]
	public class LimboConfig {
		[System.NonSerialized]
		public int enemies = 200;
		[System.NonSerialized]
		public int maxInLine = 2;
		[System.NonSerialized]
		public float speed = 11.5f;
		[System.NonSerialized]
		public float spawn = 0.37f;
	}
	public LimboConfig limboCfg;
	
	[System.Serializable]
	public class LustfulConfig {
		[System.NonSerialized]
		public int enemies = 400;
		[System.NonSerialized]
		public int maxInLine = 2;
		[System.NonSerialized]
		public float speed = 12.5f;
		[System.NonSerialized]
		public float spawn = 0.36f;
	}
	public LustfulConfig lustCfg;
	
	[System.Serializable]
	public class GluttonousConfig {
		[System.NonSerialized]
		public int enemies = 800;
		[System.NonSerialized]
		public int maxInLine = 3;
		[System.NonSerialized]
		public float speed = 13f;
		[System.NonSerialized]
		public float spawn = 0.35f;
	}
	public GluttonousConfig gluttCfg;
	
	[System.Serializable]
	public class AvariciousConfig {
		[System.NonSerialized]
		public int enemies = 1600;
		[System.NonSerialized]
		public int maxInLine = 3;
		[System.NonSerialized]
		public float speed = 13.5f;
		[System.NonSerialized]
		public float spawn = 0.34f;
	}
	public AvariciousConfig avariCfg;
	
	[System.Serializable]
	public class WrathfulConfig {
		[System.NonSerialized]
		public int enemies = 2200;
		[System.NonSerialized]
		public int maxInLine = 3;
		[System.NonSerialized]
		public float speed = 14f;
		[System.NonSerialized]
		public float spawn = 0.33f;
	}
	public WrathfulConfig wrathCfg;
	
	[System.Serializable]
	public class HereticalConfig {
		[System.NonSerialized]
		public int enemies = 3100;
		[System.NonSerialized]
		public int maxInLine = 3;
		[System.NonSerialized]
		public float speed = 14.5f;
		[System.NonSerialized]
		public float spawn = 0.32f;
	}
	public HereticalConfig heretCfg;
	
	[System.Serializable]
	public class ViolentConfig {
		[System.NonSerialized]
		public int enemies = 4000;
		[System.NonSerialized]
		public int maxInLine = 3;
		[System.NonSerialized]
		public float speed = 15f;
		[System.NonSerialized]
		public float spawn = 0.31f;
	}
	public ViolentConfig violeCfg;
	
	[System.Serializable]
	public class FraudulentConfig {
		[System.NonSerialized]
		public int enemies = 5500;
		[System.NonSerialized]
		public int maxInLine = 3;
		[System.NonSerialized]
		public float speed = 15.4f;
		[System.NonSerialized]
		public float spawn = 0.29f;
	}
	public FraudulentConfig fraudCfg;
	
	[System.Serializable]
	public class TreacherousConfig {
		[System.NonSerialized]
		public int enemies = 7000;
		[System.NonSerialized]
		public int maxInLine = 3;
		[System.NonSerialized]
		public float speed = 15.8f;
		[System.NonSerialized]
		public float spawn = 0.28f;
	}
	public TreacherousConfig treachCfg;
	
	[System.Serializable]
	public class centerOfHellConfig {
		[System.NonSerialized]
		public int enemies = 9999999;
		[System.NonSerialized]
		public int maxInLine = 3;
		[System.NonSerialized]
		public float speed = 16f;
		[System.NonSerialized]
		public float spawn = 0.25f;
	}
	public centerOfHellConfig centerCfg;
	
	[System.Serializable]
	public class previousLevelConfig{
		public int enemies = 2500;
		[System.NonSerialized]
		public float speed = 12f;
		[System.NonSerialized]
		public float spawn = 0.35f;
	}
	public previousLevelConfig previousCfg;
	
	/// <summary>
	/// Loads previousCfg with the starting values for the level actualLevel now names. Level n
	/// copies the config of level n-1, and level 1, which has no predecessor, gets fixed slow
	/// values (speed 3, spawn 1.3). Any other actualLevel leaves previousCfg unchanged. It must run
	/// after actualLevel is incremented and before levelParmActualization reads previousCfg.
	/// </summary>
	public void previousLevelConf(){
		
		if(actualLevel == 1){
			previousCfg.enemies = 3;		
			previousCfg.speed = 3f;
			previousCfg.spawn = 1.3f;
		}
	
		if(actualLevel == 2){
			previousCfg.enemies = limboCfg.enemies;		
			previousCfg.speed = limboCfg.speed;
			previousCfg.spawn = limboCfg.spawn;
		}

		if(actualLevel == 3){
			previousCfg.enemies = lustCfg.enemies;		
			previousCfg.speed = lustCfg.speed;
			previousCfg.spawn = lustCfg.spawn;
		}
		
		if(actualLevel == 4){
			previousCfg.enemies = gluttCfg.enemies;		
			previousCfg.speed = gluttCfg.speed;
			previousCfg.spawn = gluttCfg.spawn;
		}
				
		if(actualLevel == 5){
			previousCfg.enemies = avariCfg.enemies;		
			previousCfg.speed = avariCfg.speed;
			previousCfg.spawn = avariCfg.spawn;
		}
		
		if(actualLevel == 6){
			previousCfg.enemies = wrathCfg.enemies;		
			previousCfg.speed = wrathCfg.speed;
			previousCfg.spawn = wrathCfg.spawn;
		}
		
		if(actualLevel == 7){
			previousCfg.enemies = heretCfg.enemies;		
			previousCfg.speed = heretCfg.speed;
			previousCfg.spawn = heretCfg.spawn;
		}
		
		if(actualLevel == 8){
			previousCfg.enemies = violeCfg.enemies;		
			previousCfg.speed = violeCfg.speed;
			previousCfg.spawn = violeCfg.spawn;
		}
		
		if(actualLevel == 9){
			previousCfg.enemies = fraudCfg.enemies;		
			previousCfg.speed = fraudCfg.speed;
			previousCfg.spawn = fraudCfg.spawn;
		}
		
		if(actualLevel == 10){
			previousCfg.enemies = treachCfg.enemies;		
			previousCfg.speed = treachCfg.speed;
			previousCfg.spawn = treachCfg.spawn;
		}
	}
	
	private GameObject guiObj;
	private GUIs guiScr;
	
	[System.NonSerialized]
	public float pitch = 1f;
	
	/// <summary>
	/// Spawner uses spawnRate as the seconds between waves and as the time a spawn point stays
	/// disabled; both values drift on each levelActualization call toward maxSpeed and
	/// minSpawnRate.
	/// </summary>
	public float Speed = 3f;
	public float spawnRate = 1.5f;
	
	public int teste;
	
	[System.NonSerialized]
	public Spawner spawnerScr;
	private float maxSpeed;
	private float minSpawnRate;
	
	private float speedDifference;
	private float speedIncrease;
	
	private float spawnRateDifference;
	private float SpawnRateIncrease;
	
	[System.NonSerialized]
	public Player playerScr;
	
	[System.NonSerialized]
	public int maxFreeVerLevels = 7;
	
	public bool spawnLife;
	public string stringTest = string.Empty;
	
	
	public void startGame(){
		spawnerScr.gameStart = true;
	}
		
    void Start () {
		guiObj = GameObject.FindWithTag("Controlls");
		guiScr = guiObj.GetComponent<GUIs>();
		guiScr.getManager();
		
		// startFromLevel is stored one below the level to play because levelActualization
		// increments before configuring. For example, startFromLevel 3 gives actualLevel 2, and
		// the first advance enters level 3, Gluttonous. A value of 1 or less leaves actualLevel at
		// its field value.
		if(guiScr.startFromLevel > 1){
			actualLevel = guiScr.startFromLevel -1;
		}		
		
		levelType = (levels) actualLevel;
		
		Debug.Log("actual level "+ actualLevel);
	
				
		// The first level is entered four seconds after Start; until then Speed and spawnRate keep
		// their field values.
		StartCoroutine(wait());
    }
	
	/// <summary>
	/// Replays the current level; enemyPool must already exist, and Spawner creates it only ten
	/// seconds into its Spawnings coroutine.
	/// </summary>
	public void Restart(){
		
		spawnerScr.enemyPool.UnspawnAll();
		score = 0;
		lives = 3;
		powers = 0.1f;
		enemies = 0.9f;
		addLives = 0.05f;
		maxEnemiesInLine = 1;
		actualEnemiesInLevel = 0;
		
		playerScr.canControll = true;
		
		// Sets actualLevel one below the current level, and the quota was zeroed above, so the
		// levelActualization call falls straight into the advance branch and reconfigures the same
		// level. For example, during Wrathful (level 5, levelType 4) actualLevel becomes 4, the
		// quota drops to -1, and the advance takes it back to 5.
		actualLevel = (int) levelType;
		
		levelActualization();
		
		spawnerScr.gameStart = true;
		
		Debug.Log("restarting");
		
	}
	
	public void gOver() {
		spawnerScr.gameStart = false;
		guiScr.gOver();
	}
	
	/// <summary>
	/// The speed and spawn arguments become the targets maxSpeed and minSpawnRate; the starting
	/// Speed and spawnRate come from previousCfg instead.
	/// </summary>
	public void levelParmActualization (int enemies, int maxInLine, float speed, float spawn) {
		Speed = previousCfg.speed;
		spawnRate = previousCfg.spawn;
		actualEnemiesInLevel = enemies;
		maxEnemiesInLine = maxInLine;
		maxSpeed = speed;
		minSpawnRate = spawn;
	}
	
	public IEnumerator wait () {
		yield return new WaitForSeconds (4);
		levelActualization();
	}
	
	/// <summary>
	/// Splits the distance to the targets into equal per-enemy steps. For level 2, Lustful, Speed
	/// starts at 11.5 and targets 12.5 over 400 enemies, a step of 0.0025, while spawnRate goes
	/// from 0.37 to 0.36 in steps of 0.000025. It must follow levelParmActualization so the divisor
	/// is the new quota.
	/// </summary>
	public void levelsSpeedIncrease () {
		speedDifference = maxSpeed - Speed;
		speedIncrease = speedDifference / actualEnemiesInLevel;
		
		spawnRateDifference = spawnRate - minSpawnRate;
		SpawnRateIncrease = spawnRateDifference / actualEnemiesInLevel;
		
	}
	
	public void levelActualization () {
		
		// Speed and spawnRate step before the quota check, so the call that ends a level still
		// applies the old level's step.
		actualEnemiesInLevel--;
		Speed += speedIncrease;
		spawnRate -= SpawnRateIncrease;
		
		// lives != 0 stops progression after death, and actualLevel != 10 pins the last level.
		if (actualEnemiesInLevel < 1 && lives !=0 && actualLevel != 10 ) {
			actualLevel++;
			// After this game-over branch the method still runs levelplus and the level setup
			// below; lives = 0 keeps later calls from advancing again.
			if(!guiScr.isFullVersion && actualLevel == maxFreeVerLevels){
				gOver();								
				playerScr.canControll = false;				
				lives =0;
				guiScr.freeVerEnd = true;
				Debug.Log("GameOver");
				
				
			}
			guiScr.levelplus(actualLevel);
			previousLevelConf();
			
			// Only levels 4 to 10 set spawnLife true.
			switch (actualLevel) {
			case  1:
				
				levelType = levels.Limbo;
				levelParmActualization(limboCfg.enemies, limboCfg.maxInLine, limboCfg.speed, limboCfg.spawn);
				spawnLife = false;
				levelsSpeedIncrease();
				Debug.Log("limbo enemy "+ actualEnemiesInLevel);
				break;
				
			case 2:
				
				levelType = levels.Lustful;
				levelParmActualization(lustCfg.enemies, lustCfg.maxInLine, lustCfg.speed, lustCfg.spawn);
				levelsSpeedIncrease();
				spawnLife = false;
				Debug.Log("lustful enemy "+ actualEnemiesInLevel);
				
				break;
				
			case 3:
				
				levelType = levels.Gluttonous;
				levelParmActualization(gluttCfg.enemies, gluttCfg.maxInLine, gluttCfg.speed, gluttCfg.spawn);
				levelsSpeedIncrease();
				spawnLife = false;
				Debug.Log("gluttonous enemy "+ actualEnemiesInLevel);
				
				break;	
				
			case 4:
				
				levelType = levels.Avaricious;
				levelParmActualization(avariCfg.enemies, avariCfg.maxInLine, avariCfg.speed, avariCfg.spawn);
				levelsSpeedIncrease();
				spawnLife = true;
				Debug.Log("avaricious enemy "+ actualEnemiesInLevel);				
				
				break;	
				
			case 5:
				
				levelType = levels.Wrathful;
				levelParmActualization(wrathCfg.enemies, wrathCfg.maxInLine, wrathCfg.speed, wrathCfg.spawn);
				levelsSpeedIncrease();
				spawnLife = true;
				Debug.Log("wrathful enemy "+ actualEnemiesInLevel);
				
				break;	
				
				
			case 6:
				
				levelType = levels.Heretical;
				levelParmActualization(heretCfg.enemies, heretCfg.maxInLine, heretCfg.speed, heretCfg.spawn);
				levelsSpeedIncrease();
				spawnLife = true;
				Debug.Log("heretical enemy "+ actualEnemiesInLevel);				
				
				break;	
				
				
				
			case 7:
				
				levelType = levels.Violent;
				levelParmActualization(violeCfg.enemies, violeCfg.maxInLine, violeCfg.speed, violeCfg.spawn);
				levelsSpeedIncrease();				
				spawnLife = true;
				Debug.Log("violent enemy "+ actualEnemiesInLevel);
				
				break;	
				
				
			case 8:
				
				levelType = levels.Fraudulent;
				levelParmActualization(fraudCfg.enemies, fraudCfg.maxInLine, fraudCfg.speed, fraudCfg.spawn);
				levelsSpeedIncrease();
				spawnLife = true;
				Debug.Log("fraudulent enemy "+ actualEnemiesInLevel);
				
				break;	
				
				
			case 9:
				
				levelType = levels.Treacherous;
				levelParmActualization(treachCfg.enemies, treachCfg.maxInLine, treachCfg.speed, treachCfg.spawn);
				levelsSpeedIncrease();
				spawnLife = true;
				Debug.Log("treacherous enemy "+ actualEnemiesInLevel);
				
				break;	

			case 10:
				
				levelType = levels.CenterOfHell;
				levelParmActualization(centerCfg.enemies, centerCfg.maxInLine, centerCfg.speed, centerCfg.spawn);
				levelsSpeedIncrease();
				spawnLife = true;
				Debug.Log("center of hell enemy "+ actualEnemiesInLevel);
				
				break;	
			
			}
			
			
		}
		
	}
	
	
	
}
