// Stand-in for NGUI's UIAtlas: the atlas material and its list of sprites (no texture data).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[SerializeField] Material material;
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

	public Material spriteMaterial
	{
		get { return material; }
		set { material = value; }
	}

	public List<UISpriteData> spriteList
	{
		get { return mSprites; }
		set { mSprites = value; }
	}

	// The sprite of that name. An atlas with no sprite list (a placeholder loaded without art) answers any
	// name with a new entry of that name (size 0) so that sprites can be looked up; otherwise null when missing.
	public UISpriteData GetSprite (string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		for (int i = 0; i < mSprites.Count; ++i)
		{
			if (mSprites[i] != null && mSprites[i].name == name) return mSprites[i];
		}
		if (mPlaceholder || mSprites.Count == 0)
		{
			mPlaceholder = true;
			UISpriteData sp = new UISpriteData();
			sp.name = name;
			mSprites.Add(sp);
			return sp;
		}
		return null;
	}

	bool mPlaceholder = false;
}
