// Stands in for UnityEngine.AndroidJavaObject and AndroidJavaClass: Java calls dispatched by class name to the stand-ins beside this file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>
		{
			["com.unity3d.player.UnityPlayer"] = typeof(UnityPlayer),
			["android.app.Activity"] = typeof(UnityPlayer.Activity),
			["com.offsdkcallaside.UnityCallOffAside"] = typeof(UnityCallOffAside),
			["paycom.payasideoff.PayCallAsideOff"] = typeof(PayCallAsideOff),
		};
		readonly string className;
		readonly Type type;
		readonly object instance;

		public AndroidJavaObject(string className, params object[] args) : this(className, true, args) { }
		internal AndroidJavaObject(string className, bool create, object[] args)
		{
			this.className = className;
			classes.TryGetValue(className, out type);
			if (create && type != null && !(type.IsAbstract && type.IsSealed)) instance = Activator.CreateInstance(type, args);
		}

		public void Call(string methodName, params object[] args) => Invoke(instance, methodName, args);
		public ReturnType Call<ReturnType>(string methodName, params object[] args) => As<ReturnType>(Invoke(instance, methodName, args));
		public void CallStatic(string methodName, params object[] args) => Invoke(null, methodName, args);
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => As<ReturnType>(Invoke(null, methodName, args));
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			var f = type?.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
			return As<FieldType>(f?.GetValue(null));
		}
		/// <summary>
		/// Empty here, where Unity releases the object's Java reference.
		/// </summary>
		public void Dispose() { }

		static T As<T>(object v) => v is T t ? t : default;
		object Invoke(object target, string name, object[] args)
		{
			var flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			var m = type?.GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			if (m == null) { Engine.Log("[java] " + className + "." + name + "(" + string.Join(", ", args) + ") has no stand-in"); return null; }
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException x) { throw x.InnerException ?? x; }
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, false, null) { }
	}
}
