// The host: does the engine's part. It builds the scene named on its command line ("Splash" first, as the
// game starts), steps frames, prints the log, and builds each scene the game asks for.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			List<string> rest = new List<string>(args);
			// A later launch: the saved settings of an earlier one say the intro was seen.
			if (rest.Remove("--later-launch")) PlayerPrefs.SetInt("Intro", 1);
			string scene = rest.Count > 0 ? rest[0] : "Splash";
			int frames = rest.Count > 1 ? int.Parse(rest[1]) : 500;
			Scenes.Install();
			Engine.LoadScene(scene);
			Engine.Step(frames);
			Debug.Log("Host: stopped after " + frames + " frames in scene " + Application.loadedLevelName);
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
				if (t.parent == null || t.parent.parent == null) Debug.Log("Host: active " + (t.parent == null ? "" : t.parent.name + "/") + t.name);
			return 0;
		}
	}

	/// <summary>The scene builders: each builds the objects a scene's scripts look up, as its scene file would.</summary>
	public static class Scenes
	{
		public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
		{
			{ "Splash", SplashBuilder.Build },
			{ "LevelScene", LevelSceneBuilder.Build },
			{ "TestScene", TestSceneBuilder.Build },
			{ "BattleScene", BattleSceneBuilder.Build },
		};

		public static void Install() { Engine.SceneBuilder = Build; ServicesBuilder.Register(); LevelSceneBuilder.RegisterPrefabs(); }

		public static void Build(string name)
		{
			Action build;
			if (builders.TryGetValue(name, out build))
			{
				build();
				Debug.Log("Host: built scene " + name);
			}
			else Debug.Log("Host: scene " + name + " can't be built yet");
		}

		/// <summary>A UI child (with a RectTransform) under parent.</summary>
		public static GameObject UI(GameObject parent, string name)
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			go.transform.SetParent(parent.transform, false);
			return go;
		}

		/// <summary>The scene's "Main Camera", which Camera.main finds.</summary>
		public static void MainCamera()
		{
			new GameObject("Main Camera").AddComponent<Camera>().gameObject.tag = "MainCamera";
		}

		/// <summary>A child object under parent, as a scene file nests them.</summary>
		public static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			return go;
		}
	}
}
