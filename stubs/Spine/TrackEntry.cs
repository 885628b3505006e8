// Stand-in for Spine.TrackEntry (spine-csharp 3.0-3.4): one animation playing (or queued) on a track.
namespace Spine
{
	public class TrackEntry
	{
		public TrackEntry next;
		public Animation animation;
		public bool loop;
		public float delay, time, lastTime = -1f, endTime, timeScale = 1f;
		public float mix = 1f;

		public Animation Animation { get { return animation; } }
		public bool Loop { get { return loop; } set { loop = value; } }
		public float Delay { get { return delay; } set { delay = value; } }
		public float Time { get { return time; } set { time = value; } }
		public float LastTime { get { return lastTime; } set { lastTime = value; } }
		public float EndTime { get { return endTime; } set { endTime = value; } }
		public float TimeScale { get { return timeScale; } set { timeScale = value; } }
		public float Mix { get { return mix; } set { mix = value; } }

		public override string ToString() { return animation == null ? "<none>" : animation.name; }
	}
}
