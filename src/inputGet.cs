/*
 * While menuController.STATE is "GAME", a left-click sets the Animator's isTouched flag; the other
 * methods clear it or play a clip through this object's AudioSource.
 */
using UnityEngine;

public class inputGet : MonoBehaviour {
	Animator anim;

	public AudioClip crackSound;
	public AudioClip collideSound;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if(menuController.STATE.Equals("GAME"))
		{
			if(Input.GetMouseButtonDown(0))
			{
				anim.SetBool("isTouched", true);
			}
		}
		
	}

	void SetBoolFalse()
	{
		anim.SetBool("isTouched", false);
	}

	void playCrack()
	{
		// Requires an AudioSource on this same object, looked up on every call.
		gameObject.GetComponent<AudioSource>().PlayOneShot(crackSound);
	}

	void playCollide()
	{
		gameObject.GetComponent<AudioSource>().PlayOneShot(collideSound);
	}
}
