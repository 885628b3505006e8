// Stand-in for UnityEngine.Application (Unity engine): Quit sends OnApplicationQuit and tells the player to stop; paths live under Engine.DataPath.
using System.IO;

namespace UnityEngine
{
	public sealed class Application
	{
		public static string temporaryCachePath
		{
			get
			{
				string path = Path.Combine(Engine.DataPath, "cache");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void Quit()
		{
			foreach (MonoBehaviour mb in Runtime.Scripts.ToArray())
				if (!mb.m_destroyed && mb.m_gameObject.activeInHierarchy)
					Runtime.Call(mb, "OnApplicationQuit");
			Engine.s_quit = true;
		}

		// No screen here: nothing is captured.
		public static void CaptureScreenshot(string filename)
		{
		}
	}
}
