// Stand-in for Spine.Skin (spine-csharp 3.0-3.4): a named skin (no attachments).
namespace Spine
{
	public class Skin
	{
		readonly string name;

		public Skin(string name)
		{
			this.name = name;
		}

		public string Name { get { return name; } }

		public override string ToString() { return name; }
	}
}
