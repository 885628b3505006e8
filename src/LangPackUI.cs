/*
 * Fills a label or sprite from the language pack and switches the label font to match the current
 * language. On Start and on every later enable, OnChangeLang takes key, or the label's current
 * text when key is empty. It passes LangPack.Get of that key to value, whose setter writes an
 * input's default text, the label text or the sprite. With isOnlyFontChange set, only the font and
 * letter case are updated.
 */
using UnityEngine;

/// <summary>
/// Lobby Package, ingame Package Multi Lang Support Script
/// </summary>
public class LangPackUI : MonoBehaviour
{
	/// <summary>
	/// Language by FontType
	/// </summary>
	public Font[] fonts;

	/// <summary>
	/// Lang Package Key 저장
	/// 텍스쳐의 경우 Atlas명
	/// </summary>
	public string key;

	/// <summary>
	/// 스프라이트 최적화를 위해 사용하지않는 Atlas할당 해제
	/// </summary>
	public bool isChangeAtlas;

    public UISprite labelBackGround = null;

	public bool isOnlyFontChange;

    public bool isChangeUpper;
    public bool fixedFont;
    private bool mStarted = false;
    
    /// <summary>
    /// Clears the sprite's atlas when isChangeAtlas is set; the value setter later loads the atlas
    /// named by key.
    /// </summary>
    void Awake()
	{
		if (isChangeAtlas)
		{
			UISprite _sprite = GetComponent<UISprite>();

			if (_sprite != null)
			{
				_sprite.atlas = null;
			}
		}
	}

    /// <summary>
    /// Uses the font indexed by LangPack.langType when the array has a non-null entry there,
    /// otherwise LangPack.GetFont. With langType 2 and a two-element array, the fallback is used.
    /// </summary>
    public Font GetFont()
    {
        if (fonts != null && fonts.Length > (int)LangPack.langType && fonts[(int)LangPack.langType] != null)
        {
            return fonts[(int)LangPack.langType];
        }
        return LangPack.GetFont();
    }

    /// <summary>
    /// LabelUI 혹은 TextureUI에 LangPack에 맞게 자동변환
    /// </summary>
    public string value
	{
		set
		{
			// Null or empty values change nothing. When the label is the label of its parent
			// UIInput, the text goes to defaultText and the font is left as it is.
			if (!string.IsNullOrEmpty(value))
			{
				UIWidget _baseUI = GetComponent<UIWidget>();

				UILabel _labelUI = _baseUI as UILabel;
				UISprite _spriteUI = _baseUI as UISprite;

				if (_labelUI != null)
				{
                    UIInput _input = NGUITools.FindInParents<UIInput>(_labelUI.gameObject);

                    Font _font = GetFont();
                    if (_input != null && _input.label == _labelUI)
					{
						_input.defaultText = value;
					}
					else
					{
                        if (isChangeUpper)
                        {
                            _labelUI.text = value.ToUpper();
                        }
                        else
                        {
						    _labelUI.text = value;
                        }
                        
						if (!fixedFont && _font != null)
						{
							_labelUI.trueTypeFont = _font;
						}
					}
				}
                else if (_spriteUI != null)
                {
                    if(isChangeAtlas)
                    {
                        // With isChangeAtlas set, the sprite gets the atlas named by key, and
                        // value itself is not used.
                        _spriteUI.atlas = ResourcesManager.LoadAtlas(key, key);
                    }
                    else
                    {
                        _spriteUI.spriteName = value;
                    }

                    _spriteUI.MakePixelPerfect();                
                }
			}
		}
	}

	void OnEnable()
	{
		// OnEnable runs before Start, so mStarted stops the first enable from running the refresh
		// twice.
		if (mStarted)
		{
            OnChangeLang();
		}
	}
	
	void Start()
	{
        mStarted = true;
		OnChangeLang();
	}

	public void OnChangeLang()
    {
        if (!isOnlyFontChange)
        {
            // The label's own text becomes the key the first time. Later calls keep translating
            // from that key rather than from the already translated text.
            if (string.IsNullOrEmpty(key))
            {
                UILabel _label = GetComponent<UILabel>();

                if (_label != null)
                {
                    key = _label.text;
                }
            }

            if (!string.IsNullOrEmpty(key))
            {
                value = LangPack.Get(key);
            }
        }

        else
        {
            UILabel _label = GetComponent<UILabel>();

            if (_label != null)
            {
                Font _font = GetFont();
                if (!fixedFont && _font != null)
                {
                    _label.trueTypeFont = _font;
                }
                if (isChangeUpper)
                {
                    _label.text = _label.text.ToUpper();
                }
            }
        }
    }
}
