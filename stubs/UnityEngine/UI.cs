// Stand-in for the engine's UI and events (UnityEngine.UI, UnityEngine.Events): they draw nothing; they keep
// what the game sets so the host and tests can read it, and a button's onClick runs its listeners.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
		/// <summary>A copy for an instantiated object: a call on an object inside the copy goes to its copy.</summary>
		internal UnityEvent copy(Dictionary<Object, Object> map)
		{
			UnityEvent c = (UnityEvent)Activator.CreateInstance(GetType());
			Object n;
			foreach (UnityAction a in listeners)
				c.listeners.Add(a.Target is Object o && map.TryGetValue(o, out n) ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), n, a.Method) : a);
			return c;
		}
	}

	public delegate void UnityAction();
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
