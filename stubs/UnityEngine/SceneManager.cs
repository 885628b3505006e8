// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine): a scene is the builder the player registered (Engine.RegisterScene); loads happen at the start of the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1,
	}

	public class SceneManager
	{
		static readonly List<string> s_loaded = new List<string>();
		static readonly List<object[]> s_pending = new List<object[]>();
		static string s_active = "";

		public static void LoadScene(string sceneName)
		{
			LoadScene(sceneName, LoadSceneMode.Single);
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			s_pending.Add(new object[] { sceneName, mode, null });
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return LoadSceneAsync(sceneName, LoadSceneMode.Single);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			AsyncOperation op = new AsyncOperation();
			s_pending.Add(new object[] { sceneName, mode, op });
			return op;
		}

		[Obsolete("Use SceneManager.UnloadSceneAsync.")]
		public static bool UnloadScene(string sceneName)
		{
			if (!s_loaded.Contains(sceneName))
				return false;
			foreach (GameObject go in Runtime.Roots())
				if (go.m_scene == sceneName && !go.m_dontDestroyOnLoad)
					Runtime.DestroyNow(go);
			s_loaded.Remove(sceneName);
			return true;
		}

		internal static void LoadPending()
		{
			while (s_pending.Count > 0)
			{
				object[] p = s_pending[0];
				s_pending.RemoveAt(0);
				Load((string)p[0], (LoadSceneMode)p[1]);
				if (p[2] != null)
					((AsyncOperation)p[2]).m_isDone = true;
			}
		}

		static void Load(string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in Runtime.Roots())
					if (!go.m_dontDestroyOnLoad)
						Runtime.DestroyNow(go);
				s_loaded.Clear();
				s_active = name;
			}
			s_loaded.Add(name);
			Runtime.CurrentScene = name;
			Debug.Log(string.Format("[{0:0.00}s] Scene '{1}' ({2})", Time.realtimeSinceStartup, name, mode));
			try
			{
				Action build;
				if (Engine.Builders.TryGetValue(name, out build))
					build();
				else
					Debug.LogWarning("Scene '" + name + "' has no builder");
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
			}
			finally
			{
				Runtime.CurrentScene = s_active;
			}
		}

		internal static void Forget()
		{
			s_loaded.Clear();
			s_pending.Clear();
			s_active = "";
		}
	}
}
