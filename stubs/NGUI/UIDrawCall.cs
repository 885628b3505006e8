// Stand-in for NGUI's UIDrawCall: the mesh batches that panels render through; none exist without rendering.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	// NGUI destroys the pooled inactive draw calls here; the stand-in never creates any, so there is nothing to release.
	static public void ReleaseInactive ()
	{
	}
}
