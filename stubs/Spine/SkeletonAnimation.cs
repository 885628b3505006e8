// Stand-in for Spine.Unity.SkeletonAnimation (spine-unity 3.0-3.4): a SkeletonRenderer with an AnimationState that
// Update advances by Time.deltaTime * timeScale.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : SkeletonRenderer
	{
		public float timeScale = 1f;
		public bool loop;
		[System.NonSerialized] public Spine.AnimationState state;
		[SerializeField] string _animationName;

		public string AnimationName
		{
			get
			{
				if (state == null)
					return null;
				TrackEntry entry = state.GetCurrent(0);
				return entry == null ? null : entry.Animation.Name;
			}
			set
			{
				if (_animationName == value)
					return;
				_animationName = value;
				if (state == null)
					return;
				if (string.IsNullOrEmpty(value))
					state.ClearTrack(0);
				else
					state.SetAnimation(0, value, loop);
			}
		}

		public override void Initialize(bool overwrite)
		{
			if (valid && state != null && !overwrite)
				return;
			base.Initialize(overwrite);
			state = new Spine.AnimationState(skeletonDataAsset != null ? skeletonDataAsset.GetAnimationStateData() : new AnimationStateData(skeleton.Data));
			if (!string.IsNullOrEmpty(_animationName))
			{
				state.SetAnimation(0, _animationName, loop);
				Advance(0f);
			}
		}

		public virtual void Update()
		{
			Advance(Time.deltaTime);
		}

		void Advance(float deltaTime)
		{
			if (!valid || state == null)
				return;
			deltaTime *= timeScale;
			skeleton.Update(deltaTime);
			state.Update(deltaTime);
			state.Apply(skeleton);
			skeleton.UpdateWorldTransform();
		}
	}
}
