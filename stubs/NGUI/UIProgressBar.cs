// Stand-in for NGUI's UIProgressBar: keeps its value between 0 and 1 (nothing drawn).
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}
