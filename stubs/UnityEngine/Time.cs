// Stand-in for UnityEngine.Time (Unity engine): a fixed-step clock advanced by Engine.Frame().
namespace UnityEngine
{
	public sealed class Time
	{
		static float s_time;
		static float s_unscaledTime;
		static int s_frameCount;

		public static float timeScale = 1f;

		public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		public static float time { get { return s_time; } }
		public static float unscaledTime { get { return s_unscaledTime; } }
		public static float realtimeSinceStartup { get { return s_unscaledTime; } }
		public static int frameCount { get { return s_frameCount; } }

		internal static void Advance()
		{
			s_time += deltaTime;
			s_unscaledTime += Engine.FrameTime;
			s_frameCount++;
		}

		internal static void Forget()
		{
			s_time = 0f;
			s_unscaledTime = 0f;
			s_frameCount = 0;
			timeScale = 1f;
		}
	}
}
