// Stand-in for Spine.Animation (spine-csharp 3.0-3.4): a named duration and its event keys; no bone timelines.
using System.Collections.Generic;

namespace Spine
{
	public class Animation
	{
		public string name;
		public float duration;
		// The stand-in's event timeline: each Event fires when a pass crosses its Time.
		public readonly List<Event> events = new List<Event>();

		public Animation(string name, float duration, params Event[] events)
		{
			this.name = name;
			this.duration = duration;
			if (events != null)
				this.events.AddRange(events);
		}

		public string Name { get { return name; } }
		public float Duration { get { return duration; } set { duration = value; } }

		// Collects the events keyed in (lastTime, time]; a looping pass that wraps collects the rest of the old pass first.
		public void Apply(Skeleton skeleton, float lastTime, float time, bool loop, List<Event> events)
		{
			if (events == null)
				return;
			if (loop && duration != 0)
			{
				time %= duration;
				if (lastTime > 0)
					lastTime %= duration;
			}
			if (lastTime > time)
			{
				Collect(lastTime, float.MaxValue, events);
				lastTime = -1f;
			}
			Collect(lastTime, time, events);
		}

		void Collect(float after, float upTo, List<Event> into)
		{
			foreach (Event e in events)
				if (e.Time > after && e.Time <= upTo)
					into.Add(e);
		}

		public override string ToString() { return name; }
	}
}
