// Stand-in for Unity's asset classes (Unity engine): TextAsset (text, bytes), Font, ScriptableObject, AudioClip, AnimationClip, AssetBundle (never present).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;

		public TextAsset() : this("") { }
		public TextAsset(string text) { m_bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { m_bytes = bytes; }

		public byte[] bytes { get { return m_bytes; } }

		public string text
		{
			get
			{
				using (StreamReader reader = new StreamReader(new MemoryStream(m_bytes), Encoding.UTF8, true))
					return reader.ReadToEnd();
			}
		}

		public override string ToString() { return text; }
	}

	public sealed class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Runtime.CreateInstance(type);
			Runtime.Call(so, "Awake");
			return so;
		}
	}

	public sealed class AudioClip : Object
	{
		public float length = 1f;
	}

	public sealed class AnimationClip : Object
	{
		public float length = 1f;
	}

	// Asset bundles are never present here: LoadFromMemory answers null, as for an unreadable bundle.
	public sealed class AssetBundle : Object
	{
		public static AssetBundle LoadFromMemory(byte[] binary) { return null; }
		public Object LoadAsset(string name, Type type) { return null; }
		public void Unload(bool unloadAllLoadedObjects) { m_destroyed = true; }
	}
}
