/*
 * Spawns pooled enemies in waves at five spawn points once both its own ten-second setup and
 * GameManager's gameStart flag allow it. Each wave makes maxEnemiesInLine random picks, and a
 * point that spawns is disabled for spawnRate seconds.
 */
using UnityEngine;
using System.Collections;

public class SpawnPoints  {
	
	public Transform SpawnPoint ;
	public bool isEnabled;
	
	public SpawnPoints (Transform SpawnPoint,  bool isEnabled) {		
		this.SpawnPoint = SpawnPoint;
		this.isEnabled = isEnabled;
		
	}
}

public class Spawner : MonoBehaviour {
	
	/// <summary>
	/// Needs exactly five entries, because spawn and isEnabled have five slots and Random.Range(0,
	/// 5) picks from all of them.
	/// </summary>
	public Transform[] SpawnPoint = new Transform[5];
	[System.NonSerialized]
	public SpawnPoints[] spawn = new SpawnPoints[5];
	[System.NonSerialized]
	public bool[] isEnabled = new bool[5];
	
	public GameObject Enemy;

	[System.NonSerialized]
	public BreedPool enemyPool;
	
	[System.NonSerialized]
	private float nextSpawn = 0;
	
	[System.NonSerialized]
	private GameObject gameManager;
	[System.NonSerialized]
	private GameManager gManager;
	
	private bool oneTwoThreeStart = false;
	
	public bool gameStart;
	
	void Awake() {
		gameManager = GameObject.FindWithTag("GameManager");
		gManager = gameManager.GetComponent<GameManager>();
		gManager.spawnerScr = GetComponent<Spawner>();
	}
	
	void Start() {
		
		StartCoroutine(Spawnings());
		
	}
	
	

	
	public IEnumerator Spawnings () {
		
		yield return new WaitForSeconds(10);
		
		for (int i = 0; i < SpawnPoint.Length; i++) {			
			isEnabled[i] = true;
			spawn[i] = new SpawnPoints(SpawnPoint[i] ,isEnabled[i]);
		}		
		
		enemyPool = Breed.Instance().Create("EnemiesPool", Enemy);
		enemyPool.Preload(15);
		
		oneTwoThreeStart = true;
		
	}
	
	void Spawning() {
		
		// Both the 30 active-enemy cap and nextSpawn have to pass; nextSpawn then moves on by the
		// current spawnRate.
		if(Time.time > nextSpawn && enemyPool.GetActiveCount() < 30){
			nextSpawn = Time.time + gManager.spawnRate;
			for (int i=0; i < gManager.maxEnemiesInLine; i++) {
				int randomNumber = Random.Range(0,5);
				// A point picked twice in one wave spawns once, because it is disabled right
				// after. For example, maxEnemiesInLine 3 with picks 1, 1 and 4 spawns at points 1
				// and 4 only.
				if(spawn[randomNumber].isEnabled) {
					enemyPool.Spawn(spawn[randomNumber].SpawnPoint.position, spawn[randomNumber].SpawnPoint.rotation);
					spawn[randomNumber].isEnabled = false;
					
					StartCoroutine(waitForEnabled(randomNumber));
				}
			}
		}
	}
	
	IEnumerator waitForEnabled(int index) {
		yield return new WaitForSeconds(gManager.spawnRate);
		
		spawn[index].isEnabled = true;
	}
	
	void Update () {
		
		if(oneTwoThreeStart && gameStart) {
			Spawning();
		}
	}
	
}
