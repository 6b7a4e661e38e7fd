// Stands in for UnityEngine.Input (with KeyCode, TouchPhase, Touch): holds what the start sets for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		internal int id;
		internal Vector2 pos, delta;
		internal TouchPhase ph;
		public int fingerId => id;
		public Vector2 position => pos;
		public Vector2 deltaPosition => delta;
		public TouchPhase phase => ph;
	}

	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Vector2 lastTouch;

		public static Vector3 acceleration { get; private set; }
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		/// <summary>
		/// A simulated key reads as held, pressed and released within its one frame, where Unity
		/// gives GetKeyUp only on the frame the key is let go.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) => keys.Contains(key);
		/// <summary>
		/// An unknown axis name gives 0 here, where Unity throws.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;

		public static void SimulateKey(KeyCode key) => keys.Add(key);
		public static void SimulateTouch(Vector2 position, TouchPhase phase)
		{
			touches.Add(new Touch { id = touches.Count, pos = position, delta = phase == TouchPhase.Began ? Vector2.zero : position - lastTouch, ph = phase });
			lastTouch = position;
		}
		public static void SetAcceleration(Vector3 value) => acceleration = value;
		public static void SetAxis(string name, float value) => axes[name] = value;

		internal static void EndFrame() { touches.Clear(); keys.Clear(); }
		internal static void Reset() { EndFrame(); axes.Clear(); acceleration = Vector3.zero; lastTouch = Vector2.zero; }
	}
}
