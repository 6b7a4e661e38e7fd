// Stands in for UnityEngine.MonoBehaviour: messages found by name, coroutines, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Find(GetType(), methodName, value == null ? 0 : 1) ?? Find(GetType(), methodName, 1);
			if (m == null) { Debug.Log("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var ps = m.GetParameters().Length == 1 ? new[] { value } : null;
			return Run((IEnumerator)m.Invoke(this, ps), methodName);
		}
		Coroutine Run(IEnumerator routine, string name)
		{
			if (go == null || !go.live || !go.activeInHierarchy) { Debug.Log("Coroutine couldn't be started because the game object '" + this.name + "' is inactive!"); return null; }
			var c = new Coroutine { owner = this, name = name };
			c.stack.Push(routine);
			c.Step();
			if (!c.done) Engine.routines.Add(c);
			return c;
		}
		public void StopCoroutine(string methodName) { foreach (var c in Engine.routines) if (c.owner == (object)this && c.name == methodName) c.done = true; }
		public void StopAllCoroutines() { foreach (var c in Engine.routines) if (c.owner == (object)this) c.done = true; }

		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Inv { mb = this, name = methodName, due = Time.time + time });
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.mb == (object)this);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.mb == (object)this && i.name == methodName);
		public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.mb == (object)this && i.name == methodName);

		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo Find(Type type, string name, int argc)
		{
			if (cache.TryGetValue((type, name, argc), out var r)) return r;
			for (var t = type; r == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition) { r = m; break; }
			return cache[(type, name, argc)] = r;
		}

		// Calls a message by name as Unity does (with the argument if the method takes one); exceptions are logged, not thrown.
		internal bool Call(string name, params object[] args)
		{
			var m = Find(GetType(), name, args.Length);
			if (m == null && args.Length > 0) { m = Find(GetType(), name, 0); args = Array.Empty<object>(); }
			if (m == null) return false;
			try
			{
				var r = m.Invoke(this, args);
				if (r is IEnumerator e) StartCoroutine(e);
			}
			catch (TargetInvocationException x) { Engine.Error(x.InnerException ?? x); }
			catch (ArgumentException x) { Engine.Error(x); }
			return true;
		}
	}
}
