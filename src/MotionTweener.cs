using System;

/// <summary>
/// Easing curves by number. Each family comes as ease-in, ease-out and ease-in-out, in this order:
/// quad 0-2, cubic 3-5, quart 6-8, quint 9-11, sine 12-14, expo 15-17, circ 18-20; 21 and any other
/// number is linear. So the crowd jumps up with 13 (sine out, slowing at the top) and drops with 3
/// (cubic in, speeding up).
/// </summary>
public class MotionTweener
{
	public delegate float Curve(float t);

	/// <summary>
	/// The ease-in curve of each family, 0 to 1 over t 0 to 1.
	/// </summary>
	protected static Curve[] _easeIns;

	public static void Init()
	{
		_easeIns = new Curve[]
		{
			t => t * t,
			t => t * t * t,
			t => t * t * t * t,
			t => t * t * t * t * t,
			t => 1f - (float)Math.Cos(t * Math.PI * 0.5),
			t => (0f == t) ? 0f : (float)Math.Pow(2.0, 10.0 * (t - 1f)),
			t => 1f - (float)Math.Sqrt(1f - t * t),
		};
	}

	/// <summary>
	/// The value at t of a move from start by delta. t is already the share of the duration used
	/// up, 0 to 1, so the duration itself does not change the result.
	/// </summary>
	public static float TweenMotion(int type, float t, float start, float delta, float duration)
	{
		if (type < 0 || type >= _easeIns.Length * 3)
			return start + delta * t;

		Curve easeIn = _easeIns[type / 3];
		float eased;
		switch (type % 3)
		{
			case 0:
				eased = easeIn(t);
				break;
			case 1:
				eased = 1f - easeIn(1f - t);
				break;
			default:
				eased = (t < 0.5f) ? easeIn(2f * t) * 0.5f : 1f - easeIn(2f - 2f * t) * 0.5f;
				break;
		}
		return start + delta * eased;
	}
}
