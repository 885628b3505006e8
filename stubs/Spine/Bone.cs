// Stand-in for Spine.Bone (spine-csharp 3.0-3.4): a named point of the skeleton, local (x, y) and world (worldX, worldY).
namespace Spine
{
	public class Bone
	{
		readonly string name;
		public float x, y;
		public float worldX, worldY;

		public Bone(string name)
		{
			this.name = name;
		}

		public string Name { get { return name; } }

		public override string ToString() { return name; }
	}
}
