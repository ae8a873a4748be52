// Stand-in for the Unity engine (its 3.x API): not the engine, only the members that the game's
// scripts call, with the engine's meaning, and a frame loop (Engine) that example/ drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The scene and its frame loop, as the engine runs them
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// One frame's length: 1/64 s adds up exactly in floats
		/// </summary>
		public const float FrameSeconds = 1f / 64f;
		public static List<GameObject> objects = new List<GameObject>();
		public static bool running;
		public static bool quit;
		internal static List<(float due, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();

		/// <summary>
		/// Starts from an empty scene
		/// </summary>
		public static void NewScene()
		{
			objects.Clear();
			invokes.Clear();
			running = quit = false;
			Time.time = Time.realtimeSinceStartup = 0f;
			Time.timeScale = 1f;
		}

		/// <summary>
		/// Runs frames for that many seconds, or until the game quits
		/// </summary>
		public static void Run(float seconds)
		{
			for(int n = (int)Math.Ceiling(seconds / FrameSeconds); n > 0 && !quit; n--)
			{
				Frame();
			}
		}

		/// <summary>
		/// One frame: OnEnable on the first, Start before the first Update, Update, due Invokes;
		/// a key or mouse press lasts this frame
		/// </summary>
		public static void Frame()
		{
			Time.deltaTime = FrameSeconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += FrameSeconds;
			List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			if(!running)
			{
				running = true;
				behaviours.Where(b => b.isLive).ToList().ForEach(b => b.Call("OnEnable"));
			}
			foreach(MonoBehaviour b in behaviours.Where(b => b.isLive && !b.started))
			{
				b.started = true;
				b.Call("Start");
			}
			foreach(MonoBehaviour b in behaviours.Where(b => b.isLive && b.started))
			{
				b.Call("Update");
			}
			foreach(var due in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(due);
				due.target.Call(due.method);
			}
			Input.keyDown = null;
			Input.mouseButtonDown = Input.mouseButtonUp = -1;
		}
	}

	public class GameObject
	{
		public string name;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		private bool isActive = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>
		/// This object alone; once the scene runs, its behaviours get OnEnable or OnDisable at once
		/// </summary>
		public bool active
		{
			get { return isActive; }
			set
			{
				if(isActive == value)
				{
					return;
				}
				isActive = value;
				foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => Engine.running && b.enabled).ToList())
				{
					b.Call(value ? "OnEnable" : "OnDisable");
				}
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach(Transform child in transform)
			{
				child.gameObject.SetActiveRecursively(state);
			}
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Calls the method of that name, whatever its access, on each of this object's behaviours
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call(methodName, value));
		}
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			foreach(Transform child in transform)
			{
				found = found ?? child.GetComponentInChildren<T>();
			}
			return found;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool isLive { get { return enabled && gameObject.active; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((Time.time + time, this, methodName));
		}

		internal void Call(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null)
			{
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Quaternion rotation;
		private Transform parentTransform;
		private List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public void Translate(float x, float y, float z)
		{
			position = new Vector3(position.x + x, position.y + y, position.z + z);
		}

		public Transform GetChild(int index) { return children[index]; }
		public int GetChildCount() { return children.Count; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Bounds bounds;
	}

	/// <summary>
	/// A legacy animation: which clip plays
	/// </summary>
	public class Animation : Behaviour
	{
		public string clip;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Play(string name) { clip = name; isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Collider : Component
	{
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Lerp(float from, float to, float t) { return from + (to - from) * Math.Clamp(t, 0f, 1f); }
	}

	public static class Random
	{
		private static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float realtimeSinceStartup;
		public static float timeScale = 1f;
	}

	public enum KeyCode { Escape, Menu }

	/// <summary>
	/// What is pressed this frame, set by the one who runs the frames
	/// </summary>
	public static class Input
	{
		public static KeyCode? keyDown;
		public static int mouseButtonDown = -1;
		public static int mouseButtonUp = -1;
		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
		public static bool GetMouseButtonDown(int button) { return mouseButtonDown == button; }
		public static bool GetMouseButtonUp(int button) { return mouseButtonUp == button; }
	}

	public static class Application
	{
		public static void Quit() { Engine.quit = true; }
	}

	/// <summary>
	/// Read from PlayerPrefs.txt in the working folder (key=value lines), if there is one
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> values;

		private static Dictionary<string, int> Values
		{
			get
			{
				if(values == null)
				{
					values = File.Exists("PlayerPrefs.txt")
						? File.ReadAllLines("PlayerPrefs.txt").Select(l => l.Split('=')).Where(kv => kv.Length == 2).ToDictionary(kv => kv[0].Trim(), kv => int.Parse(kv[1]))
						: new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
	}
}
