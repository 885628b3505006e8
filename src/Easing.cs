using UnityEngine;

// 이징 (t = 0..1). 앞 절반은 가속, 뒤 절반은 감속.
public static class Easing
{
	public static float EaseInOut(float linearStep, EasingType type)
	{
		switch (type)
		{
			case EasingType.Cubic:
				if (linearStep < 0.5f)
					return 4f * linearStep * linearStep * linearStep;
				float t = -2f * linearStep + 2f;
				return 1f - t * t * t / 2f;
		}
		return linearStep;
	}
}
