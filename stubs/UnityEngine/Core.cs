// Stand-in for the game engine's services (Time, PlayerPrefs, Resources, Application, SceneManager, Debug,
// Animator, Input, Screen, Camera): only the members the game calls, each doing the plainest real thing.
// Not the engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public const float frameTime = 0.02f;
		public static float timeScale = 1;
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; private set; }
		public static float deltaTime { get { return frameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return frameTime; } }
		internal static void advance()
		{
			frameCount++;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}
		internal static void reset() { time = timeSinceLevelLoad = 0; frameCount = 0; timeScale = 1; }
	}

	/// <summary>Saved settings, kept in memory.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		public static void Save() { }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Sprite : Object { }
	public class AudioClip : Object { public float length; }

	/// <summary>Text assets come from the Resources folder beside the program; art and sound load blank;
	/// prefabs are those the host registered.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Registers a prefab under its load path; the host does this as the engine's asset database.</summary>
		public static void Register(string path, Object prefab)
		{
			GameObject go = prefab as GameObject;
			if (go != null) go.isAsset = true;
			prefabs[path] = prefab;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			Object prefab;
			if (prefabs.TryGetValue(path, out prefab))
			{
				if (type.IsInstanceOfType(prefab)) return prefab;
				if (prefab is GameObject pg && typeof(Component).IsAssignableFrom(type)) return pg.GetComponent(type);
			}
			string name = Path.GetFileName(path);
			if (type == typeof(Sprite)) return new Sprite { name = name };
			if (type == typeof(AudioClip)) return new AudioClip { name = name };
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? "");
				if (Directory.Exists(dir))
					foreach (string file in Directory.GetFiles(dir, name + ".*"))
						if (Path.GetFileNameWithoutExtension(file) == name)
							return new TextAsset { name = name, text = File.ReadAllText(file) };
			}
			if (type == typeof(Object) && path.StartsWith("Sounds/")) return new AudioClip { name = name };
			if (type == typeof(Object) && path.StartsWith("Images/")) return new Sprite { name = name };
			return null;
		}

		public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { asset = Load(path, type), isDone = true }; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static string bundleIdentifier = "com.weldarel.game";
		/// <summary>The device's network state, read from the machine's interfaces; the host or a test may set it.</summary>
		public static NetworkReachability internetReachability = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		/// <summary>The last URL the game opened; the stand-in opens nothing.</summary>
		public static string openedURL;
		public static bool quitRequested;
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		public static void OpenURL(string url) { openedURL = url; Debug.Log("OpenURL " + url); }
		public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>Plays nothing; remembers the states it was asked to play.</summary>
	public class Animator : Behaviour
	{
		public readonly List<string> played = new List<string>();
		public string current { get { return played.Count > 0 ? played[played.Count - 1] : null; } }
		public void Play(string stateName) { Play(stateName, -1, 0); }
		public void Play(string stateName, int layer, float normalizedTime) { played.Add(stateName); }
		public void Play(int stateNameHash) { played.Add(stateNameHash.ToString()); }
	}

	public enum KeyCode { Escape }

	/// <summary>Input the host sets: pointer position, buttons and keys pressed this frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetMouseButtonDown(int button) { return mouseButtonsDown.Contains(button); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		internal static void reset() { mousePosition = Vector3.zero; frameEnded(); }
		/// <summary>A press counts for the frame it happened in.</summary>
		internal static void frameEnded() { mouseButtonsDown.Clear(); keysDown.Clear(); }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	/// <summary>An orthographic camera: screen pixels map onto the world around its position.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, p.z + c.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene loads at the start of the next frame: the current one is cleared and the host builds it.</summary>
		public static void LoadScene(string name) { Engine.requestScene(name); }
	}
}
