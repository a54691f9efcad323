// Stand-in for the game engine's player loop: the host (or a test) steps frames; each frame runs Start,
// Update, Invoke, coroutines and LateUpdate on the active scene objects, then the pending destroys.
// A scene load asks the host to build the named scene. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Any message whose method returns an IEnumerator is started here as a coroutine, Update and
	/// LateUpdate included. Unity does this for Start, but it logs an error for an Update written
	/// as a coroutine and does not run it.
	/// </summary>
	public static class Engine
	{
		static readonly List<GameObject> all = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;

		/// <summary>Builds the named scene; set by the host.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Exceptions thrown by the game's scripts; the engine logs them and goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		internal class Routine
		{
			internal MonoBehaviour owner;
			internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
			internal object wait;
			internal float resumeAt;
			internal bool done;
			internal int frame;
		}

		internal class Invocation
		{
			internal string method;
			internal float time;
			internal Invocation(string method, float time) { this.method = method; this.time = time; }
		}

		/// <summary>An asset root: not in the scene, so nothing on it wakes until it is instantiated.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, false, true); }
		public static GameObject UIPrefab(string name) { return new GameObject(name, true, true); }

		/// <summary>Clears the scene, the objects kept across loads, the clock and the registered prefabs.</summary>
		public static void Reset()
		{
			foreach (GameObject go in all.ToArray()) if (go.transform.parent == null) destroyNow(go);
			all.Clear();
			pendingDestroy.Clear();
			pendingScene = null;
			Errors.Clear();
			Resources.prefabs.Clear();
			Time.reset();
			Input.reset();
			Application.loadedLevelName = "";
		}

		/// <summary>Loads a scene now: the host builds it.</summary>
		public static void LoadScene(string name) { pendingScene = name; loadPending(); }

		public static void Step(int frames)
		{
			for (int i = 0; i < frames; i++) Step();
		}

		public static void Step()
		{
			loadPending();
			Time.advance();
			List<MonoBehaviour> list = behaviours();
			foreach (MonoBehaviour mb in list)
				if (!mb.started && live(mb)) { mb.started = true; send(mb, "Start"); }
			foreach (MonoBehaviour mb in list) if (mb.started && live(mb)) send(mb, "Update");
			foreach (MonoBehaviour mb in list) if (!mb.destroyed) runInvokes(mb);
			foreach (MonoBehaviour mb in list)
				if (!mb.destroyed && mb.gameObject.activeInHierarchy)
					foreach (Routine r in mb.routines.ToArray()) if (r.frame != Time.frameCount) advance(r);
			foreach (MonoBehaviour mb in list) if (mb.started && live(mb)) send(mb, "LateUpdate");
			foreach (KeyValuePair<Object, float> d in pendingDestroy.ToArray())
				if (d.Value <= Time.time) { pendingDestroy.Remove(d); destroyNow(d.Key); }
			Input.frameEnded();
		}

		static bool live(MonoBehaviour mb) { return !mb.destroyed && mb.isActiveAndEnabled && mb.gameObject.inScene; }

		static List<MonoBehaviour> behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in sceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is MonoBehaviour mb && mb.awoken) list.Add(mb);
			return list;
		}

		static void loadPending()
		{
			if (pendingScene == null) return;
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in all.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad && !go.isAsset) destroyNow(go);
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			if (SceneBuilder != null) SceneBuilder(name);
			else Debug.Log("Engine: no host to build scene " + name);
		}

		internal static void requestScene(string name) { pendingScene = name; }

		internal static void register(GameObject go) { all.Add(go); }

		internal static List<GameObject> sceneObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in all) if (go.inScene) list.Add(go);
			return list;
		}

		internal static void activationChanged(GameObject go, bool active)
		{
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (active) wake(mb);
				else if (!mb.gameObject.activeInHierarchy)
				{
					foreach (Routine r in mb.routines) r.done = true;
					mb.routines.Clear();
					if (mb.enableSent) { mb.enableSent = false; send(mb, "OnDisable"); }
				}
			}
		}

		internal static void wake(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.gameObject.inScene || !mb.gameObject.activeInHierarchy) return;
			if (!mb.awoken) { mb.awoken = true; send(mb, "Awake"); }
			if (mb.enabled && !mb.enableSent && !mb.destroyed) { mb.enableSent = true; send(mb, "OnEnable"); }
		}

		internal static void enabledChanged(MonoBehaviour mb)
		{
			if (mb.enabled) wake(mb);
			else if (mb.enableSent) { mb.enableSent = false; send(mb, "OnDisable"); }
		}

		internal static MethodInfo findMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a message method if the script has it; an exception is logged, as the engine does.</summary>
		internal static void send(MonoBehaviour mb, string message)
		{
			MethodInfo m = findMethod(mb.GetType(), message);
			if (m == null) return;
			try
			{
				object result = m.Invoke(mb, null);
				if (result is IEnumerator e) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { fail(ex.InnerException); }
		}

		static void fail(Exception ex)
		{
			Errors.Add(ex);
			Debug.LogError(ex.ToString());
		}

		internal static Coroutine startRoutine(MonoBehaviour mb, IEnumerator e)
		{
			// It runs to its first yield now and resumes from the next frame on.
			Routine r = new Routine { owner = mb, frame = Time.frameCount };
			r.stack.Push(e);
			mb.routines.Add(r);
			advance(r);
			return new Coroutine { routine = r };
		}

		static void advance(Routine r)
		{
			if (r.done) { r.owner.routines.Remove(r); return; }
			if (!ready(r)) return;
			r.wait = null;
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { fail(ex); r.done = true; break; }
				if (r.done) break;
				if (!more) { r.stack.Pop(); continue; }
				object cur = top.Current;
				if (cur is IEnumerator nested) { r.stack.Push(nested); continue; }
				if (cur is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
				r.wait = cur;
				return;
			}
			r.done = true;
			r.owner.routines.Remove(r);
		}

		static bool ready(Routine r)
		{
			object w = r.wait;
			if (w is WaitForSeconds) return Time.time >= r.resumeAt;
			if (w is CustomYieldInstruction c) return !c.keepWaiting;
			if (w is Coroutine co) return co.routine.done;
			if (w is AsyncOperation op) return op.isDone;
			return true;
		}

		static void runInvokes(MonoBehaviour mb)
		{
			foreach (Invocation inv in mb.invokes.ToArray())
			{
				if (inv.time > Time.time || !mb.invokes.Contains(inv)) continue;
				mb.invokes.Remove(inv);
				MethodInfo m = findMethod(mb.GetType(), inv.method);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.method + " couldn't be called."); continue; }
				try { m.Invoke(mb, null); }
				catch (TargetInvocationException ex) { fail(ex.InnerException); }
			}
		}

		internal static void destroyAfter(Object obj, float t)
		{
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void destroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) destroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) if (!(c is Transform)) destroyNow(c);
				if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
				go.transform._parent = null;
				go.destroyed = true;
				go.transform.destroyed = true;
				all.Remove(go);
			}
			else if (obj is Transform t) destroyNow(t.gameObject);
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.enableSent) { mb.enableSent = false; send(mb, "OnDisable"); }
					if (mb.awoken) send(mb, "OnDestroy");
					mb.routines.Clear();
					mb.invokes.Clear();
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
