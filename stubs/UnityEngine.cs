// Stand-in for the Unity engine: only the members the game's scripts and the example use, and a player loop that calls their messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity => new Quaternion();
		/// <summary>
		/// Holds only the Euler angles it was built from, not Unity's x, y, z and w components.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public struct Matrix4x4
	{
		public Vector3 translation, scale;
		public Quaternion rotation;

		/// <summary>
		/// Keeps the three parts as given instead of computing a matrix as Unity does.
		/// </summary>
		public static Matrix4x4 TRS(Vector3 t, Quaternion r, Vector3 s) => new Matrix4x4 { translation = t, rotation = r, scale = s };
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public enum KeyCode { Escape, Menu }

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		// time is the scaled clock that Invoke and Destroy timers run on
		public static float deltaTime, timeScale = 1, time;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 by 800 here, where Unity gives the size of the actual screen or window.
		/// </summary>
		public static int width => 480;
		public static int height => 800;
	}

	public static class Input
	{
		// set by the host for one frame
		public static bool tap;
		public static KeyCode? key;

		public static bool GetMouseButtonDown(int button) => button == 0 && tap;
		public static bool GetKeyDown(KeyCode k) => key == k;
	}

	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject g = (GameObject)original;
			GameObject copy = Clone(g, position + g.transform.position * -1);
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Clone(GameObject g, Vector3 offset)
		{
			GameObject copy = new GameObject(g.name);
			copy.layer = g.layer;
			copy.transform.position = g.transform.position + offset;
			copy.transform.rotation = g.transform.rotation;
			foreach (Component c in g.components)
			{
				if (c is Transform)
					continue;
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				if (k is Animator)
					((Animator)k).values = new Dictionary<string, bool>();
				copy.components.Add(k);
			}
			foreach (Transform child in g.transform.children)
				Clone(child.gameObject, offset).transform.parent = copy.transform;
			return copy;
		}

		public static void Destroy(Object obj, float t = 0)
		{
			GameObject g = obj as GameObject ?? ((Component)obj).gameObject;
			PlayerLoop.destroys.Add((g, Time.time + t));
		}
	}

	public class GameObject : Object
	{
		public int layer;
		public Transform transform;
		public List<Component> components = new List<Component>();

		// a new object is live in the scene; the host takes a prefab out of PlayerLoop.scene
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.scene.Add(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name) => PlayerLoop.scene.Find(g => g.name == name);

		/// <summary>
		/// A method that no behaviour has is skipped silently here, where Unity's SendMessage by
		/// default logs an error for a message with no receiver.
		/// </summary>
		public void SendMessage(string method)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				PlayerLoop.Send(b, method);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;
		public override string name => gameObject.name;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>()
		{
			T c = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (c == null)
					c = child.GetComponentInChildren<T>();
			return c;
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// Each transform keeps its own world position, so moving a parent does not carry its
		/// children along as it does in Unity; CrusherClip moves each pipe itself.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation;
		public List<Transform> children = new List<Transform>();
		Transform up;

		public Transform parent
		{
			get { return up; }
			set
			{
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
			}
		}
	}

	public class MonoBehaviour : Component
	{
		public void InvokeRepeating(string method, float delay, float rate)
		{
			PlayerLoop.timers.Add(new PlayerLoop.Timer { behaviour = this, method = method, next = Time.time + delay, rate = rate });
		}
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector3 size;
	}

	public class Animator : Component
	{
		internal Dictionary<string, bool> values = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) => values[name] = value;
		public void SetTrigger(string name) => values[name] = true;
		public bool GetBool(string name) => values.GetValueOrDefault(name);
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void PlayOneShot(AudioClip clip) => PlayClipAtPoint(clip, transform.position);
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("Sound: " + clip.name);
	}

	public class Texture : Object
	{
	}

	public class GUIStyle
	{
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;
		// what OnGUI drew in the last frame, and the button text that the host clicks in this one
		public static List<string> texts = new List<string>();
		public static string click;

		static string Plain(string text) => Regex.Replace(text, "<[^>]+>", "");

		/// <summary>
		/// Draws nothing, where Unity draws the texture.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image)
		{
		}

		public static void Label(Rect position, string text, GUIStyle style = null) => texts.Add(Plain(text));

		/// <summary>
		/// Nothing is drawn and no mouse is tested, unlike Unity: the button reports a press when
		/// its plain text equals GUI.click for this frame.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			texts.Add("[" + Plain(text) + "]");
			return Plain(text) == click;
		}
	}

	public static class Application
	{
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static string loading;
		public static bool quit;

		public static void LoadLevel(string name) => loading = name;
		public static void Quit() => quit = true;
	}

	public static class PlayerPrefs
	{
		// null until first use, when PlayerPrefs.txt is read
		public static Dictionary<string, int> values;

		/// <summary>
		/// Keys and ints are kept in PlayerPrefs.txt in the working folder, one key=value a line,
		/// rather than in Unity's platform store.
		/// </summary>
		static Dictionary<string, int> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, int>();
				if (File.Exists("PlayerPrefs.txt"))
					foreach (string line in File.ReadAllLines("PlayerPrefs.txt"))
						values[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
			}
			return values;
		}

		public static int GetInt(string key) => Values().GetValueOrDefault(key);
		public static void SetInt(string key, int value) => Values()[key] = value;
		public static void Save() => File.WriteAllLines("PlayerPrefs.txt", Values().Select(p => p.Key + "=" + p.Value));
	}

	public static class Social
	{
		public static ISocialPlatform Active;

		public static void ReportProgress(string id, double progress, Action<bool> callback) => Active.ReportProgress(id, progress, callback);
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
	}

	public static class PlayerLoop
	{
		public class Timer
		{
			public MonoBehaviour behaviour;
			public string method;
			public float next, rate;
		}

		public static List<GameObject> scene = new List<GameObject>();
		internal static List<Timer> timers = new List<Timer>();
		internal static List<(GameObject obj, float due)> destroys = new List<(GameObject, float)>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static void Send(MonoBehaviour b, string method, params object[] args)
		{
			b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
		}

		static MonoBehaviour[] Behaviours() => scene.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray()).ToArray();

		public static void Broadcast(string method, params object[] args)
		{
			foreach (MonoBehaviour b in Behaviours())
				Send(b, method, args);
		}

		// empties the scene and builds the level registered under that name
		public static void Load(string level)
		{
			scene.Clear();
			timers.Clear();
			destroys.Clear();
			started.Clear();
			Application.levels[level]();
		}

		public static void Frame(float dt)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (started.Add(b))
					Send(b, "Start");
			Time.deltaTime = dt * Time.timeScale;
			if (Time.timeScale > 0)
			{
				Time.time += Time.deltaTime;
				Broadcast("FixedUpdate");
				Triggers();
				timers.RemoveAll(t => !scene.Contains(t.behaviour.gameObject));
				foreach (Timer t in timers.ToArray())
					for (; t.next <= Time.time; t.next += t.rate)
						Send(t.behaviour, t.method);
			}
			Broadcast("Update");
			GUI.texts.Clear();
			Broadcast("OnGUI");
			foreach (var d in destroys.ToArray())
				if (d.due <= Time.time)
				{
					destroys.Remove(d);
					Remove(d.obj);
				}
			Input.tap = false;
			Input.key = null;
			GUI.click = null;
			if (Application.loading != null)
			{
				Broadcast("OnDestroy");
				Load(Application.loading);
				Application.loading = null;
			}
		}

		// sends OnTriggerEnter2D for each pair of boxes that begins to overlap where one is a trigger
		static void Triggers()
		{
			BoxCollider2D[] boxes = scene.SelectMany(g => g.components.OfType<BoxCollider2D>()).ToArray();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			foreach (BoxCollider2D a in boxes)
				foreach (BoxCollider2D b in boxes)
				{
					Vector3 p = a.transform.position, q = b.transform.position;
					// Only box centres and sizes count here; Unity also needs a Rigidbody2D on one
					// of the pair and takes scale and rotation into account.
					if (a == b || !(a.isTrigger || b.isTrigger) || Math.Abs(p.x - q.x) * 2 >= a.size.x + b.size.x || Math.Abs(p.y - q.y) * 2 >= a.size.y + b.size.y)
						continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)))
						foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToArray())
							Send(m, "OnTriggerEnter2D", b);
				}
			touching = now;
		}

		static void Remove(GameObject g)
		{
			scene.Remove(g);
			foreach (Transform child in g.transform.children.ToArray())
				Remove(child.gameObject);
			g.transform.parent = null;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string id, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
	}
}
