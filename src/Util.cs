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

	// 大文字小文字を区別しない (テーブルの EK 系の列は小文字にしてから読む)。定義にない名前は例外。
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

	// min 以上 max 以下
	public static int Rand(int min, int max)
	{
		if (max < min)
			return min;
		lock (s_random)
			return s_random.Next(min, max + 1);
	}

	// min 以上 max 未満
	public static float RandFloat(float min, float max)
	{
		lock (s_random)
			return min + (float)s_random.NextDouble() * (max - min);
	}

	// その場で並べ替えて同じ配列を返す (Fisher-Yates)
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

	// 文字列を UTF-16 / UTF-8 のバイト列を通して作り直す (表示用の正規化)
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

	// ファイルの MD5 (小文字の 16 進)。アセットの version と比べる。
	public static string MD5File(string path)
	{
		using (FileStream stream = File.OpenRead(path))
		{
			byte[] hash = MD5.HashData(stream);
			return Convert.ToHexString(hash).ToLowerInvariant();
		}
	}

	// zip を targetDirectory に展開する
	public static void Unzip(string zipPath, string targetDirectory)
	{
		Directory.CreateDirectory(targetDirectory);
		FastZip fastZip = new FastZip();
		fastZip.ExtractZip(zipPath, targetDirectory, null);
	}

	#endregion

	#region Unity

	// アトラスのマテリアル (materialPath) にテクスチャ (texturePath) を読み込んで付ける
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

	// 画面のうち rect (0..1 の割合) の部分だけに描く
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

	// ラベルの幅の ratio 倍に収まらない文字列は、収まるところで切って ".." を付ける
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

	// リクエストの "entities" の 1 件: 応答に載せてほしいエンティティ。
	//   { "name": 名前, "id": id (-1 = 自分), "fields": [列名, ... ("*" = 全部)], "entities": [サブエンティティ, ...], "query": {...} }
	// fields の中の Dictionary (CreateEntityReq の結果) はサブエンティティとして "entities" に入れる。
	// fields が null の時は "fields" を書かない (全部)。query は null でない時だけ書く。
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
