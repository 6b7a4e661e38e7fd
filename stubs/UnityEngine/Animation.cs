// Stands in for UnityEngine.Animation, AnimationClip and AnimationState: hold what plays, animate nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
	}

	[Serializable]
	public sealed class AnimationState
	{
		public string name { get; internal set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
	}

	public sealed class Animation : Behaviour
	{
		public AnimationClip clip { get; set; } = new AnimationClip();
		List<AnimationState> states = new List<AnimationState>();
		public string playing { get; private set; }
		public bool isPlaying => playing != null;
		public bool IsPlaying(string name) => playing == name;
		public AnimationState this[string name]
		{
			get
			{
				// Asking for a name that has no state adds a new one here, where Unity returns
				// null.
				var s = states.Find(x => x.name == name);
				if (s == null) states.Add(s = new AnimationState { name = name });
				return s;
			}
		}
		public bool Play() { playing = clip?.name ?? ""; return true; }
		public bool Play(string animation) { playing = animation; return true; }
		public void Stop() => playing = null;
	}
}
