/*
 * Spawns six colored bird prefabs on repeating timers from this object's position. Start schedules
 * one timer per prefab, and all six share spawnDelay and spawnTime, so they fire together. Each
 * spawn clones its prefab here, parents the clone to this object, puts it on layer 8, makes its
 * BoxCollider2D a trigger and adds moveBird.
 */
using UnityEngine;

public class Spawn : MonoBehaviour 
{
	public GameObject YellowBird;
	public GameObject BlueBird;
	public GameObject PurpleBird;
	public GameObject RedBird;
	public GameObject GreenBird;
	public GameObject OrangeBird;

	// holds the most recently instantiated clone of each prefab.
	public GameObject cloneYellow;
	public GameObject cloneBlue;
	public GameObject clonePurple;
	public GameObject cloneRed;
	public GameObject cloneGreen;
	public GameObject cloneOrange;

	public GameObject bloodSplat;

	// time between two spawns
	public float spawnTime;
	
	// time delay before the first spawn
	public float spawnDelay = 1f;

	// Use this for initialization
	void Start () 
	{
		// Methods are found by string name, so a renamed Spawn method silently stops being called;
		// spawnDelay and spawnTime are read only once, here, and later edits do not change the
		// timers.
		InvokeRepeating("SpawnYellow", spawnDelay, spawnTime);
		InvokeRepeating("SpawnBlue", spawnDelay, spawnTime);
		InvokeRepeating("SpawnPurple", spawnDelay, spawnTime);
		InvokeRepeating("SpawnRed", spawnDelay, spawnTime);
		InvokeRepeating("SpawnGreen", spawnDelay, spawnTime);
		InvokeRepeating("SpawnOrange", spawnDelay, spawnTime);
	}

	void SpawnYellow()
	{
		cloneYellow = Instantiate (YellowBird, transform.position, transform.rotation) as GameObject;
		// Parenting means destroying or moving this spawner also destroys or moves every clone.
		cloneYellow.transform.parent = transform;
		cloneYellow.layer = 8;
		// If the prefab has no BoxCollider2D this throws, and moveBird is never added to that
		// clone.
		cloneYellow.GetComponent<BoxCollider2D> ().isTrigger = true;
		cloneYellow.AddComponent<moveBird>();
	}

	void SpawnBlue()
	{
		cloneBlue = Instantiate (BlueBird, transform.position, transform.rotation) as GameObject;
		cloneBlue.transform.parent = transform;
		cloneBlue.layer = 8;
		cloneBlue.GetComponent<BoxCollider2D> ().isTrigger = true;
		cloneBlue.AddComponent<moveBird>();
	}

	void SpawnPurple()
	{
		clonePurple = Instantiate (PurpleBird, transform.position, transform.rotation) as GameObject;
		clonePurple.transform.parent = transform;
		clonePurple.layer = 8;
		clonePurple.GetComponent<BoxCollider2D> ().isTrigger = true;
		clonePurple.AddComponent<moveBird>();
	}

	void SpawnRed()
	{
		cloneRed = Instantiate (RedBird, transform.position, transform.rotation) as GameObject;
		cloneRed.transform.parent = transform;
		cloneRed.layer = 8;
		cloneRed.GetComponent<BoxCollider2D> ().isTrigger = true;
		cloneRed.AddComponent<moveBird>();
	}

	void SpawnGreen()
	{
		cloneGreen = Instantiate (GreenBird, transform.position, transform.rotation) as GameObject;
		cloneGreen.transform.parent = transform;
		cloneGreen.layer = 8;
		cloneGreen.GetComponent<BoxCollider2D> ().isTrigger = true;
		cloneGreen.AddComponent<moveBird>();
	}

	void SpawnOrange()
	{
		cloneOrange = Instantiate (OrangeBird, transform.position, transform.rotation) as GameObject;
		cloneOrange.transform.parent = transform;
		cloneOrange.layer = 8;
		cloneOrange.GetComponent<BoxCollider2D> ().isTrigger = true;
		cloneOrange.AddComponent<moveBird>();
	}
}
