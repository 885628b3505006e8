// Stand-in for Spine.AnimationState (spine-csharp 3.0-3.4): tracks of TrackEntry advanced by time, with the
// pre-3.5 Start/End/Event/Complete callbacks. Update moves time and starts queued entries (End of the old one, then
// Start) or clears a finished non-looping track (End); Apply fires the events crossed and Complete at each pass end.
using System;
using System.Collections.Generic;

namespace Spine
{
	public class AnimationState
	{
		public delegate void StartEndDelegate(AnimationState state, int trackIndex);
		public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

		public event StartEndDelegate Start;
		public event StartEndDelegate End;
		public event EventDelegate Event;
		public event CompleteDelegate Complete;

		readonly AnimationStateData data;
		readonly List<TrackEntry> tracks = new List<TrackEntry>();
		readonly List<Event> events = new List<Event>();
		float timeScale = 1f;
		// The owner's filter of keyed events (SkeletonAnimation: which of show/throw/hit its kind of attack has).
		internal System.Predicate<Event> keyed;

		public AnimationState(AnimationStateData data)
		{
			if (data == null)
				throw new ArgumentNullException("data", "data cannot be null.");
			this.data = data;
		}

		public AnimationStateData Data { get { return data; } }
		public List<TrackEntry> Tracks { get { return tracks; } }
		public float TimeScale { get { return timeScale; } set { timeScale = value; } }

		public void Update(float delta)
		{
			delta *= timeScale;
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry current = tracks[i];
				if (current == null)
					continue;
				current.time += delta * current.timeScale;
				TrackEntry next = current.next;
				if (next != null)
				{
					next.time = current.lastTime - next.delay;
					if (next.time >= 0)
						SetCurrent(i, next);
				}
				else if (!current.loop && current.lastTime >= current.endTime)
					ClearTrack(i);
			}
		}

		public void Apply(Skeleton skeleton)
		{
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry current = tracks[i];
				if (current == null)
					continue;
				events.Clear();
				float time = current.time;
				bool loop = current.loop;
				if (!loop && time > current.endTime)
					time = current.endTime;
				current.animation.Apply(skeleton, current.lastTime, time, loop, events);
				foreach (Event e in events.ToArray())
				{
					if (Event != null && (keyed == null || keyed(e)))
						Event(this, i, e);
				}
				if (loop ? (current.endTime > 0 && current.lastTime % current.endTime > time % current.endTime)
					: (current.lastTime < current.endTime && time >= current.endTime))
				{
					int count = current.endTime > 0 ? (int)(time / current.endTime) : 1;
					if (Complete != null)
						Complete(this, i, count);
				}
				current.lastTime = current.time;
			}
		}

		public void ClearTracks()
		{
			for (int i = 0; i < tracks.Count; i++)
				ClearTrack(i);
			tracks.Clear();
		}

		public void ClearTrack(int trackIndex)
		{
			if (trackIndex >= tracks.Count)
				return;
			TrackEntry current = tracks[trackIndex];
			if (current == null)
				return;
			if (End != null)
				End(this, trackIndex);
			// an End handler may already have put another entry here
			if (trackIndex < tracks.Count && tracks[trackIndex] == current)
				tracks[trackIndex] = null;
		}

		TrackEntry ExpandToIndex(int index)
		{
			if (index < tracks.Count)
				return tracks[index];
			while (index >= tracks.Count)
				tracks.Add(null);
			return null;
		}

		void SetCurrent(int index, TrackEntry entry)
		{
			TrackEntry current = ExpandToIndex(index);
			if (current != null)
			{
				if (End != null)
					End(this, index);
				ExpandToIndex(index);
			}
			tracks[index] = entry;
			if (Start != null)
				Start(this, index);
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			Animation animation = data.skeletonData.FindAnimation(animationName);
			if (animation == null)
				throw new ArgumentException("Animation not found: " + animationName, "animationName");
			return SetAnimation(trackIndex, animation, loop);
		}

		public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
		{
			if (animation == null)
				throw new ArgumentNullException("animation", "animation cannot be null.");
			TrackEntry current = ExpandToIndex(trackIndex);
			if (current != null)
				current.next = null;
			TrackEntry entry = new TrackEntry();
			entry.animation = animation;
			entry.loop = loop;
			entry.endTime = animation.duration;
			SetCurrent(trackIndex, entry);
			return entry;
		}

		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			Animation animation = data.skeletonData.FindAnimation(animationName);
			if (animation == null)
				throw new ArgumentException("Animation not found: " + animationName, "animationName");
			return AddAnimation(trackIndex, animation, loop, delay);
		}

		// delay counts from the start of the entry before; <= 0 means when that one ends.
		public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
		{
			if (animation == null)
				throw new ArgumentNullException("animation", "animation cannot be null.");
			TrackEntry entry = new TrackEntry();
			entry.animation = animation;
			entry.loop = loop;
			entry.endTime = animation.duration;

			TrackEntry last = ExpandToIndex(trackIndex);
			if (last != null)
			{
				while (last.next != null)
					last = last.next;
				last.next = entry;
			}
			else
				tracks[trackIndex] = entry;

			if (delay <= 0)
				delay = last != null ? delay + last.endTime : 0;
			entry.delay = delay;
			return entry;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			if (trackIndex < 0 || trackIndex >= tracks.Count)
				return null;
			return tracks[trackIndex];
		}

		public override string ToString()
		{
			List<string> names = new List<string>();
			foreach (TrackEntry t in tracks)
				if (t != null)
					names.Add(t.ToString());
			return names.Count == 0 ? "<none>" : string.Join(", ", names);
		}
	}
}
