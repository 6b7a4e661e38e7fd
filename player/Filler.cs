using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Does the Unity editor's part for a scene or prefab: every inspector field that the code uses and the scene
// left empty gets a blank placeholder object named after its field, as Unity's serializer would hold it.
public static class Filler
{
	// Arrays (and lists) are as long as the code indexes them; the default covers the rest of the arrays.
	public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>();
	public const int DefaultArrayLength = 10;

	static readonly Assembly game = typeof(MenuUIController).Assembly;
	static readonly List<Component> made = new List<Component>();

	// Fields that the code leaves empty in the scene and loads itself when they are.
	public static readonly HashSet<string> Skip = new HashSet<string>();
	// Screens that the scene keeps shown from its start, though they have enable().
	public static readonly HashSet<string> Shown = new HashSet<string>();
	// Fields that hold a prefab (Instantiate's original): its placeholder is an asset of its own, outside the scene.
	public static readonly HashSet<string> Prefabs = new HashSet<string>();
	static bool prefab;
	// Plain inspector numbers and flags that the scene set and no code sets ("Class.field" → value).
	public static readonly Dictionary<string, object> Values = new Dictionary<string, object>();
	// Elements that the code finds by name ("Class.field" → format; {0} = index from 0, {1} = from 1), where the scene named them so.
	public static readonly Dictionary<string, string> Names = new Dictionary<string, string>();
	// Fields that the prefab held inside a container of the same component, which the code hides ("Class.field" → container
	// field; element by element where both are arrays).
	public static readonly Dictionary<string, string> Inside = new Dictionary<string, string>();
	// A placeholder widget's alpha as the prefab held it ("Class.field" → alpha), and the widgets it held switched off.
	public static readonly Dictionary<string, float> Alpha = new Dictionary<string, float>();
	public static readonly HashSet<string> Off = new HashSet<string>();

	// An asset root with the given components on it, not yet filled.
	public static GameObject Root(string name, params Type[] components)
	{
		bool asset = Engine.AssetMode;
		Engine.AssetMode = true;
		GameObject go = new GameObject(name);
		foreach (Type t in components) go.AddComponent(t);
		Engine.AssetMode = asset;
		return go;
	}

	// Fills the roots together, so that one scene shares its single instances.
	public static void Fill(params GameObject[] roots)
	{
		bool asset = Engine.AssetMode;
		Engine.AssetMode = true;
		foreach (GameObject root in roots) made.AddRange(root.GetComponentsInChildren<Component>(true));
		for (int i = 0; i < made.Count; i++) FillComponent(made[i]);
		foreach (Component c in made) Nest(c);
		made.Clear();
		Engine.AssetMode = asset;
	}

	// The scene's one instance of a game type, where the scene already has one.
	static Component Existing(Type t)
	{
		foreach (Component c in made) if (c != null && t.IsInstanceOfType(c)) return c;
		return null;
	}

	static void FillComponent(Component c)
	{
		for (Type t = c.GetType(); t != null && t.Assembly == game; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				if (Skip.Contains(t.Name + "." + f.Name) || f.IsInitOnly || f.IsDefined(typeof(HideInInspector), false) || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
				object v;
				if (Values.TryGetValue(t.Name + "." + f.Name, out v)) { f.SetValue(c, v); continue; }
				v = f.GetValue(c);
				if (v != null && !(v is UnityEngine.Object)) continue;
				if (v is UnityEngine.Object o && o != null) continue;
				prefab = Prefabs.Contains(t.Name + "." + f.Name);
				object nv = Value(c, f.FieldType, f.Name, true);
				if (nv != null) f.SetValue(c, nv);
				float a;
				if (Alpha.TryGetValue(t.Name + "." + f.Name, out a)) foreach (UIRect r in Each(nv)) r.alpha = a;
				if (Off.Contains(t.Name + "." + f.Name)) foreach (Behaviour b in Each(nv)) b.enabled = false;
			}
		}
	}

	static void Nest(Component c)
	{
		for (Type t = c.GetType(); t != null && t.Assembly == game; t = t.BaseType)
			foreach (var kv in Inside.Where(kv => kv.Key.StartsWith(t.Name + ".")))
			{
				object item = t.GetField(kv.Key.Substring(t.Name.Length + 1)).GetValue(c), box = t.GetField(kv.Value).GetValue(c);
				IList items = Each(item), boxes = box as IList;
				for (int i = 0; i < items.Count; i++) Tr(items[i]).parent = Tr(boxes != null ? boxes[i] : box);
			}
	}

	static IList Each(object o) { return o as IList ?? new[] { o }; }

	static Transform Tr(object o) { return o is GameObject g ? g.transform : ((Component)o).transform; }

	static object Value(Component owner, Type type, string name, bool single)
	{
		if (type == typeof(string)) return "";
		if (type.IsArray)
		{
			Type et = type.GetElementType();
			int n;
			if (!ArrayLengths.TryGetValue(owner.GetType().Name + "." + name, out n)) n = IsObject(et) || Serializable(et) ? DefaultArrayLength : 0;
			Array a = Array.CreateInstance(et, n);
			for (int i = 0; i < n; i++) a.SetValue(Value(owner, et, Element(owner, name, i), false), i);
			return a;
		}
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
		{
			IList l = (IList)Activator.CreateInstance(type);
			Type et = type.GetGenericArguments()[0];
			int n;
			ArrayLengths.TryGetValue(owner.GetType().Name + "." + name, out n);
			for (int i = 0; i < n; i++) l.Add(et.IsValueType ? Activator.CreateInstance(et) : Value(owner, et, Element(owner, name, i), false));
			return l;
		}
		if (type == typeof(GameObject)) return Child(owner, name).gameObject;
		if (type == typeof(Transform)) return Child(owner, name);
		if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
		{
			if (single && type.Assembly == game)
			{
				Component e = Existing(type);
				if (e != null) return e;
			}
			Transform tr = Child(owner, name);
			Component nc = tr.gameObject.AddComponent(type);
			made.Add(nc);
			if (HasEnable(type)) tr.gameObject.SetActive(false);
			return nc;
		}
		if (Serializable(type))
		{
			// A serialized row of widgets (e.g. UIfightinfo): its object fields are filled like the owner's.
			object o = Activator.CreateInstance(type);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (IsObject(f.FieldType) && f.GetValue(o) == null) f.SetValue(o, Value(owner, f.FieldType, name + f.Name, false));
			return o;
		}
		return null;
	}

	static string Element(Component owner, string name, int i)
	{
		string f;
		return Names.TryGetValue(owner.GetType().Name + "." + name, out f) ? string.Format(f, i, i + 1) : name + i;
	}

	static bool IsObject(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

	static bool Serializable(Type t) { return t.IsClass && t.Assembly == game && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(UnityEngine.Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null; }

	// A screen of this game shows itself with enable() (or enable(args) and disable); it starts hidden, as the scenes kept it.
	static bool HasEnable(Type t)
	{
		if (Shown.Contains(t.Name)) return false;
		var m = t.GetMethods(BindingFlags.Public | BindingFlags.Instance);
		return m.Any(x => x.Name == "enable" && x.GetParameters().Length == 0) || m.Any(x => x.Name == "enable") && m.Any(x => x.Name == "disable");
	}

	static Transform Child(Component owner, string name)
	{
		GameObject go = new GameObject(name);
		if (!prefab) go.transform.parent = owner.transform;
		return go.transform;
	}
}
