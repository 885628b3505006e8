// Stand-in for NGUI's UISprite: a widget showing a named sprite of an atlas; keeps the atlas and sprite name.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = string.IsNullOrEmpty(value) ? "" : value; }
	}

	public override Material material
	{
		get { return (mAtlas != null) ? mAtlas.spriteMaterial : null; }
	}

	// The atlas entry of the current sprite name (null without an atlas or a name that the atlas lacks).
	public UISpriteData GetAtlasSprite ()
	{
		if (mAtlas == null || string.IsNullOrEmpty(mSpriteName)) return null;
		return mAtlas.GetSprite(mSpriteName);
	}

	// Takes the sprite's own size, as NGUI does for a simple sprite.
	public override void MakePixelPerfect ()
	{
		base.MakePixelPerfect();
		UISpriteData sp = GetAtlasSprite();
		if (sp == null) return;
		if (sp.width > 0) width = sp.width;
		if (sp.height > 0) height = sp.height;
	}
}
