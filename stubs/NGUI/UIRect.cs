// Stand-in for NGUI's UIRect: base of widgets and panels; keeps its alpha (no rendering).
using UnityEngine;

public class UIRect : MonoBehaviour
{
	float mAlpha = 1f;

	// Local alpha (NGUI declares it abstract; widgets keep it in color.a, panels in their own field).
	public virtual float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}
