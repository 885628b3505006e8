using UnityEngine;
using System;

// URL 을 표시하는 웹뷰 팝업
// SetPopupInfo 의 titleText = 타이틀 이미지 이름, descText = URL
public class WebViewPopup : EarthKeeperPopupUI
{
	public UISprite titleImg;
	public Transform webViewTop;

	protected WebViewObject webViewObject;

	protected string m_url;
	public string url { get { return m_url; } }

	public override void SetPopupInfo(PopupType popupType, string titleText = "", string descText = "", string iconSpriteName = "", string IconText = "", Action okAction = null, Action cancelAction = null)
	{
		m_url = descText;

		titleImg.spriteName = titleText;
		titleImg.MakePixelPerfect();

		if(movePosition != null)
		{
			EventDelegate.Add(movePosition.onFinished, WebViewInit);
		}
		base.SetPopupInfo(popupType, string.Empty, string.Empty, string.Empty, string.Empty, okAction, cancelAction);
		if(movePosition == null)
		{
			WebViewInit();
		}
	}

	void WebViewInit()
	{
		if(movePosition != null)
		{
			EventDelegate.Remove(movePosition.onFinished, WebViewInit);
		}

		Vector3 _top = UICamera.mainCamera.WorldToScreenPoint(webViewTop.position);
		webViewObject = webViewTop.gameObject.AddComponent<WebViewObject>();
		webViewObject.Init((msg) =>
		{
			return;
		}, false, "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53", null, false);
		webViewObject.SetMargins(0, (int)(Screen.height - _top.y), 0, 0);
		webViewObject.LoadURL(m_url);
		webViewObject.SetVisibility(true);
	}

	public override void HideUI()
	{
		if(webViewObject != null)
		{
			webViewObject.SetVisibility(false);
		}
		base.HideUI();
	}
}
