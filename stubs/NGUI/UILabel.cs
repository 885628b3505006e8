// Stand-in for NGUI's UILabel: keeps its text, font and font size; printedSize is estimated (no font rendering).
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] Font mTrueTypeFont;
	[SerializeField] int mFontSize = 16;
	[SerializeField] string mText = "";
	[SerializeField] int mSpacingY = 0;

	public string text
	{
		get { return mText; }
		set { mText = string.IsNullOrEmpty(value) ? "" : value; }
	}

	public Font trueTypeFont
	{
		get { return mTrueTypeFont; }
		set { mTrueTypeFont = value; }
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = Mathf.Clamp(value, 0, 256); }
	}

	// Size of the printed text in pixels. No glyph metrics here: a narrow (ASCII) character counts half the
	// font size, any other character the full font size; each line is fontSize + spacingY high.
	public Vector2 printedSize
	{
		get
		{
			if (string.IsNullOrEmpty(mText)) return new Vector2(0f, 0f);
			string[] lines = mText.Replace("\\n", "\n").Split('\n');
			float w = 0f;
			foreach (string line in lines)
			{
				float lw = 0f;
				foreach (char c in line) lw += (c < 0x80) ? mFontSize * 0.5f : mFontSize;
				if (lw > w) w = lw;
			}
			float h = lines.Length * mFontSize + (lines.Length - 1) * mSpacingY;
			return new Vector2(w, h);
		}
	}
}
