// Stand-in for WebViewObject (gree unity-webview plug-in): a web view that shows nothing; keeps the URL, margins and
// visibility, and records each call in Calls.
using System.Collections.Generic;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public delegate void Callback(string msg);

	// (method, arguments) of each call on any web view, oldest first.
	public static readonly List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();

	public string url;
	public bool visibility;
	public int marginLeft, marginTop, marginRight, marginBottom;

	static void Record(string method, params object[] args)
	{
		Calls.Add(new KeyValuePair<string, object[]>(method, args));
	}

	public void Init(Callback cb = null, bool transparent = false, string ua = "", Callback err = null, bool enableWKWebView = false)
	{
		Record("Init", transparent, ua, enableWKWebView);
	}

	public void LoadURL(string url)
	{
		this.url = url;
		Record("LoadURL", url);
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		marginLeft = left;
		marginTop = top;
		marginRight = right;
		marginBottom = bottom;
		Record("SetMargins", left, top, right, bottom);
	}

	public void SetVisibility(bool v)
	{
		visibility = v;
		Record("SetVisibility", v);
	}
}
