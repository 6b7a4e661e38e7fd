// Stands in for NGUI's NGUITools, UIAnchor and UICamera (with UICamera.MouseOrTouch).
using UnityEngine;

public static class NGUITools
{
	// As NGUI's compatibility mode: activating an object whose children are all inactive activates them too.
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		go.SetActive(state);
		if (!state) return;
		foreach (Transform child in go.transform) if (child.gameObject.activeSelf) return;
		foreach (Transform child in go.transform) SetActive(child.gameObject, true);
	}
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset;
	public bool runOnlyOnce = true;

	// The stand-in has no screen to anchor to; like NGUI it switches itself off after placing once.
	void Update() { if (runOnlyOnce) enabled = false; }
}

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	// The touch being processed while a UIEventListener delegate runs; null otherwise.
	public static MouseOrTouch currentTouch;
}
