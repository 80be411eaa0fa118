// The start: does the engine's part for the game's scripts. It builds the level "main" that the scene
// would hold, then runs frames from commands typed one a line, printing what OnGUI drew.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Start()
	{
		Application.levels["main"] = Level;
		PlayerLoop.Load("main");
		Command("");
	}

	// tap, key KEYCODE, click TEXT, focus, wait SECONDS; any other line runs one frame
	public static void Command(string line)
	{
		string[] words = line.Split(' ', 2);
		int frames = 1;
		if (words[0] == "tap")
			Input.tap = true;
		else if (words[0] == "key")
			Input.key = Enum.Parse<KeyCode>(words[1]);
		else if (words[0] == "click")
			GUI.click = words[1];
		else if (words[0] == "focus")
			PlayerLoop.Broadcast("OnApplicationFocus", true);
		else if (words[0] == "wait")
			frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / 0.02f);
		for (int i = 0; i < frames && !Application.quit; i++)
			PlayerLoop.Frame(0.02f);
		Console.WriteLine(string.Join(" | ", GUI.texts));
	}

	public static void Level()
	{
		menuController menu = new GameObject("Menu").AddComponent<menuController>();
		menu.darkScreen = new Texture();
		menu.scoreStyle = new GUIStyle();
		menu.scoreStyleWhite = new GUIStyle();

		GameObject spawner = new GameObject("Spawner");
		spawner.transform.position = new Vector3(-2, 0, 0);
		Spawn spawn = spawner.AddComponent<Spawn>();
		spawn.spawnTime = 3;
		spawn.YellowBird = Bird("YellowBird");
		spawn.BlueBird = Bird("BlueBird");
		spawn.PurpleBird = Bird("PurpleBird");
		spawn.RedBird = Bird("RedBird");
		spawn.GreenBird = Bird("GreenBird");
		spawn.OrangeBird = Bird("OrangeBird");

		GameObject crusher = new GameObject("Crusher");
		crusher.AddComponent<Animator>();
		crusher.AddComponent<AudioSource>();
		inputGet input = crusher.AddComponent<inputGet>();
		input.crackSound = new AudioClip { name = "crack" };
		input.collideSound = new AudioClip { name = "collide" };
		Pipe("PipeTop", crusher, 5.5f);
		Pipe("PipeBot", crusher, -6.5f);
		crusher.AddComponent<CrusherClip>();

		new GameObject("BloodSplat").transform.position = new Vector3(0, -10, 0);

		moveClouds cloud = new GameObject("Cloud").AddComponent<moveClouds>();
		cloud.SPEED = new Vector3(0.2f, 0, 0);
		cloud.START_POSITION = new Vector3(-3, 3, 0);
		cloud.FINISH_POSITION = new Vector3(3, 3, 0);
		cloud.transform.position = cloud.START_POSITION;
	}

	static GameObject Bird(string name)
	{
		GameObject bird = new GameObject(name);
		PlayerLoop.scene.Remove(bird);
		bird.AddComponent<BoxCollider2D>().size = new Vector3(0.3f, 0.3f, 0);
		bird.AddComponent<AudioSource>().clip = new AudioClip { name = name + " squash" };
		bird.AddComponent<Animator>();
		return bird;
	}

	// open, a pipe stands clear of the birds' band (y 0 to 2.5); shut, PipeTop covers y -0.5 to 3.5 and
	// PipeBot below, so that a bird is not touched by both
	static void Pipe(string name, GameObject crusher, float y)
	{
		GameObject pipe = new GameObject(name);
		pipe.transform.parent = crusher.transform;
		pipe.transform.position = new Vector3(0, y, 0);
		pipe.AddComponent<BoxCollider2D>().size = new Vector3(1, 4, 0);
	}
}

// Does the part of the crusher's animation clip: while isTouched it shuts the pipes and sends the
// clip's events, and a quarter of a second later it opens them and sends SetBoolFalse.
public class CrusherClip : MonoBehaviour
{
	float shutAt = -1;

	void Update()
	{
		if (shutAt < 0 && GetComponent<Animator>().GetBool("isTouched"))
		{
			shutAt = Time.time;
			Move(-4);
			gameObject.SendMessage("playCollide");
			gameObject.SendMessage("playCrack");
		}
		else if (shutAt >= 0 && Time.time >= shutAt + 0.25f)
		{
			shutAt = -1;
			Move(4);
			gameObject.SendMessage("SetBoolFalse");
		}
	}

	// PipeTop moves by dy, PipeBot the other way
	void Move(float dy)
	{
		transform.children[0].position += new Vector3(0, dy, 0);
		transform.children[1].position += new Vector3(0, -dy, 0);
	}
}
