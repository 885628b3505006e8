// The stand-in engine's own API (not Unity's): the player's and the tests' handle on frames, scenes, native messages and GUI presses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameTime = 1f / 30f;
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string DataPath = Path.Combine(Path.GetTempPath(), "earthkeeper");

		internal static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
		static readonly Queue<string[]> s_messages = new Queue<string[]>();
		internal static readonly List<string> Presses = new List<string>();
		internal static bool s_quit;

		public static bool QuitRequested { get { return s_quit; } }

		public static void RegisterScene(string name, Action build)
		{
			Builders[name] = build;
		}

		internal static readonly Dictionary<string, Action<GameObject>> Prefabs = new Dictionary<string, Action<GameObject>>();

		// The prefab that Resources.Load answers for that path: build adds its components and children to its root (the
		// objects made while it runs are parts of the prefab, not of the scene).
		public static void RegisterPrefab(string path, Action<GameObject> build)
		{
			Prefabs[path] = build;
		}

		public static void UnitySendMessage(string objectName, string method, string message)
		{
			lock (s_messages)
				s_messages.Enqueue(new string[] { objectName, method, message });
		}

		public static void Press(string label)
		{
			lock (Presses)
				Presses.Add(label);
		}

		// Typed lines (Press) are taken one at a time in the order given, each waiting up to LineWait seconds for its
		// object or button: each goes to Call between frames (the player's: a line `Type.Method [arg ...]` calls a
		// handler), which answers null once done or why it can't be done yet; a line that is no call, or any line with
		// no Call, presses the GUI button of that label (GUI.Pressed takes it).
		public static Func<string, string> Call;
		public static float LineWait = 60f;
		// true: frames keep the wall clock's pace, so that typed lines land while their screen is up (the player)
		public static bool RealTime;
		static float s_lineSince;

		static void TakeLine()
		{
			string line;
			lock (Presses)
			{
				if (Presses.Count == 0)
				{
					s_lineSince = Time.unscaledTime;
					return;
				}
				line = Presses[0];
			}
			string why = Call != null ? Call(line) : "no button " + line;
			if (why == null || Time.unscaledTime - s_lineSince > LineWait)
				LineTaken(why);
		}

		internal static void LineTaken(string why)
		{
			if (why != null)
				Console.Out.WriteLine(why);
			lock (Presses)
				Presses.RemoveAt(0);
			s_lineSince = Time.unscaledTime;
		}

		// Sends OnApplicationPause(paused) to every active behaviour, as when the app goes to / comes back from the background.
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Runtime.Scripts.ToArray())
				if (!mb.m_destroyed && mb.m_gameObject.activeInHierarchy)
					Runtime.Call(mb, "OnApplicationPause", paused);
		}

		public static void Frame()
		{
			TakeLine();
			// native messages
			while (true)
			{
				string[] m;
				lock (s_messages)
				{
					if (s_messages.Count == 0)
						break;
					m = s_messages.Dequeue();
				}
				GameObject go = GameObject.Find(m[0]);
				if (go == null)
					Debug.LogError("SendMessage: object " + m[0] + " not found!");
				else
					go.SendMessage(m[1], m[2]);
			}
			UnityEngine.SceneManagement.SceneManager.LoadPending();

			// Start (once, before the first Update)
			bool started = true;
			for (int pass = 0; started && pass < 10; pass++)
			{
				started = false;
				foreach (MonoBehaviour mb in Runtime.Scripts.ToArray())
					if (!mb.m_started && mb.m_awakened && Runs(mb))
					{
						mb.m_started = true;
						started = true;
						IEnumerator routine = Runtime.Call(mb, "Start") as IEnumerator;
						if (routine != null && Runs(mb))
							mb.StartCoroutine(routine);
					}
			}
			Each("Update");
			Runtime.ResumeCoroutines(false);
			Each("LateUpdate");
			Runtime.ResumeCoroutines(true);
			GUI.BeginFrame();
			foreach (MonoBehaviour mb in Runtime.Scripts.ToArray())
				if (Runs(mb))
				{
					GUI.s_current = mb;
					Runtime.Call(mb, "OnGUI");
				}
			GUI.s_current = null;
			Runtime.DestroyPending();
			Time.Advance();
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.m_destroyed && mb.m_enabled && mb.m_gameObject.activeInHierarchy;
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in Runtime.Scripts.ToArray())
				if (mb.m_started && Runs(mb))
					Runtime.Call(mb, message);
		}

		public static bool Run(float seconds, Func<bool> until = null)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			Stopwatch clock = Stopwatch.StartNew();
			for (int i = 0; i < frames; i++)
			{
				if (s_quit || (until != null && until()))
					return true;
				Frame();
				int ahead = (int)((i + 1) * FrameTime * 1000f - clock.ElapsedMilliseconds);
				if (RealTime && ahead > 0)
					Thread.Sleep(ahead);
			}
			return s_quit || (until != null && until());
		}

		public static void Reset()
		{
			foreach (GameObject go in Runtime.Roots())
				Runtime.DestroyNow(go);
			Runtime.Objects.Clear();
			Runtime.Scripts.Clear();
			Runtime.Coroutines.Clear();
			Runtime.PendingDestroy.Clear();
			Runtime.CurrentScene = "";
			UnityEngine.SceneManagement.SceneManager.Forget();
			lock (s_messages)
				s_messages.Clear();
			lock (Presses)
				Presses.Clear();
			s_lineSince = 0f;
			Call = null;
			GUI.Forget();
			Resources.Forget();
			PlayerPrefs.Forget();
			Time.Forget();
			s_quit = false;
		}
	}
}
