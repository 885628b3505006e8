using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// URL の画像を読み込んでレンダラーに貼る (読み込んだテクスチャは URL ごとに使い回す)
public class ImageLoader : MonoBehaviour
{
	private static ImageLoader s_instance = null;
	private static Dictionary<string, Texture2D> s_cache = new Dictionary<string, Texture2D>();

	private static ImageLoader Instance
	{
		get
		{
			if(s_instance == null)
			{
				GameObject obj = new GameObject("ImageLoader");
				DontDestroyOnLoad(obj);
				s_instance = obj.AddComponent<ImageLoader>();
			}
			return s_instance;
		}
	}

	// delay: 読み込み開始までの待ち時間 (秒)
	public static void DisplayImage(Renderer renderer, string url, float delay)
	{
		if(renderer == null || string.IsNullOrEmpty(url))
		{
			return;
		}

		Texture2D texture;
		if(s_cache.TryGetValue(url, out texture) && texture != null)
		{
			renderer.material.mainTexture = texture;
			return;
		}
		Instance.StartCoroutine(Instance.Load(renderer, url, delay));
	}

	private IEnumerator Load(Renderer renderer, string url, float delay)
	{
		if(delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}

		WWW www = new WWW(url);
		yield return www;

		if(string.IsNullOrEmpty(www.error) && www.texture != null)
		{
			s_cache[url] = www.texture;
			if(renderer != null)
			{
				renderer.material.mainTexture = www.texture;
			}
		}
		else
		{
			Debug.LogWarning("ImageLoader: " + url + " " + www.error);
		}
		www.Dispose();
	}

	void OnDestroy()
	{
		if(s_instance == this)
		{
			s_instance = null;
		}
	}
}
