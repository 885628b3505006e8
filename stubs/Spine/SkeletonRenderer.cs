// Stand-in for Spine.Unity.SkeletonRenderer (spine-unity 3.0-3.4): builds the Skeleton from skeletonDataAsset
// (a blank data that answers any name when none is set); draws nothing.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonRenderer : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		public string initialSkinName;
		[System.NonSerialized] public Skeleton skeleton;

		public bool valid { get { return skeleton != null; } }

		public virtual void Awake()
		{
			Initialize(false);
		}

		public virtual void Initialize(bool overwrite)
		{
			if (valid && !overwrite)
				return;
			skeleton = null;
			SkeletonData data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : new SkeletonData { name = name };
			skeleton = new Skeleton(data);
			if (!string.IsNullOrEmpty(initialSkinName) && initialSkinName != "default")
				skeleton.SetSkin(initialSkinName);
			LateUpdate();
		}

		public virtual void LateUpdate()
		{
			if (!valid)
				return;
			skeleton.UpdateWorldTransform();
		}
	}
}
