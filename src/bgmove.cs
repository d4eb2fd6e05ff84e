/*
 * Drives a character forward with a CharacterController and repositions level pieces ahead of it.
 * Each frame it sets a forward velocity while grounded and always applies gravity. Entering a
 * "level" trigger alternates between the theme1 and theme2 arrays and moves a random piece from
 * the chosen array to a spot offset from that trigger.
 */
using UnityEngine;

public class bgmove : MonoBehaviour {
	public CharacterController controller;
	public GameObject camera;
	public GameObject t1;
	public GameObject t2;
	public GameObject[] theme1;
	public GameObject[] theme2;
	public int score;
	public int distance;
	Animator anim;
	public GameObject MessageTarget;
	Vector2 StartPos;
	public string swipe;
	public bool sendUpMessage = true;
	public bool sendDownMessage = true;
	public bool sendLeftMessage = true;
	public bool sendRightMessage = true;
	public float minMovement = 20;
	int SwipeID = -1;
	public bool die;
	public int num;
	public int previousno;
	public bool test;
	public Vector3 tpos;
	public bool nextno;
	public float speed = 6.0F;
	public float jumpSpeed = 8.0F;
	public float gravity = 20.0F;
	private Vector3 moveDirection = Vector3.zero;
	Quaternion moverot = Quaternion.identity;
	public int forwardspeed = 10;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () 
	{
		// The controller is fetched again on every frame, so whatever value the public field held
		// from the Inspector is overwritten.
		controller = GetComponent<CharacterController>();

		if (controller.isGrounded) {

			// Example: with forwardspeed 10 and speed 6, the local velocity is (0, 0, 60), turned
			// into world space by the character's rotation.
			moveDirection = new Vector3(0, 0, forwardspeed);
			moveDirection *= speed;
			moveDirection = transform.TransformDirection(moveDirection);
	 	}
		controller.Move(moveDirection * Time.deltaTime);
		// Gravity is subtracted after the move and builds up over airborne frames. While the
		// character is grounded, the vertical part is reset to 0 when the velocity is rebuilt.
		moveDirection.y -= gravity * Time.deltaTime;
	}


	void OnTriggerEnter(Collider other) 
	{
		if (other.collider.tag == "level") {


			// Flipping nextno makes consecutive triggers place theme1 and theme2 pieces in turn.
			nextno = !nextno;
				// Example: a trigger at z 1000 gives a target z of 595.
				tpos = other.transform.position + new Vector3 (0, 0, -405);
			if (nextno) {
						num = Random.Range (0, theme1.Length);
					theme1 [num].gameObject.transform.position = tpos;

					} 
			if (nextno == false) {
				num = Random.Range (0, theme2.Length);
				theme2 [num].gameObject.transform.position = tpos;
				}
				}
		if (other.gameObject.tag == "levelend") {
			test = false;
		}
				
	}
	void Check()
	{
		if (num == 0) {
			t2.transform.position = tpos;
			previousno = num;

						} 

		if (num == 1) {
			t1.transform.position = tpos;
			previousno = num;

		}
	
	}
}
