/*
 * Runs an endless-runner character that moves a CharacterController forward and steers it by tilt
 * or arrow keys. It reads jumps and slides from arrow keys or a single tracked touch swipe, and
 * handles coins, power-ups, level-chunk recycling and death. StartGame resets the run state and
 * starts a countdown that raises forwardspeed to 8 and then sets starting, which hands movement
 * from a scripted straight run to player control. While the saved firstgame preference is 0,
 * swipeup and swipedown markers halt the run until the player does both gestures, and then
 * firstgame is saved as 1. Death freezes the run, saves the score and calls Results.ShowResults.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {
public GUITexture tex1;	
public GUITexture tex2;
public GameObject[]swipeobj;
public bool swipedown;	
public bool swipeup;	
public GameObject coineffect;

	private GUITexture start;	
	public Texture t1;
	public Texture t2;
	public Texture t3;
	public Texture go;	
	public AudioClip hitsound;
	public AudioClip fallsound;
	public AudioClip coinsound;
	public AudioClip afterjumpsound;
	public AudioClip jumpsound;
	public AudioClip slidesound;	
	
	public GameObject coin2x;
	public GameObject magnet;
	public GameObject coins;
	public CharacterController controller;
	public GameObject camera;
	public  GameObject[] theme1;	
	public  GameObject[] theme2;	
	/// <summary>
	/// Static and shared with Results, which adds a distance bonus to it when a new high score is
	/// set.
	/// </summary>
	public static int score = 0;
	private Animator anim;
	public int coinvalue=1;		
	
	public GameObject MessageTarget;
	
	public bool sendUpMessage = true;				//Determine if up swipes are handled
	public bool sendDownMessage = true;				//Determine if down swipes are handled
	public bool sendLeftMessage = true;				//Determine if left swipes are handled
	public bool sendRightMessage = true;				//Determine if right swipes are handled
	
	public float minMovement = 20.0f;				//The minimum amount of movement before a swipe is recognised - movement is calculated as vector magnitude
	
	
	private Vector2 StartPos;						//The position of the initial touch event
	public string swipe;
	 					
	/// <summary>
	/// -1 means no finger is tracked. Only one finger is followed at a time, and other touches are
	/// ignored until it lifts.
	/// </summary>
	private int SwipeID = -1;	
	/// <summary>
	/// Static run speed: it is multiplied by speed on the ground and by 5 for the forward part of a
	/// jump.
	/// </summary>
	public static int forwardspeed = 0;
	public bool die = false;	
	public int num;
	public int previousno;
	public Quaternion tot;	
	public bool starting = false;
	public Vector3 pos;	
	/// <summary>
	/// Coins picked up this run; Results shows this count.
	/// </summary>
	public static int tcoins = 0;
	public int  firstgame;	
	public Vector3 tpos;
	/// <summary>
	/// Selects the pool used for the next chunk: 0 picks theme1 and 1 picks theme2. It flips at
	/// each levelend trigger.
	/// </summary>
	private int nextno;	
	
	
	
	public float speed = 6.0F;
	public float jumpSpeed = 8.0F;
	public float gravity = 20.0F;
	private Vector3 moveDirection = Vector3.zero;
	private Quaternion moverot=Quaternion.identity;
	public static bool tiltcontrol = true;	
	
	/// <summary>
	/// A firstgame value of 0 keeps the tutorial hint textures hidden until a marker is reached; 1
	/// removes them and every swipeobj.
	/// </summary>
	void Awake () {
		Application.targetFrameRate = 30;		 
		if(PlayerPrefs.GetInt("firstgame") == 0)
		{
			tex1 = GUIUtils.FindAndFit("tex1");
			tex2 = GUIUtils.FindAndFit("tex2");
			tex1.guiTexture.enabled = false;
			tex2.guiTexture.enabled = false;	
		}
		if(PlayerPrefs.GetInt("firstgame") == 1)
		{ 
			tex1 = GUIUtils.FindAndFit("tex1");
			tex2 = GUIUtils.FindAndFit("tex2");
			Destroy(tex1.gameObject);
			Destroy(tex2.gameObject);
			DestroyObj();
		}
	}

	void DestroyObj(){
		 
		for (int i=0; i<swipeobj.Length; i++)
		 {
			Destroy(swipeobj[i]);	
		}
			
	}
	 
	
	// Use this for initialization
	void Start () {
		if(gameConfigs.mee)
		{
			gameConfigs.mee.runActions(gameConfigs.INGAME_page);
		}	
	}
	
	
	void StartGame () {
		tcoins = 0;
		coineffect = Resources.Load("coineffect") as GameObject;	
		pos = transform.position;
		StartCoroutine("Countdown");
		Coin.magnet = false;
		// The starting rotation is kept and used for every coin row spawned by CreateCoins.
		tot = transform.rotation;
		score = 0;
		controller = GetComponent<CharacterController>();
		camera = GameObject.FindGameObjectWithTag("MainCamera");	
		ResetController();
		anim = GetComponent<Animator>();
		swipe = "check";	
		// The first speed step comes after 20 seconds, and IncreaseSpeed then re-arms itself.
		Invoke("IncreaseSpeed",20);
		Invoke("CreateCoins",1);
		}
		
		/// <summary>
		/// forwardspeed is 1 for 3 seconds, then 4, 4 and 8 at the go texture. starting turns true
		/// 0.3 seconds later, and only then do steering and jumping read input.
		/// </summary>
		IEnumerator Countdown () {
		forwardspeed = 1;
 		start =GUIUtils.FindAndFit("start");	
		start.guiTexture.texture = t1;
		yield return new WaitForSeconds(3.0f);
		start.guiTexture.texture = t2;	
			forwardspeed = 4;		
		yield return new WaitForSeconds(1.0f);
		start.guiTexture.texture = t3;	
			forwardspeed = 4;
		yield return new WaitForSeconds(1.0f);
		start.guiTexture.texture = go;	
			forwardspeed = 8;
		yield return new WaitForSeconds(0.3f);
		start.guiTexture.enabled = false;
		starting = true;
	}
	
	void CreateCoins () {
		// die is checked before each spawn, so the 5-second chain stops after death. Rows appear
		// at x from -12 to 4, level with the player's z.
		if(!die){	
			Instantiate(coins,new Vector3(Random.Range(-12f,4f),0,transform.position.z),tot);
			Invoke("CreateCoins",5);
		}
	}

		
	// Update is called once per frame
	void Update () {
		
				
		// A fall below y -2 reloads the scene directly, with no results screen.
		if(transform.position.y <= -2.0f && !die)
		{
			print("die");			
			Application.LoadLevel(Application.loadedLevel);	
		}
		controller = GetComponent<CharacterController>();
		
			
		// Keyboard steering, e.g. an axis of 0.8 gives 48 degrees, clamped to 30. Once starting is
		// true, the tilt value on the next line overwrites it.
		transform.eulerAngles = new Vector3(0, Mathf.Clamp( (Input.GetAxis("Horizontal") * 60.0f), -30.0f, 30.0f), 0); 
		
		if(Input.GetKeyDown(KeyCode.G))
		{
			StartCoroutine("Collected2X");
		}
		if(Input.GetKeyDown(KeyCode.F))
		{
			Coin.magnet = true;	
			StartCoroutine("StopMagnet");
		}
		if(starting){
			transform.eulerAngles = new Vector3(0, Mathf.Clamp( (Input.acceleration.x * 60.0f), -30.0f, 30.0f), 0); 
		if(!die){
		
		if(controller.isGrounded){
			
			
		
				if(tiltcontrol)
				{					
					// Tilt x times 5 sideways plus forwardspeed forward. This is rotated into the
					// facing and scaled by speed, so forwardspeed 8 with speed 6 gives 48 units
					// per second forward.
					moveDirection = new Vector3(Input.acceleration.x*5 , 0, forwardspeed);		
				}
				else
					moveDirection = new Vector3(0, 0, forwardspeed);
				
				moveDirection = transform.TransformDirection(moveDirection);
				moveDirection *= speed;
			
				if (Input.GetKeyDown(KeyCode.UpArrow) && !swipeup) {
					
					
					int a=Random.Range(0,2);
					
					if(a==0)
						anim.SetTrigger("jump");
					if(a==1)
						anim.SetTrigger("jump1");
					if(a==2)
						anim.SetTrigger("jump1");
					moveDirection.y = jumpSpeed;		
					// Set after the rotation, so the jump's forward speed is along world z: 8
					// times 5 gives 40.
					moveDirection.z = forwardspeed*5;
					StartCoroutine("JumpSound");					
				}
				// In the tutorial the jump restores speed 8 and removes the up hint. swipeup stays
				// true so the down step can finish the tutorial.
				if (Input.GetKeyDown(KeyCode.UpArrow) && swipeup) {
					
					int a = Random.Range (0,2);
					forwardspeed = 8;
					if(a == 0)
						anim.SetTrigger("jump");	
					if(a == 1)
						anim.SetTrigger("jump1");	
					if(a == 2)
						anim.SetTrigger("jump1");	
					moveDirection.y = jumpSpeed;
					moveDirection.z = forwardspeed * 5;
					StartCoroutine("JumpSound");	
					Destroy(tex1);
				} 
				
				if (Input.GetKeyDown(KeyCode.DownArrow) && (!swipeup && !swipedown)) {
					Slide();
				}		 
				// The tutorial finishes only once both markers have been reached. The spawn timers
				// cancelled at the swipeup marker are restarted here.
				if(Input.GetKeyDown(KeyCode.DownArrow) && (swipeup && swipedown)){	
					forwardspeed = 8;
					Destroy(tex2);	
					Invoke("Slide",0.2f);
					Invoke("DestroyObj",1f);
					Invoke("IncreaseSpeed",10);
					Invoke("CreateCoins",1);
					swipeup = false;
					swipedown = false;	
					firstgame = 1;
					// Saving 1 makes the next Awake destroy the tutorial objects.
					PlayerPrefs.SetInt("firstgame",firstgame);
				}
				if(MessageTarget == null)
			MessageTarget = gameObject;	
		
		//Loop through all active touches
		foreach(Touch touch in Input.touches)
		{
			Vector2 touchPos = touch.position;
			
			// A new touch is tracked only when none is being tracked.
			if(touch.phase == TouchPhase.Began && SwipeID == -1)
			{
				//Store the Swipe ID and position for future reference when detecting swipe movement
				SwipeID = touch.fingerId;
				StartPos = touchPos;
				

				
			}
			
			//Find the correct touch using the stored Swipe ID
			else if(touch.fingerId == SwipeID)
			{
				Vector2 deltaPos = touchPos - StartPos;
				
				//Check if the finger has moved beyond the minimum required movement
				if(touch.phase == TouchPhase.Ended && deltaPos.magnitude > minMovement)
				{					
					SwipeID = -1;
					//Check the direction of the swipe, vertical or horizontal
					if(Mathf.Abs(deltaPos.x) > Mathf.Abs(deltaPos.y))
					{
		
						if(sendRightMessage && deltaPos.x > 0.0f)
						{
							swipe = "right";
						}
						else if(sendLeftMessage && deltaPos.x < 0.0f)
						{
							swipe = "left";
						}
					}
					else
					{
						if(sendUpMessage && deltaPos.y > 0.0f)
						{
							// Mirrors the UpArrow branches, but the jump trigger here is always
							// jump.
							if(!swipeup){
								swipe = "up";		
								anim.SetTrigger("jump");
								moveDirection.y = jumpSpeed;
								moveDirection.z = forwardspeed*5;
								StartCoroutine("JumpSound");	
							}
							if(swipeup)	{									
								forwardspeed = 8;   
								anim.SetTrigger("jump");	
								moveDirection.y = jumpSpeed;
								moveDirection.z = forwardspeed*5;
								StartCoroutine("JumpSound");	
								Destroy(tex1);									
							}
							
						}
						else if(sendDownMessage && deltaPos.y < 0.0f)
						{
							if(!swipeup && !swipedown){								
								swipe = "down";								
								Slide();
							}
							if(swipeup && swipedown)
							{			
								Destroy(tex2);																
								Invoke("Slide",0.2f);
								forwardspeed = 8;
								Invoke("DestroyObj",1.2f);
								Invoke("IncreaseSpeed",10);
								Invoke("CreateCoins",1);
								
								swipeup = false;
								swipedown = false;	
								firstgame = 1;
								PlayerPrefs.SetInt("firstgame",firstgame);
							}
							
						}
					}
				}
				
				//Check if the cancelled or ended touch is the one corresponding to our swipe
				if(touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
				{
					// Tracking also ends for releases too short to count as a swipe.
					SwipeID = -1;
				}
			}
		}
	}
		
		
			
			
		else
		{
			// In the air, sideways tilt gets 40 times acceleration instead of 5 times speed, and
			// the vertical speed from the jump is kept. A tracked finger lifted here is released.
			moveDirection = new Vector3(Input.acceleration.x * 40,
				                         moveDirection.y, forwardspeed*5);
			foreach(Touch touch in Input.touches)
				if(touch.fingerId == SwipeID && (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended))
					SwipeID = -1;
			}
		
		// Gravity applies on the ground too, so the controller keeps pressing into the floor and
		// isGrounded keeps reporting true.
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
		}
			// After death only the vertical fall continues.
			if(die){
				moveDirection.y -= gravity * Time.deltaTime;
			controller.Move(new Vector3(0, moveDirection.y, 0) * Time.deltaTime);
			}
			
		}
				

 // Before control starts, the character runs straight at forwardspeed times speed, e.g. 1 times 6
 // gives 6 units per second. moveDirection is rebuilt each frame, so gravity takes off only one
 // frame's worth.
 if(!starting){
		moveDirection = new Vector3(0,0, forwardspeed);                      
		moveDirection = transform.TransformDirection(moveDirection);
        moveDirection *= speed;
		        moveDirection.y -= gravity * Time.deltaTime;
        // Move the controller
        controller.Move(moveDirection * Time.deltaTime);

}
		
		
		
	}
	void OnTriggerEnter (Collider other) {		
		if(other.collider.tag == "level"){
		
			print(other.collider.gameObject.name);	
			
			 // The next chunk is placed 405 units ahead of the chunk whose trigger was entered. A
			 // random pick can move a chunk that is already in use.
			 tpos = other.transform.position + new Vector3(0,0,405);
			if(nextno == 0){
				
				num = Random.Range(0,theme1.Length);								
				theme1[num].gameObject.transform.position = tpos;
				
			}			
			
			if(nextno == 1){
				
				num = Random.Range(0,theme2.Length);								
				theme2[num].gameObject.transform.position = tpos;				
			}					
		}		
	
		if(other.gameObject.tag == "levelend"){
			if(nextno == 0)
				nextno = 1;
			else nextno =0;
		}
		if(other.collider.tag == "coin"){
			tcoins++;
			audio.clip = coinsound;
			audio.Play();
			Instantiate(coineffect, other.transform.position+new Vector3(1.5f,0,10), other.transform.rotation);
			// coinvalue is 2 during Collected2X, so each coin gives 20 points instead of 10.
			score+=10 * coinvalue;
			Destroy(other.gameObject);
		}
		// Tutorial stop: the run halts and the spawn timers are cancelled until the last tutorial
		// step (down swipe or down arrow) restarts them.
		if(other.collider.tag == "swipeup")
		{
			forwardspeed = 0;
			swipeup = true;			
			tex1.guiTexture.enabled = true;			
			Destroy(other.gameObject);			
			CancelInvoke("IncreaseSpeed");
			CancelInvoke("CreateCoins");
		}
		if(other.collider.tag == "swipedown")
		{
			
			forwardspeed = 0;
			swipedown = true;		
			tex2.guiTexture.enabled = true;			
			Destroy(other.gameObject);			
		}
				
			
	}
	/// <summary>
	/// Coins still overlapping after entry, or left on exit, are removed.
	/// </summary>
	void OnTriggerStay (Collider other) {
		if(other.collider.tag == "coin"){
			Destroy(other.gameObject);
		}
	}
	
	void OnTriggerExit (Collider other) {
		if(other.collider.tag == "coin"){
			Destroy(other.gameObject);
		}
		
	}
	
	/// <summary>
	/// Halves the controller height and lowers its center for 1 second. ResetController then
	/// restores height 2 and center 0.88.
	/// </summary>
	void Slide()
	{
		audio.clip = slidesound;
		audio.Play();
		anim.SetTrigger("slide");
		controller.height = 1;
		controller.center = new Vector3(0,0.33f,0);	
		Invoke("ResetController",1.0f);
	}
	void ResetController()
	{
		controller.height = 2;
		controller.center = new Vector3(0,0.88f,0);
	}
	/// <summary>
	/// Re-arms itself every 20 seconds. It drops a power-up 100 units ahead and raises forwardspeed
	/// while it stays at 25 or below.
	/// </summary>
	void IncreaseSpeed()
	{
		int a = Random.Range(0,2);
		if(a==0)		
		Instantiate(magnet,transform.position + new Vector3(0,1,100),transform.rotation);
		if(a==1)	
		Instantiate(coin2x,transform.position + new Vector3(0,1,100),transform.rotation);
		if(a==2)		
		Instantiate(coin2x,transform.position + new Vector3(0,1,100),transform.rotation);
		// A speed of 25 still passes the check, so forwardspeed tops out at 26.
		if(forwardspeed <= 25)
		forwardspeed++;
		Invoke("IncreaseSpeed",20);
		
	}
	
	void OnControllerColliderHit (ControllerColliderHit hit) {		
		
		 	 		
		// Die ignores repeat hits after the first, but HitSound plays again on each obstacle
		// contact.
		if(hit.collider.tag == "obstacle"){
			print("you hit an obstacle");
			StartCoroutine("Die");	
			StartCoroutine("HitSound");
		}
		if(hit.collider.tag == "jumping"){
			print("working");
			StartCoroutine("SecondJump");
		}
		if(hit.collider.tag == "coin"){
			score+=10 * coinvalue;
				Destroy(hit.gameObject);
		}
		if(hit.collider.tag == "magnet"){
			Coin.magnet = true;	
			StartCoroutine("StopMagnet");
				Destroy(hit.gameObject);
		}
		if(hit.collider.tag == "coinmultiplier"){
			StartCoroutine("Collected2X");
				Destroy(hit.gameObject);
		}
	}
	IEnumerator SecondJump () {
		yield return new WaitForSeconds(0.2f);
		anim.SetTrigger("jumped");
	}
	/// <summary>
	/// The die flag makes later calls do nothing. The player is lifted 3 units and moved back 10,
	/// and a Rigidbody is added for 0.7 seconds. Then the follow camera stops and the results
	/// appear 0.5 seconds later.
	/// </summary>
	IEnumerator Die () {
		if(!die){
			die = true;
			InGameUi.instance.SaveScore();
			anim.SetTrigger("die");
			forwardspeed = 0;
			gameObject.AddComponent<Rigidbody>();
			transform.position -= new Vector3 (0,-3.0f,10);
			yield return new WaitForSeconds(0.7f);			
			camera.gameObject.GetComponent<SmoothFollow2D>().enabled = false;			
			Destroy(rigidbody);
			forwardspeed = 0;
			Invoke("Result",0.5f);
			
		}
	}
	void Result () {		
		Results.instance.ShowResults();	
	}
	IEnumerator StopMagnet () {
		yield return new WaitForSeconds(10f);			
		Coin.magnet = false;
	}
	/// <summary>
	/// Coins are worth double for 10 seconds, and the UI shows the 2X state meanwhile.
	/// </summary>
	IEnumerator Collected2X () {
		coinvalue=2;
		InGameUi.instance.CoinMultiper2X();	
		yield return new WaitForSeconds(10);			
		InGameUi.instance.CoinMultiper1X();	
		coinvalue=1;
	}
	/// <summary>
	/// The afterjumpsound plays after the jump clip's full length, unless the player has died by
	/// then.
	/// </summary>
	IEnumerator JumpSound () {
		audio.clip = jumpsound;
		audio.Play();
		yield return new WaitForSeconds(audio.clip.length);			
		if(!die)
		{
		audio.clip = afterjumpsound;
		audio.Play();
		}
	}
	/// <summary>
	/// The fall sound replaces the hit sound after 0.6 seconds.
	/// </summary>
	IEnumerator HitSound () {
		audio.clip = hitsound;
		audio.Play();
		yield return new WaitForSeconds(0.6f);
		audio.clip = fallsound;
		audio.Play();
	}
	
	
}
