/*
 * Moves the player between five side-by-side positions on left or right input read from GUIs, and
 * handles collisions with enemies and pickups. Update runs Movement only while canControll is
 * true. Movement eases the transform toward the chosen position with a brief tilt and shows only
 * the matching entry of tors. Collisions change lives and score on the GameManager, which this
 * component registers itself with in Start, and losing the last life calls GameManager.gOver.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {
	
	[System.NonSerialized]
	public bool canControll;
	
	private Transform playerPos;
	
	private GameObject gameManager;
	private GameManager gManager;
	
	private GameObject guis;
	private GUIs controlls;
	
	
	
	/// <summary>
	/// Index into PlayerPositions and tors, kept between 0 and allTracks (4); 2 is the middle of
	/// five.
	/// </summary>
	private int track = 2;
	
	public AudioClip enemySound;
	public AudioClip powerSound;
	public AudioClip newLifeSound;

	public bool gover;
	
	private int allTracks = 4;
	private float jumpRate = 0.015f;
	private float nextJump;
	
	private float rotationRate = 0.05f;
	private float nextRotation;
	
	private Vector3 target ;
	
	private int dir;
	private float angle;
	
	public Transform[] PlayerPositions;
	
	public GameObject[] tors;
	
	public Transform fxLocator;
	public GameObject getPowerUpEffect;
	public GameObject enemyHitEffect;
	
	/// <summary>
	/// Enemy hits count only while this is true; a hit clears it, and godMode sets it again one
	/// second later.
	/// </summary>
	public bool hitBlock;
	public GameObject kamera;
	
	GameObject world;
    
	void Awake () {
		guis = GameObject.FindWithTag("Controlls");
		controlls = guis.GetComponent<GUIs>();	
	}
	
	void Start () {
		playerPos = transform;
		gameManager = GameObject.FindWithTag("GameManager");
		gManager = gameManager.GetComponent<GameManager>();
		gManager.playerScr = GetComponent<Player>();		
		canControll = true;
		track = 2;
		// Start keeps the current x and y but targets z -0.5, so the player eases to that depth
		// before the first move.
		target = new Vector3(playerPos.position.x,playerPos.position.y,-0.5f);
		hitBlock = true;
		
	}
	
	void gameOver () {
		canControll = false;
		gManager.gOver();
	}
	
	void Movement () {  
		if(controlls.right && track < allTracks) {       
			if(Time.time > nextJump) {
				nextJump = Time.time+jumpRate;
				nextRotation = Time.time+rotationRate;
				track++;				
				
				
				angle = 25;				
				
				target = new Vector3(PlayerPositions[track].position.x,playerPos.position.y,playerPos.position.z);
				
				// Clearing the GUIs flag consumes the input, so each time it is set the player
				// moves one track only.
				controlls.right = false;
			}
		}
		
		if(controlls.left && track > 0) {      
			if(Time.time > nextJump) {
				nextJump = Time.time + jumpRate;
				nextRotation = Time.time + rotationRate;
				track--;
				
							
				
				angle = -25;				
				
				target = new Vector3(PlayerPositions[track].position.x,playerPos.position.y,playerPos.position.z);
				
				controlls.left = false;
			}		
		}
		
		// The tilt set by a move lasts rotationRate (0.05 s); then angle returns to 0 and the
		// Slerp below levels the player.
		if(Time.time > nextRotation) {
			angle = 0;
		}
		
		// Moving a fixed fraction of the remaining distance each frame gives an ease-out; at 60
		// fps the fraction is about 0.33.
		playerPos.position = Vector3.Lerp(playerPos.position , target, Time.deltaTime*20);
		
		playerPos.rotation = Quaternion.Slerp(playerPos.rotation, Quaternion.Euler(new Vector3(0,angle,angle*2)), Time.deltaTime*5);
		
		// tors must hold at least five objects.
		for(int i = 0; i<5; i++) {
			if(i == track) {
				tors[i].active = true;
			} else {
				tors[i].active = false;
			}
		}	
	}
	
	
	// Update is called once per frame
	void Update () {
		if(canControll) {
			Movement();			
			
		}
		
	}
	
	IEnumerator godMode(){
		yield return new WaitForSeconds (1);
		
		hitBlock = true;
		
	}
	
	void OnCollisionEnter (Collision collision) {
		
	
		// Enemy hits need lives above zero and hitBlock true; the pickup branches below check only
		// lives, so pickups still count during the one-second window after a hit.
		if(collision.collider.tag == "Enemy" && gManager.lives !=0 && hitBlock == true) {
			
			hitBlock = false;
			
			// GetInt returns 0 for a missing key, so sound plays only once soundOnOff has been
			// stored as 1.
			if(PlayerPrefs.GetInt("soundOnOff") == 1){
				audio.PlayOneShot(enemySound ,1);
			}
			
			if(!controlls.isDevils){
				controlls.devils();
				
			}			
			
			gManager.lives--;
			
			GameObject efx;
			efx = Instantiate(enemyHitEffect,fxLocator.position, Quaternion.identity) as GameObject;
			Destroy(efx, 3);
			
			// DontRequireReceiver lets the call pass silently if the camera has no OnDamage
			// method.
			kamera.SendMessage("OnDamage", 0.5f,SendMessageOptions.DontRequireReceiver);
			
			if(gManager.lives == 0) {
			gameOver();
			}			
			
			Debug.Log ("enemy hit");
			StartCoroutine(godMode());
			
		} else if(collision.collider.tag == "PowerUp" && gManager.lives !=0) {
			
			
			if(PlayerPrefs.GetInt("soundOnOff") == 1){
				audio.PlayOneShot(powerSound ,1);
			}
			
			if(!controlls.isAngels){
				controlls.angels();
				
			}
			
			gManager.score +=100;
			
			
			GameObject efx;
			efx = Instantiate(getPowerUpEffect,fxLocator.position, Quaternion.identity) as GameObject;
			Destroy(efx, 3);
			
			kamera.SendMessage("OnDamage", 0.5f,SendMessageOptions.DontRequireReceiver);
			
			Debug.Log ("power hit");
			
		} else if(collision.collider.tag == "LifePowerUp" && gManager.lives !=0) {
			
			if(PlayerPrefs.GetInt("soundOnOff") == 1){
				audio.PlayOneShot(newLifeSound  ,1);
			}
			
			
			gManager.lives++;
			
			
			GameObject efx;
			efx = Instantiate(getPowerUpEffect,fxLocator.position, Quaternion.identity) as GameObject;
			Destroy(efx, 3);
			
			kamera.SendMessage("OnDamage", 0.5f,SendMessageOptions.DontRequireReceiver);
			
			Debug.Log ("power hit");
			
		}
		
		
		
	}
	
	IEnumerator enemyHitBlock(){
		yield return new WaitForSeconds (2);
		
		hitBlock = false;
		
		
		yield return null;
	}
	
}
