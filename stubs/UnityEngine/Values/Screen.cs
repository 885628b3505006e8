// Stand-in for UnityEngine.Screen and Resolution (Unity engine): a fixed 1136 x 640 landscape screen.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }

		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public sealed class Screen
	{
		public static int width { get { return 1136; } }
		public static int height { get { return 640; } }

		public static Resolution currentResolution
		{
			get { Resolution r = new Resolution(); r.width = width; r.height = height; r.refreshRate = 60; return r; }
		}
	}
}
