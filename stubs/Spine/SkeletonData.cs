// Stand-in for Spine.SkeletonData (spine-csharp 3.0-3.4): answers any animation, skin and event name.
// An animation not added beforehand lasts one second; an attacking one ("attack", "special", "heal", "rune..." in its
// name) keys "show" at a quarter and "throw" and "hit" (Int 1) at half its duration: the skeleton's owner gets the
// ones its kind of attack has (SkeletonAnimation: a thrower "show"/"throw", the others "hit").
using System.Collections.Generic;

namespace Spine
{
	public class SkeletonData
	{
		public string name;
		public readonly List<Animation> animations = new List<Animation>();
		public readonly List<Skin> skins = new List<Skin>();
		public readonly List<EventData> events = new List<EventData>();

		public string Name { get { return name; } set { name = value; } }
		public List<Animation> Animations { get { return animations; } }
		public List<Skin> Skins { get { return skins; } }
		public List<EventData> Events { get { return events; } }
		public Skin DefaultSkin { get { return FindSkin("default"); } }

		public Animation FindAnimation(string animationName)
		{
			if (animationName == null)
				return null;
			foreach (Animation a in animations)
				if (a.name == animationName)
					return a;
			Animation made = new Animation(animationName, 1f);
			if (IsAttack(animationName))
			{
				made.events.Add(new Event(made.duration / 4f, FindEvent("show")));
				made.events.Add(new Event(made.duration / 2f, FindEvent("throw")));
				made.events.Add(new Event(made.duration / 2f, FindEvent("hit")) { Int = 1 });
			}
			animations.Add(made);
			return made;
		}

		public Skin FindSkin(string skinName)
		{
			if (skinName == null)
				return null;
			foreach (Skin s in skins)
				if (s.Name == skinName)
					return s;
			Skin made = new Skin(skinName);
			skins.Add(made);
			return made;
		}

		public EventData FindEvent(string eventDataName)
		{
			if (eventDataName == null)
				return null;
			foreach (EventData e in events)
				if (e.Name == eventDataName)
					return e;
			EventData made = new EventData(eventDataName);
			events.Add(made);
			return made;
		}

		static bool IsAttack(string animationName)
		{
			return animationName.Contains("attack") || animationName.Contains("special") || animationName.Contains("heal")
				|| animationName.StartsWith("rune");
		}

		public override string ToString() { return name ?? base.ToString(); }
	}
}
