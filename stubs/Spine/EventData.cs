// Stand-in for Spine.EventData (spine-csharp 3.0-3.4): an event's name and default payload.
namespace Spine
{
	public class EventData
	{
		readonly string name;

		public EventData(string name)
		{
			this.name = name;
		}

		public string Name { get { return name; } }
		public int Int { get; set; }
		public float Float { get; set; }
		public string String { get; set; }

		public override string ToString() { return name; }
	}
}
