// Stands in for UnityEngine's YieldInstruction, Coroutine, WaitForSeconds and AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		object wait;
		int frame;
		float until;

		internal bool Ready() => wait switch
		{
			WaitForSeconds _ => Time.frameCount > frame && Time.time >= until,
			AsyncOperation a => a.isDone,
			Coroutine c => c.done,
			_ => Time.frameCount > frame
		};

		internal void Step()
		{
			while (!done)
			{
				if (stack.Count == 0) { done = true; return; }
				var e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x) { Engine.Error(x); done = true; return; }
				if (!more) { stack.Pop(); continue; }
				var cur = e.Current;
				if (cur is IEnumerator n) { stack.Push(n); continue; }
				wait = cur; frame = Time.frameCount;
				if (cur is WaitForSeconds w) until = Time.time + w.seconds;
				return;
			}
		}
	}
}
