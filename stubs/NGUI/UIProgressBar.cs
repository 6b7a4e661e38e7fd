// Stands in for NGUI's UIWidgetContainer, UIProgressBar, UISlider, UIScrollBar and UIScrollView.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}

public class UIProgressBar : UIWidgetContainer
{
	float mValue = 1f;
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
}

public class UIScrollView : MonoBehaviour
{
	// The game's own addition to NGUI: true while the player holds (drags) the scroll view.
	public bool isbepress;

	// The stand-in's content never scrolls away from where it was laid out, so there is nothing to move back.
	public void ResetPosition() { }
}
