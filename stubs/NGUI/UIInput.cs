// Stand-in for NGUI's UIInput: an input field's value shown in its label (or the default text while empty).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	// Japan is this game's own addition to NGUI's list (its rule is unknown: the stand-in accepts letters of any script and digits).
	public enum Validation
	{
		None,
		Integer,
		Float,
		Alphanumeric,
		Username,
		Name,
		Japan,
	}

	public UILabel label;
	public Validation validation = Validation.None;
	public int characterLimit = 0;

	[SerializeField] protected string mValue;
	[SerializeField] protected string mDefaultText = "";

	bool mDoInit = true;

	public string defaultText
	{
		get
		{
			if (mDoInit) Init();
			return mDefaultText;
		}
		set
		{
			if (mDoInit) Init();
			mDefaultText = value;
			UpdateLabel();
		}
	}

	// Setting the value is what typing does: it is validated, cut to characterLimit and shown in the label.
	public string value
	{
		get
		{
			if (mDoInit) Init();
			return mValue;
		}
		set
		{
			if (mDoInit) Init();
			string val = Validate(value ?? "");
			if (characterLimit > 0 && val.Length > characterLimit) val = val.Substring(0, characterLimit);
			if (mValue != val)
			{
				mValue = val;
				UpdateLabel();
			}
		}
	}

	// A UIInput prefab always has its label; a blank one (no prefab here) gets a child label.
	void Awake ()
	{
		if (label == null) label = GetComponentInChildren<UILabel>();
		if (label == null) label = NGUITools.AddChild<UILabel>(gameObject);
	}

	void Start ()
	{
		if (mDoInit) Init();
	}

	// Like NGUI: the label's text at start is the default text.
	protected void Init ()
	{
		if (mDoInit && label != null)
		{
			mDoInit = false;
			mDefaultText = label.text;
		}
	}

	public void UpdateLabel ()
	{
		if (label == null) return;
		if (mDoInit) Init();
		label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
	}

	public string Validate (string val)
	{
		if (validation == Validation.None || string.IsNullOrEmpty(val)) return val;
		System.Text.StringBuilder sb = new System.Text.StringBuilder(val.Length);
		foreach (char c in val)
		{
			bool ok;
			switch (validation)
			{
				case Validation.Integer: ok = (c >= '0' && c <= '9') || (c == '-' && sb.Length == 0); break;
				case Validation.Float: ok = (c >= '0' && c <= '9') || (c == '-' && sb.Length == 0) || (c == '.' && sb.ToString().IndexOf('.') < 0); break;
				case Validation.Alphanumeric: ok = (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9'); break;
				case Validation.Username: ok = (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9'); break;
				case Validation.Name: ok = char.IsLetter(c) || c == ' ' || c == '\''; break;
				case Validation.Japan: ok = char.IsLetterOrDigit(c); break;
				default: ok = true; break;
			}
			if (validation == Validation.Username && c >= 'A' && c <= 'Z')
			{
				sb.Append(char.ToLowerInvariant(c));
				continue;
			}
			if (ok) sb.Append(c);
		}
		return sb.ToString();
	}
}
