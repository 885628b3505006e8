// Stand-in for Spine.Unity.BoneFollower (spine-unity 3.0-3.4): keeps its transform on a bone of skeletonRenderer.
using UnityEngine;

namespace Spine.Unity
{
	public class BoneFollower : MonoBehaviour
	{
		public SkeletonRenderer skeletonRenderer;
		public string boneName;
		public bool followZPosition = true;
		public bool followBoneRotation = true;

		public void LateUpdate()
		{
			if (skeletonRenderer == null || !skeletonRenderer.valid || string.IsNullOrEmpty(boneName))
				return;
			Bone bone = skeletonRenderer.skeleton.FindBone(boneName);
			Transform skeletonTransform = skeletonRenderer.transform;
			if (transform.parent == skeletonTransform)
			{
				transform.localPosition = new Vector3(bone.worldX, bone.worldY, followZPosition ? 0f : transform.localPosition.z);
			}
			else
			{
				Vector3 target = skeletonTransform.TransformPoint(new Vector3(bone.worldX, bone.worldY, 0f));
				if (!followZPosition)
					target.z = transform.position.z;
				transform.position = target;
			}
		}
	}
}
