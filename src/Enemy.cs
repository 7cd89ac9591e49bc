/*
 * Moves its object down the z axis at the GameManager's speed and, once past endOfTrack, reports
 * to the manager and returns itself to the spawner's pool; each enable rerolls its tag.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
	
	public float endOfTrack = -10f;
	
	private GameObject gameManager;
	private GameManager gManager;
	
	void Awake () {
		gameManager = GameObject.FindWithTag("GameManager");
		gManager = gameManager.GetComponent<GameManager>();
	}
	
	void OnEnable () {
		float chance = Random.value;
		
		if(chance < gManager.powers) {
			tag = "PowerUp";
		} else if(gManager.spawnLife && chance < gManager.powers + gManager.addLives && gManager.lives < gManager.maxNewLifes) {
			tag = "LifePowerUp";
		} else {
			tag = "Enemy";
		}
	}
	
	void Update () {
		Vector3 pos = transform.position;
		transform.position = new Vector3(pos.x, pos.y, pos.z - gManager.Speed * Time.deltaTime);
		
		if(transform.position.z < endOfTrack) {
			gManager.levelActualization();
			gManager.spawnerScr.enemyPool.Unspawn(gameObject);
		}
	}
}
