// Stand-in for NGUI's UIPanel: keeps its alpha, depth, sorting order and clipping region (no draw calls).
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] int mDepth = 0;
	[SerializeField] int mSortingOrder = 0;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public int sortingOrder
	{
		get { return mSortingOrder; }
		set { mSortingOrder = value; }
	}

	// Clipping region: x, y = center, z, w = width, height.
	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}
}
