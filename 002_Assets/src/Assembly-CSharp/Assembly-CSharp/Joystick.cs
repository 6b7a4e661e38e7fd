/*
 * A virtual on-screen stick that is moved by NGUI press events and read every frame, with a
 * device-tilt mode as the alternative. A press moves the stick's center to the touch point, scaled
 * into UI units by GlobalInf.ratioReltoUI. While the press lasts, Update measures the offset from
 * that center, keeps the knob inside the outer ring, and eases the result into the static
 * joystickAxis. A release puts everything back at defaultCenter. When PlaneCtrlType is not BUTTON,
 * Update maps accelerometer readings through gravityCurve into the static gravityAxis instead.
 */
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public AnimationCurve gravityCurve;

	public UIEventListener joyStickAreaBtn;

	public UISprite insideCircle;

	public UIWidget outsideCircle;

	public UIWidget allstick;

	public float joyStickLeftBorder;

	public float joyStickBottomBorder;

	public Vector2 defaultCenter;

	public Vector2 center;

	public float sqrRadius;

	public float radius;

	public Vector2 dir;

	public bool isPressed;

	public static Vector2 joystickAxis = Vector2.zero;

	public static Vector2 gravityAxis = Vector2.zero;

	public static Vector2 joystickend = Vector2.zero;

	private UICamera.MouseOrTouch currentTouch;

	private Vector2 touchLocalPos;

	private bool isout;

	private float xvale;

	private float yvale;

	public Vector2 gravityend = Vector2.zero;

	private float gravityOffsetX = 0.6f;

	private void Awake()
	{
		// The outer ring's width sets the knob's travel; for example, a width of 200 gives radius
		// 100 and sqrRadius 10000.
		radius = outsideCircle.width / 2;
		sqrRadius = outsideCircle.width * outsideCircle.width / 4;
		joyStickAreaBtn.onPress += OnBtnPress;
		BoxCollider component = gameObject.GetComponent<BoxCollider>();
		// The collider is shifted so that it spans from the local origin to its size, and
		// defaultCenter is the middle of that area.
		component.center = new Vector3(component.size.x / 2f, component.size.y / 2f, 0f);
		defaultCenter = new Vector2(component.size.x / 2f, component.size.y / 2f);
		allstick.alpha = 0.3f;
	}

	public void OnBtnPress(GameObject obj, bool isPress)
	{
		if (!isPressed && isPress)
		{
			allstick.alpha = 1f;
		}
		isPressed = isPress;
		if (isPress)
		{
			currentTouch = UICamera.currentTouch;
			touchLocalPos = new Vector2(currentTouch.pos.x / GlobalInf.ratioReltoUI, currentTouch.pos.y / GlobalInf.ratioReltoUI);
			dir = touchLocalPos - center;
			SetCenter(touchLocalPos);
			return;
		}
		allstick.alpha = 0.3f;
		currentTouch = null;
		SetCenter(defaultCenter);
		joystickAxis = Vector2.zero;
		joystickend = Vector2.zero;
	}

	private void Update()
	{
		if (GlobalInf.PlaneCtrlType == PLANECTRLTYPE.BUTTON)
		{
			if (isPressed)
			{
				touchLocalPos = new Vector2(currentTouch.pos.x / GlobalInf.ratioReltoUI, currentTouch.pos.y / GlobalInf.ratioReltoUI);
				dir = touchLocalPos - center;
				// Past the ring, the knob is pinned to its edge and the output has length 1. For
				// example, with radius 100, dir (300,400) gives joystickend (0.6,0.8) and puts the
				// knob at center+(60,80).
				if (dir.sqrMagnitude > sqrRadius)
				{
					joystickend = dir.normalized;
					SetInsideCircle(center + joystickend * radius);
				}
				else
				{
					SetInsideCircle(touchLocalPos);
					// Inside the ring, the output scales linearly; for example, dir (50,0) gives
					// (0.5,0).
					joystickend = dir / radius;
				}
				setjoystick();
				isout = false;
			}
			else if (!isout)
			{
				isout = true;
				allstick.alpha = 0.3f;
				currentTouch = null;
				SetCenter(defaultCenter);
				joystickAxis = Vector2.zero;
				joystickend = Vector2.zero;
			}
			return;
		}
		// Tilt on the y axis, offset by 0.6, drives the x output, and tilt on the x axis drives
		// the y output.
		gravityend = new Vector2(gravityCurve.Evaluate((Input.acceleration.y + gravityOffsetX) * 6f), gravityCurve.Evaluate(Input.acceleration.x * 4f));
		// The dead zone applies only to y.
		if (Mathf.Abs(gravityend.y) < 0.1f)
		{
			gravityend.y = 0f;
		}
		// At 60 fps the blend factor is about 0.17 per frame; Lerp clamps it at 1, so frames
		// longer than 0.1 s jump straight to the target.
		gravityAxis = Vector2.Lerp(gravityAxis, gravityend, Time.deltaTime * 10f);
	}

	public void setjoystick()
	{
		xvale = joystickend.x;
		// The y axis is flipped unless inversion is set, and joystickend is overwritten with the
		// flipped value.
		if (GlobalInf.isinverty)
		{
			yvale = joystickend.y;
		}
		else
		{
			yvale = -joystickend.y;
		}
		joystickend = new Vector2(xvale, yvale);
		joystickAxis = Vector2.Lerp(joystickAxis, joystickend, Time.deltaTime * 10f);
	}

	private void OnEnable()
	{
		isPressed = false;
		SetCenter(defaultCenter);
	}

	public void SetInsideCircle(Vector2 pos)
	{
		insideCircle.transform.localPosition = pos;
	}

	public void SetOutsideCircle(Vector2 pos)
	{
		outsideCircle.transform.localPosition = pos;
	}

	public void SetCenter(Vector2 pos)
	{
		center = pos;
		outsideCircle.transform.localPosition = center;
		insideCircle.transform.localPosition = center;
	}
}
