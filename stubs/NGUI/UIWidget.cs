// Stands in for NGUI's UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel and UIPanel: they hold what they show.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	Color mColor = Color.white;
	public int width = 100, height = 100;

	public Color color { get { return mColor; } set { mColor = value; } }
	/// <summary>
	/// Setting alpha here only stores the value, while NGUI's widget also marks itself changed for
	/// redrawing.
	/// </summary>
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public Vector2 localSize { get { return new Vector2(width, height); } }

	public virtual void SetDimensions(int w, int h) { width = w; height = h; }
}

public abstract class UIBasicSprite : UIWidget
{
	float mFillAmount = 1f;
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
	public string spriteName;
}

public class UITexture : UIBasicSprite
{
}

public class UILabel : UIWidget
{
	string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public int depth;
	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}
