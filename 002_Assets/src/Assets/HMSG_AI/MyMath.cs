/*
 * Static math helpers for movement and aiming (speed, direction, quadratic discriminant and
 * roots), plus formatters that turn a count of seconds into clock text.
 */
using UnityEngine;

public class MyMath
{
	public static float GetSpeed(Vector3 lastPos, Vector3 newPs, float time)
	{
		// A zero interval returns 0 instead of dividing by zero.
		if (time == 0f)
		{
			return 0f;
		}
		return Vector3.Distance(lastPos, newPs) / time;
	}

	public static Vector3 GetDir(Vector3 lastPos, Vector3 newPs)
	{
		return (newPs - lastPos).normalized;
	}

	public static float GetDelta(float a, float b, float c)
	{
		return b * b - 4f * a * c;
	}

	public static float GetRad(float dis, float angle)
	{
		return -(2f * dis * Mathf.Cos(Mathf.PI * angle / 180f));
	}

	public static float GetPom(float a, float b)
	{
		return 1f - Mathf.Pow(a, b);
	}

	public static float GetSqrtOfMath(float a, float b, float d)
	{
		// Mathf.Sqrt of a negative discriminant yields NaN, so check GetDelta first; the larger of
		// the two roots is returned.
		float root1 = (-b + Mathf.Sqrt(d)) / (2f * a);
		float root2 = (-b - Mathf.Sqrt(d)) / (2f * a);
		return (root1 > root2) ? root1 : root2;
	}

	public Vector3 GetHitPoint()
	{
		return Vector3.zero;
	}

	public static string TimeSet(float time)
	{
		string text = "0:00";
		if (time > 0f)
		{
			// Seconds are truncated and minutes are not padded; e.g. 125.7 gives "2:" then "05",
			// so "2:05".
			text = (int)time / 60 + ":";
			text = ((int)time % 60 >= 10) ? text + (int)time % 60 : text + "0" + (int)time % 60;
		}
		return text;
	}

	public static string longtimeset(int time)
	{
		string text = "00:00:00";
		// E.g. 3725 gives "01:02:05"; hours of ten or more are not padded, and zero or negative
		// input stays "00:00:00".
		if (time > 0)
		{
			if (time >= 3600)
			{
				if (time >= 36000)
				{
					text = time / 3600 + ":";
					time %= 3600;
				}
				else
				{
					text = "0" + time / 3600 + ":";
					time %= 3600;
				}
			}
			else
			{
				text = "00:";
			}
			text = (time / 60 >= 10) ? text + time / 60 + ":" : text + "0" + time / 60 + ":";
			text = (time % 60 >= 10) ? text + time % 60 : text + "0" + time % 60;
		}
		return text;
	}
}
