using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public static class Util
{
	private static readonly System.Random s_random = new System.Random();
	private static readonly Dictionary<string, Material> s_loadedMaterials = new Dictionary<string, Material>();

	#region Enum

	// 대소문자를 구분하지 않는다 (테이블의 EK 계열 열은 소문자로 바꾼 뒤 읽는다). 정의에 없는 이름은 예외.
	public static T Parse<T>(string value) where T : struct, Enum
	{
		return (T)Enum.Parse(typeof(T), value.Trim(), true);
	}

	public static bool IsDefine<T>(string name) where T : struct, Enum
	{
		return name != null && Enum.IsDefined(typeof(T), name);
	}

	public static bool IsDefine<T>(this int value) where T : struct, Enum
	{
		return Enum.IsDefined(typeof(T), Enum.ToObject(typeof(T), value));
	}

	#endregion

	#region Random

	public static int Rand()
	{
		lock (s_random)
			return s_random.Next();
	}

	// min 이상 max 이하
	public static int Rand(int min, int max)
	{
		if (max < min)
			return min;
		lock (s_random)
			return s_random.Next(min, max + 1);
	}

	// min 이상 max 미만
	public static float RandFloat(float min, float max)
	{
		lock (s_random)
			return min + (float)s_random.NextDouble() * (max - min);
	}

	// 제자리에서 섞고 같은 배열을 돌려준다 (Fisher-Yates)
	public static T[] Shuffle<T>(T[] array)
	{
		lock (s_random)
		{
			for (int i = array.Length - 1; i > 0; i--)
			{
				int j = s_random.Next(i + 1);
				T temp = array[i];
				array[i] = array[j];
				array[j] = temp;
			}
		}
		return array;
	}

	#endregion

	public static T[] ArrayConcat<T>(T[] first, T[] second)
	{
		T[] result = new T[first.Length + second.Length];
		Array.Copy(first, 0, result, 0, first.Length);
		Array.Copy(second, 0, result, first.Length, second.Length);
		return result;
	}

	#region String / File

	// 문자열을 UTF-16 / UTF-8 바이트열을 거쳐 다시 만든다 (표시용 정규화)
	public static string GetUTF16Encoding(string text)
	{
		if (text == null)
			return null;
		return Encoding.Unicode.GetString(Encoding.Unicode.GetBytes(text));
	}

	public static string GetUTF8Encoding(string text)
	{
		if (text == null)
			return null;
		return Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(text));
	}

	// 파일의 MD5 (소문자 16진). 에셋의 version 과 비교한다.
	public static string MD5File(string path)
	{
		using (FileStream stream = File.OpenRead(path))
		{
			byte[] hash = MD5.HashData(stream);
			return Convert.ToHexString(hash).ToLowerInvariant();
		}
	}

	// zip 을 targetDirectory 에 푼다
	public static void Unzip(string zipPath, string targetDirectory)
	{
		Directory.CreateDirectory(targetDirectory);
		FastZip fastZip = new FastZip();
		fastZip.ExtractZip(zipPath, targetDirectory, null);
	}

	#endregion

	#region Unity

	// 아틀라스 머티리얼 (materialPath) 에 텍스처 (texturePath) 를 읽어서 붙인다
	public static Material LoadTexture(string materialPath, string texturePath)
	{
		Material material = Resources.Load(materialPath, typeof(Material)) as Material;
		if (material == null)
			return null;
		material.mainTexture = Resources.Load(texturePath, typeof(Texture2D)) as Texture;
		s_loadedMaterials[materialPath] = material;
		return material;
	}

	public static void UnloadTexture(string materialPath, string texturePath)
	{
		Material material;
		if (s_loadedMaterials.TryGetValue(materialPath, out material))
		{
			if (material != null)
				material.mainTexture = null;
			s_loadedMaterials.Remove(materialPath);
		}
	}

	// 화면 중 rect (0..1 비율) 부분에만 그린다
	public static void SetScissorRect(Camera camera, Rect rect)
	{
		if (camera == null)
			return;
		float x = Mathf.Clamp01(rect.x);
		float y = Mathf.Clamp01(rect.y);
		float width = Mathf.Clamp(rect.width, 0f, 1f - x);
		float height = Mathf.Clamp(rect.height, 0f, 1f - y);
		camera.rect = new Rect(x, y, width, height);
	}

	// 라벨 너비의 ratio 배에 안 들어가는 문자열은, 들어가는 곳에서 자르고 ".." 를 붙인다
	public static void ClampContentForNGUILabel(UILabel label, string content, float ratio)
	{
		if (label == null)
			return;
		label.text = content;
		if (string.IsNullOrEmpty(content))
			return;
		float maxWidth = label.width * ratio;
		if (label.printedSize.x <= maxWidth)
			return;
		for (int length = content.Length - 1; length > 0; length--)
		{
			label.text = content.Substring(0, length) + "..";
			if (label.printedSize.x <= maxWidth)
				return;
		}
		label.text = "..";
	}

	public static void Active(GameObject go)
	{
		if (go != null)
			go.SetActive(true);
	}

	public static void Deactive(GameObject go)
	{
		if (go != null)
			go.SetActive(false);
	}

	#endregion

	#region Server

	// 요청의 "entities" 한 건: 응답에 실어 줬으면 하는 엔티티.
	//   { "name": 이름, "id": id (-1 = 자신), "fields": [열 이름, ... ("*" = 전부)], "entities": [서브 엔티티, ...], "query": {...} }
	// fields 안의 Dictionary (CreateEntityReq 결과) 는 서브 엔티티로 "entities" 에 넣는다.
	// fields 가 null 일 때는 "fields" 를 쓰지 않는다 (전부). query 는 null 이 아닐 때만 쓴다.
	public static Dictionary<string, object> CreateEntityReq(string name, int id, params object[] fields)
	{
		return CreateEntityReq(name, id, fields, null);
	}

	public static Dictionary<string, object> CreateEntityReq(string name, int id, object[] fields, Dictionary<string, object> query)
	{
		Dictionary<string, object> entity = new Dictionary<string, object>();
		entity.Add("name", name);
		entity.Add("id", id);
		if (fields != null)
		{
			List<string> fieldNames = new List<string>();
			List<Dictionary<string, object>> subEntities = new List<Dictionary<string, object>>();
			foreach (object field in fields)
			{
				Dictionary<string, object> sub = field as Dictionary<string, object>;
				if (sub != null)
					subEntities.Add(sub);
				else if (field != null)
					fieldNames.Add(field.ToString());
			}
			entity.Add("fields", fieldNames);
			if (subEntities.Count > 0)
				entity.Add("entities", subEntities);
		}
		if (query != null)
			entity.Add("query", query);
		return entity;
	}

	#endregion
}
