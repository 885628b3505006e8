/*
 * Records a Spine skeleton renderer's width and its center offset, then gives world-space left,
 * right and center x from the object's current position.
 */
using UnityEngine;
using Spine.Unity;

public class SkeletonRenderSize : MonoBehaviour
{
	public Vector3 modelScale = Vector3.zero;
	public float modelHalfSize = 0;
	public Vector2 modelOffset = Vector2.zero;
	protected Transform m_cachedTransform;

	public float leftXPos
	{
		get
		{
			// With position x 2, offset x 0.5 and half size 1.5, left is 1, right is 4 and center
			// is 2.5.
			return this.cachedTransform.position.x + modelOffset.x - modelHalfSize;
		}
	}
	
	public float rightXPos
	{
		get
		{
			return this.cachedTransform.position.x + modelOffset.x + modelHalfSize;
		}
	}
	
	public float centerXPos
	{
		get
		{
			return this.cachedTransform.position.x + modelOffset.x;
		}
	}
	
	public Transform cachedTransform
	{
		get
		{ 
			if(this.m_cachedTransform == null)
			{
				this.m_cachedTransform = this.transform;
			}
			return this.m_cachedTransform;
		}
	}

	public void SetInfo(SkeletonAnimation modelSkeleton)
	{
		modelScale.x = modelSkeleton.GetComponent<Renderer>().bounds.size.x;
		modelScale.y = modelSkeleton.GetComponent<Renderer>().bounds.size.y;
		modelScale.z = 1;
		modelHalfSize = modelScale.x*0.5f;
		// The offset is the bounds center relative to the skeleton's own position, then lowered by
		// 0.1.
		modelOffset = (Vector2)(modelSkeleton.GetComponent<Renderer>().bounds.center - modelSkeleton.transform.position);
		modelOffset.y -= 0.1f;
	}
}
