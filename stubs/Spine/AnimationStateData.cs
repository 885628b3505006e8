// Stand-in for Spine.AnimationStateData (spine-csharp 3.0-3.4): the skeleton data an AnimationState plays from.
using System;

namespace Spine
{
	public class AnimationStateData
	{
		public SkeletonData skeletonData;
		public float defaultMix;

		public AnimationStateData(SkeletonData skeletonData)
		{
			if (skeletonData == null)
				throw new ArgumentNullException("skeletonData", "skeletonData cannot be null.");
			this.skeletonData = skeletonData;
		}

		public SkeletonData SkeletonData { get { return skeletonData; } }
		public float DefaultMix { get { return defaultMix; } set { defaultMix = value; } }
	}
}
