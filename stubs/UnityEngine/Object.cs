// Stand-in for the game engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// MonoBehaviour): only the members the game calls, doing the plainest real thing. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Returns the bare name; Unity's ToString adds the type in parentheses after it.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Clone.Copy(original, null); }
		public static Object Instantiate(Object original, Transform parent) { return Clone.Copy(original, parent); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone.Copy(original, null); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (obj != null) Engine.destroyAfter(obj, t); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
			// Marks the root of the object's hierarchy. Unity applies DontDestroyOnLoad only to a
			// root object, or to a component on one, and only logs a warning for a child.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> l = new List<T>();
			foreach (GameObject go in Engine.sceneObjects())
				foreach (Component c in go.components)
					if (c is T t && go.activeInHierarchy) l.Add(t);
			return l.ToArray();
		}
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.sceneObjects())
				foreach (Component c in go.components)
					if (c is T t && go.activeInHierarchy) return t;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject != null && this is MonoBehaviour mb) Engine.enabledChanged(mb);
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableSent;
		internal List<Engine.Routine> routines = new List<Engine.Routine>();
		internal List<Engine.Invocation> invokes = new List<Engine.Invocation>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.startRoutine(this, routine); }
		public void StopAllCoroutines() { foreach (Engine.Routine r in routines) r.done = true; }
		public void Invoke(string methodName, float time) { invokes.Add(new Engine.Invocation(methodName, Time.time + time)); }
		public void CancelInvoke() { invokes.Clear(); }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal Engine.Routine routine;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool keepOnLoad, isAsset;
		internal readonly List<Component> components = new List<Component>();
		bool _active = true;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
			transform = rect ? new RectTransform() : new Transform();
			transform.gameObject = this;
			transform.name = name;
			this.components.Add(transform);
			Engine.register(this);
			foreach (Type t in components)
				if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}

		internal GameObject(string name, bool rect, bool asset)
		{
			this.name = name;
			isAsset = asset;
			transform = rect ? new RectTransform() : new Transform();
			transform.gameObject = this;
			transform.name = name;
			components.Add(transform);
			Engine.register(this);
		}

		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy
		{
			get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		internal bool inScene { get { return !transform.root.gameObject.isAsset && !destroyed; } }

		public void SetActive(bool value)
		{
			if (_active == value) return;
			bool was = activeInHierarchy;
			_active = value;
			bool now = activeInHierarchy;
			if (was != now && inScene) Engine.activationChanged(this, now);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			// The name is copied once. In Unity a component's name is its GameObject's name, so
			// renaming the GameObject later shows on every component there but not here.
			c.name = name;
			components.Add(c);
			if (c is MonoBehaviour mb && inScene && activeInHierarchy) Engine.wake(mb);
			return c;
		}

		public T GetComponent<T>() { foreach (Component c in components) if (!c.destroyed && c is T t) return t; return default(T); }
		public Component GetComponent(Type type) { foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c; return null; }
		public T[] GetComponents<T>() { List<T> l = new List<T>(); foreach (Component c in components) if (!c.destroyed && c is T t) l.Add(t); return l.ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> l = new List<T>();
			collect(this, l, includeInactive);
			return l.ToArray();
		}
		static void collect<T>(GameObject go, List<T> l, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components) if (!c.destroyed && c is T t) l.Add(t);
			foreach (Transform child in go.transform.children) collect(child.gameObject, l, includeInactive);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject go in Engine.sceneObjects())
			{
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parent;
					ok = t != null && t.name == parts[i];
				}
				if (ok && (!path.StartsWith("/") || t.parent == null)) return go;
			}
			return null;
		}
		/// <summary>
		/// A tag that nothing uses gives null here, unlike Unity, which throws when the tag is not
		/// defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.sceneObjects()) if (go.activeInHierarchy && go.tag == tag) return go;
			return null;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount { get { return children.Count; } }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			bool was = gameObject.activeInHierarchy && gameObject.inScene;
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(div(scale.x, ps.x), div(scale.y, ps.y), div(scale.z, ps.z));
			}
			bool now = gameObject.activeInHierarchy && gameObject.inScene;
			if (was != now) Engine.activationChanged(gameObject, now);
		}
		static float div(float a, float b) { return b == 0 ? 0 : a / b; }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(div(local.x, s.x), div(local.y, s.y), div(local.z, s.z));
		}
		public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		public Transform GetChild(int index) { return children[index]; }
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// Same as localPosition here, with anchors ignored. In Unity the anchored position is the
		/// pivot's offset from the anchor reference point.
		/// </summary>
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = value; } }
		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
		public Vector2 sizeDelta;
		public Vector2 anchorMin, anchorMax, pivot = new Vector2(0.5f, 0.5f);
		public Vector2 offsetMin, offsetMax;
		/// <summary>
		/// Always built from sizeDelta and pivot. In Unity, when the anchors are apart, the rect
		/// also takes in the parent's size.
		/// </summary>
		public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
	}

	/// <summary>Copies a hierarchy with its components' serialized fields; references inside the copy point at the copy.</summary>
	static class Clone
	{
		internal static Object Copy(Object original, Transform parent)
		{
			GameObject src = original is Component oc ? oc.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = copyTree(src, map);
			copy.isAsset = true;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) copyFields(c, (Component)pair.Value, map);
			copy.name = copy.transform.name = src.name + "(Clone)";
			copy.isAsset = false;
			if (parent != null) copy.transform.SetParent(parent, false);
			Engine.activationChanged(copy, copy.activeInHierarchy);
			return map[original];
		}

		static GameObject copyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, src.transform is RectTransform, true);
			go.tag = src.tag; go.layer = src.layer;
			go.SetActive(src.activeSelf);
			Transform st = src.transform, t = go.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			if (st is RectTransform sr) { RectTransform r = (RectTransform)t; r.sizeDelta = sr.sizeDelta; r.anchorMin = sr.anchorMin; r.anchorMax = sr.anchorMax; r.pivot = sr.pivot; }
			map[src] = go; map[st] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType());
				nc.gameObject = go; nc.name = go.name;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in st.children)
			{
				if (child.destroyed) continue;
				GameObject cc = copyTree(child.gameObject, map);
				cc.transform._parent = t; t.children.Add(cc.transform);
			}
			go.isAsset = false;
			return go;
		}

		static void copyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(IDictionary).IsAssignableFrom(f.FieldType)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					f.SetValue(to, remap(f.GetValue(from), map));
				}
			if (from is Behaviour b) ((Behaviour)to)._enabled = b._enabled;
		}

		static object remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) { Object n; return (object)o != null && map.TryGetValue(o, out n) ? n : value; }
			if (value is Events.UnityEvent ev) return ev.copy(map);
			if (value is Array arr && !arr.GetType().GetElementType().IsValueType)
			{
				Array copy = (Array)arr.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && !(value is Array))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(remap(item, map));
				return copy;
			}
			// Any other value is shared by the original and the copy, including arrays of value
			// types and instances of plain classes. Unity's copy gets its own array and its own
			// instance of a [Serializable] class.
			return value;
		}
	}
}
