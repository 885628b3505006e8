using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// URL 의 이미지를 읽어서 렌더러에 붙인다 (읽은 텍스처는 URL 별로 재사용)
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

	// delay: 읽기 시작까지 기다리는 시간 (초)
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
