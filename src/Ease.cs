using UnityEngine;

// 이징 (t = 0..1)
public static class Ease
{
	public static float sineIn(float t)
	{
		return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
	}

	public static float sineOut(float t)
	{
		return Mathf.Sin(t * Mathf.PI * 0.5f);
	}
}
