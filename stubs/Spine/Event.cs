// Stand-in for Spine.Event (spine-csharp 3.0-3.4): an event key of an animation, with its int/float/string payload.
namespace Spine
{
	public class Event
	{
		readonly EventData data;
		readonly float time;

		public Event(float time, EventData data)
		{
			this.time = time;
			this.data = data;
			Int = data.Int;
			Float = data.Float;
			String = data.String;
		}

		public EventData Data { get { return data; } }
		public float Time { get { return time; } }
		public int Int { get; set; }
		public float Float { get; set; }
		public string String { get; set; }

		public override string ToString() { return data.Name; }
	}
}
