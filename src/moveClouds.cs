using UnityEngine;

public class moveClouds : MonoBehaviour {

	public Vector3 SPEED;
	public Vector3 START_POSITION;
	public Vector3 FINISH_POSITION;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void FixedUpdate()
	{
		// Only x is compared. When it wraps, the cloud resets fully to START_POSITION.
		if (transform.position.x >= FINISH_POSITION.x)
		{
			transform.position = START_POSITION;
		}
		transform.position += SPEED * Time.deltaTime;
	}
}
