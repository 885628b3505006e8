// Stand-in for SA_Singleton<T> (Stan's Assets plug-ins): a lazy MonoBehaviour singleton; Instance finds the object
// of type T or makes a new GameObject with T that survives scene loads.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;
	static bool applicationIsQuitting;

	public static T Instance
	{
		get
		{
			// Engine.Reset() starts a new run: only a quit of this run keeps answering null
			if (applicationIsQuitting && Engine.QuitRequested)
				return null;
			applicationIsQuitting = false;
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(T)) as T;
				if (_instance == null)
				{
					GameObject go = new GameObject(typeof(T).FullName);
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<T>();
				}
			}
			return _instance;
		}
	}

	public static bool HasInstance { get { return _instance != null; } }

	protected virtual void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}

	protected virtual void OnApplicationQuit()
	{
		_instance = null;
		applicationIsQuitting = true;
	}
}
