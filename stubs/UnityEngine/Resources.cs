// Stand-in for UnityEngine.Resources (Unity engine): TextAssets from files under Engine.ResourcesPath; the prefabs the player registered (Engine.RegisterPrefab); any other asset is a blank placeholder (a prefab answers GetComponent<T>() by adding a blank T).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed class Resources
	{
		static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			if (path == null || !typeof(Object).IsAssignableFrom(type))
				return null;
			path = path.Replace('\\', '/');
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				string file = FindFile(path);
				if (file != null)
					return new TextAsset(File.ReadAllBytes(file)) { name = name };
				if (type == typeof(TextAsset))
					return null;
			}
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				Object asset;
				if (!s_assets.TryGetValue("prefab|" + path, out asset))
				{
					GameObject prefab = new GameObject(name, true);
					Action<GameObject> build;
					if (Engine.Prefabs.TryGetValue(path, out build))
					{
						bool outer = GameObject.s_inPrefab;
						GameObject.s_inPrefab = true;
						try { build(prefab); }
						finally { GameObject.s_inPrefab = outer; }
					}
					else
						prefab.m_placeholder = true;
					s_assets["prefab|" + path] = asset = prefab;
				}
				if (type == typeof(Object) || type == typeof(GameObject))
					return asset;
				return ((GameObject)asset).GetComponent(type);
			}
			if (type.IsAbstract)
				return null;
			string key = type.FullName + "|" + path;
			Object blank;
			if (!s_assets.TryGetValue(key, out blank))
			{
				blank = type == typeof(Texture2D) ? new Texture2D(4, 4) : (Object)Runtime.CreateInstance(type);
				blank.name = name;
				s_assets[key] = blank;
			}
			return blank;
		}

		static string FindFile(string path)
		{
			string dir = Path.Combine(Engine.ResourcesPath, Path.GetDirectoryName(path) ?? "");
			string name = Path.GetFileName(path);
			if (!Directory.Exists(dir))
				return null;
			List<string> files = new List<string>(Directory.GetFiles(dir));
			files.Sort(StringComparer.Ordinal);
			foreach (string f in files)
				if (!f.EndsWith(".meta", StringComparison.Ordinal)
					&& (string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)
						|| string.Equals(Path.GetFileName(f), name, StringComparison.OrdinalIgnoreCase)))
					return f;
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { m_isDone = true };
		}

		internal static void Forget() { s_assets.Clear(); }
	}
}
