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
		public static float unscaledTime { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; private set; }
		public static float deltaTime { get { return frameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return frameTime; } }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		internal static void advance()
		{
			frameCount++;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			unscaledTime += frameTime;
		}
		internal static void reset() { time = unscaledTime = timeSinceLevelLoad = 0; frameCount = 0; timeScale = 1; }
	}

	/// <summary>Saved settings, kept in memory.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void Save() { }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public byte[] bytes { get; internal set; }
	}

	public class Sprite : Object { }
	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture { }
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
			if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D { name = name };
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? "");
				if (Directory.Exists(dir))
					foreach (string file in Directory.GetFiles(dir, name + ".*"))
						if (Path.GetFileNameWithoutExtension(file) == name)
							return new TextAsset { name = name, text = File.ReadAllText(file), bytes = File.ReadAllBytes(file) };
			}
			if (type == typeof(Object) && path.StartsWith("Sounds/")) return new AudioClip { name = name };
			if (type == typeof(Object) && path.StartsWith("Images/")) return new Sprite { name = name };
			return null;
		}

		public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { asset = Load(path, type), isDone = true }; }

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> l = new List<T>();
			foreach (KeyValuePair<string, Object> p in prefabs) if (p.Key.StartsWith(path) && p.Value is T t) l.Add(t);
			return l.ToArray();
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, OSXEditor, LinuxPlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static string bundleIdentifier = "com.weldarel.game";
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool isEditor { get { return false; } }
		public static string persistentDataPath { get { return Path.GetTempPath(); } }
		public static int targetFrameRate = 50;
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
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception ex) { Console.WriteLine("Exception: " + ex); }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
	}

	/// <summary>Plays nothing; remembers the states it was asked to play and its parameters.</summary>
	public class Animator : Behaviour
	{
		public readonly List<string> played = new List<string>();
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1;
		public string current { get { return played.Count > 0 ? played[played.Count - 1] : null; } }
		public void Play(string stateName) { Play(stateName, -1, 0); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0); }
		public void Play(string stateName, int layer, float normalizedTime) { played.Add(stateName); }
		public void Play(int stateNameHash) { played.Add(stateNameHash.ToString()); }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void ResetTrigger(string name) { parameters.Remove(name); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool b && b; }
	}

	public enum KeyCode { None, Escape, Space, Return, Mouse0 }

	/// <summary>Input the host sets: pointer position, buttons and keys pressed this frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
		public static readonly HashSet<int> mouseButtonsHeld = new HashSet<int>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetMouseButtonDown(int button) { return mouseButtonsDown.Contains(button); }
		public static bool GetMouseButton(int button) { return mouseButtonsHeld.Contains(button); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		internal static void reset() { mousePosition = Vector3.zero; mouseButtonsDown.Clear(); mouseButtonsHeld.Clear(); keysDown.Clear(); }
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
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		/// <summary>The scene loads at the start of the next frame: the current one is cleared and the host builds it.</summary>
		public static void LoadScene(string name) { Engine.requestScene(name); }
		public static Scene GetActiveScene() { return new Scene { name = Application.loadedLevelName }; }
	}
}
