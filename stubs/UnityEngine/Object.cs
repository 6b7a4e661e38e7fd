// Stands in for UnityEngine.Object: name, null-when-destroyed, Instantiate (copies a whole tree), Destroy at end of frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		string objName = "";
		public virtual string name { get => objName; set => objName = value; }
		public int GetInstanceID() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
		public override int GetHashCode() => id;

		static bool Gone(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Gone(o);

		public static void Destroy(Object obj) { if (!Gone(obj)) Engine.toDestroy.Add(obj); }
		public static void DestroyObject(Object obj) => Destroy(obj);
		public static void DestroyImmediate(Object obj) { if (!Gone(obj)) Engine.Kill(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			var t = target is Component c ? c.transform : (target as GameObject)?.transform;
			if (t == null) return;
			while (t.par != null) t = t.par;
			t.gameObject.keep = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var o = Instantiate(original);
			var t = o is Component c ? c.transform : (o as GameObject)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

		public static Object Instantiate(Object original)
		{
			var src = original as GameObject ?? (original as Component)?.gameObject;
			// Objects that are neither GameObjects nor Components get a shallow field copy here,
			// so their arrays and lists stay shared with the original, whereas Unity copies their
			// serialized data.
			if (src == null) { var m = (Object)MemberwiseCloneOf(original); m.id = ++nextId; m.name = original.name + "(Clone)"; return m; }
			var map = new Dictionary<Object, Object>();
			var gos = new List<GameObject>();
			bool live = !Engine.AssetMode;
			var root = CloneGo(src.transform, null, map, gos, live);
			root.name = src.name + "(Clone)";
			root.transform.lp = src.transform.position; root.transform.lr = src.transform.rotation;
			foreach (var pair in map)
			{
				if (pair.Key is Transform || pair.Key is GameObject) continue;
				// Every instance field is copied, including private fields without
				// [SerializeField] and types Unity does not serialize; Unity copies only
				// serialized fields and leaves the rest at their initial values. [Serializable]
				// class values here are shallow copies whose inner Object references are not
				// remapped.
				foreach (var f in Fields(pair.Key.GetType())) f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
			}
			if (live) { Engine.all.AddRange(gos); if (root.activeSelf) Engine.Enable(root); }
			return map[original];
		}

		static GameObject CloneGo(Transform st, Transform parent, Dictionary<Object, Object> map, List<GameObject> gos, bool live)
		{
			var s = st.gameObject;
			var g = new GameObject(s.name, live) { active = s.active, tag = s.tag, layer = s.layer };
			gos.Add(g); map[s] = g;
			var t = g.transform; map[st] = t;
			t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
			if (parent != null) { t.par = parent; parent.kids.Add(t); }
			foreach (var c in s.comps)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g; g.comps.Add(n); map[c] = n;
			}
			foreach (var k in st.kids) CloneGo(k, t, map, gos, live);
			return g;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var r)) return r;
			var l = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
				if (t != typeof(Object) && t != typeof(Component) && t != typeof(MonoBehaviour))
					l.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			return fieldCache[type] = l.ToArray();
		}

		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static object MemberwiseCloneOf(object o) => memberwise.Invoke(o, null);

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (v is Array a && a.Rank == 1)
			{
				var b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
				return b;
			}
			var t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) l.Add(CopyValue(e, map));
				return l;
			}
			if (!t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && !(v is string) && t.Assembly != typeof(object).Assembly) return MemberwiseCloneOf(v);
			return v;
		}
	}
}
