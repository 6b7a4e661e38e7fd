// Stands in for UnityEngine.GameObject: name, tag, active state, components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool active = true, live, keep;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, !Engine.AssetMode) { if (live) Engine.all.Add(this); }
		internal GameObject(string name, bool live)
		{
			this.name = name; this.live = live;
			comps.Add(new Transform { go = this });
		}

		public Transform transform => (Transform)comps[0];
		public GameObject gameObject => this;
		public Renderer renderer => GetComponent<Renderer>();
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.par == null || transform.par.gameObject.activeInHierarchy);
		/// <summary>
		/// An undefined tag simply compares false here, where Unity reports the tag as not defined.
		/// </summary>
		public bool CompareTag(string tag) => this.tag == tag;

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			Engine.Changed(this, was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this; comps.Add(c);
			if (live && c is MonoBehaviour mb && activeInHierarchy) Engine.Wake(mb);
			return c;
		}

		public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
		public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var l = new List<T>();
			Collect(transform, includeInactive, l);
			return l.ToArray();
		}
		static void Collect<T>(Transform t, bool all, List<T> l)
		{
			if (!all && !t.gameObject.activeInHierarchy) return;
			l.AddRange(t.gameObject.comps.OfType<T>());
			foreach (var k in t.kids) Collect(k, all, l);
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null);
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy) return;
			// A message that no component handles is dropped without a word here, where Unity's
			// default SendMessage logs that it had no receiver.
			foreach (var c in comps.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) { if (value == null) mb.Call(methodName); else mb.Call(methodName, value); }
		}

		public static GameObject Find(string name)
		{
			var parts = name.TrimStart('/').Split('/');
			foreach (var g in Engine.all)
			{
				if (g.destroyed || g.name != parts[0] || !g.activeInHierarchy) continue;
				if (parts.Length == 1) return g;
				if (g.transform.par != null) continue;
				var t = g.transform.Find(string.Join("/", parts.Skip(1)));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}
}
