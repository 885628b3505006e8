// Stand-in for Spine.Unity.SkeletonAnimation (spine-unity 3.0-3.4): a SkeletonRenderer with an AnimationState that
// Update advances by Time.deltaTime * timeScale. Its attacks key what the owner's kind of attack has, as the real
// skeletons do: the owner (up the hierarchy, the object with GetCurrentWeapon) throws when its current weapon's
// weaponType is Throw and then gets "show" and "throw"; every other attacker (no weapon, swing, effect) gets "hit".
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
			state.keyed = Keyed;
			if (!string.IsNullOrEmpty(_animationName))
			{
				state.SetAnimation(0, _animationName, loop);
				Advance(0f);
			}
		}

		bool Keyed(Event e)
		{
			string eventName = e.Data.Name;
			if (eventName != "show" && eventName != "throw" && eventName != "hit")
				return true;
			return (eventName == "hit") != Throws();
		}

		bool Throws()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				foreach (Component c in t.GetComponents<Component>())
				{
					System.Reflection.MethodInfo getWeapon = c.GetType().GetMethod("GetCurrentWeapon", System.Type.EmptyTypes);
					if (getWeapon == null)
						continue;
					object weapon = getWeapon.Invoke(c, null);
					System.Reflection.FieldInfo weaponType = weapon == null ? null : weapon.GetType().GetField("weaponType");
					return weaponType != null && weaponType.GetValue(weapon).ToString() == "Throw";
				}
			}
			return false;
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
