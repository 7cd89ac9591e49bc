/*
 * Turns key presses into game control and draws the score, lives and status text. Space starts the
 * game once, then restarts it only after gOver; devils and angels flash a label for a second.
 * gManager is set only by getManager, so that must run before the first Update or OnGUI.
 */
using UnityEngine;
using System.Collections;

public class GUIs : MonoBehaviour {
	
	[System.NonSerialized]
	public bool right;
	[System.NonSerialized]
	public bool left;
	[System.NonSerialized]
	public bool isDevils;
	[System.NonSerialized]
	public bool isAngels;
	[System.NonSerialized]
	public bool freeVerEnd;
	[System.NonSerialized]
	public bool adsIsOk;
	
	public int startFromLevel;
	public bool isFullVersion;
	
	private GameManager gManager;
	
	private string levelName;
	private bool started;
	private bool gameOver;
	
	public void getManager () {
		gManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}
	
	void Update () {
		// GetKeyDown holds only for the frame of the press, so right and left are one-frame
		// pulses.
		right = Input.GetKeyDown(KeyCode.RightArrow);
		left = Input.GetKeyDown(KeyCode.LeftArrow);
		
		if(Input.GetKeyDown(KeyCode.Space) && !freeVerEnd) {
			if(!started) {
				started = true;
				gManager.startGame();
			} else if(gameOver) {
				gameOver = false;
				gManager.Restart();
			}
		}
	}
	
	public void gOver () {
		gameOver = true;
	}
	
	public void levelplus (int level) {
		// Levels count from 1: level 1 names the first enum member.
		levelName = ((GameManager.levels)(level - 1)).ToString();
	}
	
	public void devils () {
		StartCoroutine(showDevils());
	}
	
	public void angels () {
		StartCoroutine(showAngels());
	}
	
	IEnumerator showDevils () {
		isDevils = true;
		yield return new WaitForSeconds(1);
		isDevils = false;
	}
	
	IEnumerator showAngels () {
		isAngels = true;
		yield return new WaitForSeconds(1);
		isAngels = false;
	}
	
	void OnGUI () {
		GUI.Label(new Rect(10, 10, 200, 30), "Score: " + gManager.score);
		GUI.Label(new Rect(10, 40, 200, 30), "Lives: " + gManager.lives);
		
		if(levelName != null) {
			GUI.Label(new Rect(10, 70, 300, 30), levelName);
		}
		
		if(!started) {
			GUI.Label(new Rect(140, 400, 200, 30), "Press Space to start");
		}
		
		if(gameOver) {
			// freeVerEnd also blocks Space, so this end screen stays.
			GUI.Label(new Rect(140, 400, 200, 30), freeVerEnd ? "The free version ends here" : "Game Over");
		}
		
		if(isDevils) {
			GUI.Label(new Rect(140, 300, 200, 30), "Devils!");
		}
		
		if(isAngels) {
			GUI.Label(new Rect(140, 330, 200, 30), "Angels!");
		}
	}
}
