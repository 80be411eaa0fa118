/*
 * Moves one bird each physics step with gravity, a fixed forward speed and regular upward flaps,
 * tilts it nose-down as it falls, and sets menuController.STATE to GAME_OVER once it passes x 1.7.
 * Hitting a pipe plays a sound, leaves a short blood splat, adds to the score and crush count, and
 * removes the bird.
 */
using UnityEngine;

public class moveBird : MonoBehaviour {

	private bool didFlap;

	public Vector3 gravity;
	public Vector3 flapVelocity;
	public float forwardSpeed;
	private float flapInterval;

	public float maxSpeed = 5f;

	public Vector3 inpactBack;
	private bool impactBackTop;

	private AudioSource audioSource;
	private AudioClip clip;
	private GameObject blood;
	private Animator animator;

	private Vector3 velocity = Vector3.zero;

	// Use this for initialization
	void Start () {

		audioSource = gameObject.GetComponent<AudioSource> ();
		clip = audioSource.clip;

		animator = GetComponentInChildren<Animator> ();

		// The flap period is random between 0.5 and 1 s, and flapVelocity is 5 times it, so a 0.8
		// s period gives an upward kick of 4.
		flapInterval = Random.Range (0.5f, 1f);

		forwardSpeed = Random.Range (0.5f, menuController.difficulty+1);

		gravity.y = -9.8f;
		flapVelocity.y = 5f * flapInterval;

		InvokeRepeating ("Jump", 0.0f, flapInterval);
	}

	void Jump()
	{
		didFlap = true;
	}
	
	// Update is called once per frame
	void Update () {

	}
	void FixedUpdate()
	{
		velocity.x = forwardSpeed;
		velocity += gravity * Time.deltaTime;

		if (impactBackTop)
		{
			impactBackTop = false;
			velocity.x = -10;
		}
		
		if(didFlap)
		{
			animator.SetTrigger("DoFlap");
			
			didFlap = false;
			
			// Downward speed is cleared first, so every flap lifts the bird by the full kick.
			if(velocity.y < 0.0f)
				velocity.y = 0.0f;
			velocity += flapVelocity;
		}
		// The following needs to be at the bottom of FixedUpdate:
		transform.position += velocity * Time.deltaTime;
		float angle = 0;
		if(velocity.y < 0.0f)
			angle = Mathf.Lerp(0, -90, -velocity.y/maxSpeed);
		transform.rotation = Quaternion.Euler(0,0,angle);

		if(transform.position.x > 1.7)
				menuController.STATE = "GAME_OVER";

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name == "PipeTop" || other.name == "PipeBot")
		{
			AudioSource.PlayClipAtPoint(clip, transform.position);

			blood = (GameObject)Instantiate(GameObject.Find("BloodSplat"), transform.position, transform.rotation);
			Destroy(blood, .45f);
			menuController.SCORE += 1;
			menuController.incBirdsCrushed();
			Destroy (gameObject);
		}
	}
}
