// Stand-in for Spine.Unity.SkeletonDataAsset (spine-unity 3.0-3.4): the asset holding a skeleton's data (made on first ask).
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonDataAsset : ScriptableObject
	{
		public float scale = 0.01f;
		public float defaultMix;
		SkeletonData skeletonData;
		AnimationStateData stateData;

		public SkeletonData GetSkeletonData(bool quiet)
		{
			if (skeletonData == null)
				skeletonData = new SkeletonData { name = name };
			return skeletonData;
		}

		public AnimationStateData GetAnimationStateData()
		{
			if (stateData == null)
				stateData = new AnimationStateData(GetSkeletonData(false)) { defaultMix = defaultMix };
			return stateData;
		}
	}
}
