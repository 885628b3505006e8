// Stand-in for Spine.Skeleton (spine-csharp 3.0-3.4): skin, tint colour and bones (any name, at the origin until set).
using System;
using System.Collections.Generic;

namespace Spine
{
	public class Skeleton
	{
		readonly SkeletonData data;
		readonly List<Bone> bones = new List<Bone>();
		Skin skin;

		public Skeleton(SkeletonData data)
		{
			if (data == null)
				throw new ArgumentNullException("data", "data cannot be null.");
			this.data = data;
		}

		public SkeletonData Data { get { return data; } }
		public List<Bone> Bones { get { return bones; } }
		public Skin Skin { get { return skin; } set { skin = value; } }
		public float R { get; set; } = 1f;
		public float G { get; set; } = 1f;
		public float B { get; set; } = 1f;
		public float A { get; set; } = 1f;
		public float Time { get; set; }
		public bool FlipX { get; set; }
		public bool FlipY { get; set; }

		public Bone FindBone(string boneName)
		{
			if (boneName == null)
				throw new ArgumentNullException("boneName", "boneName cannot be null.");
			foreach (Bone b in bones)
				if (b.Name == boneName)
					return b;
			Bone made = new Bone(boneName);
			bones.Add(made);
			UpdateWorldTransform();
			return made;
		}

		public void SetSkin(string skinName)
		{
			Skin found = data.FindSkin(skinName);
			if (found == null)
				throw new ArgumentException("Skin not found: " + skinName, "skinName");
			SetSkin(found);
		}

		public void SetSkin(Skin newSkin)
		{
			skin = newSkin;
		}

		public void Update(float delta)
		{
			Time += delta;
		}

		// Bones hang from the root: world = local, mirrored by the flips.
		public void UpdateWorldTransform()
		{
			foreach (Bone b in bones)
			{
				b.worldX = FlipX ? -b.x : b.x;
				b.worldY = FlipY ? -b.y : b.y;
			}
		}
	}
}
