/*
 * Shows the notice page in a web view once the popup's move animation finishes. SetPopupInfo hooks
 * WebViewInit to movePosition.onFinished before the base setup. WebViewInit unhooks itself, adds a
 * web view below webViewTop and loads the notice list for the current language and user. HideUI
 * unhooks WebViewInit and hides the web view.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class MainNoticePopup : EarthKeeperPopupUI
{
    public Transform webViewTop;
    WebViewObject webViewObject;

    private static System.Action<string> yt;

    public override void SetPopupInfo(PopupType popupType, string titleText = "", string descText = "", string iconSpriteName = "", string IconText = "", System.Action okAction = null, System.Action cancelAction = null)
    {
        // Hooked before the base call so the web view is created only after the popup reaches its
        // position.
        EventDelegate.Add(movePosition.onFinished, WebViewInit);
        base.SetPopupInfo(popupType, titleText, descText, iconSpriteName, IconText, okAction, cancelAction);
    }
    void WebViewInit()
    {
        // Removed first so a later finish of the same tween does not add a second web view.
        EventDelegate.Remove(movePosition.onFinished, WebViewInit);

        Vector3 _top = UICamera.mainCamera.WorldToScreenPoint(webViewTop.position);
        webViewObject = webViewTop.gameObject.AddComponent<WebViewObject>();
        webViewObject.Init((msg) =>
        {
            return;
        }, false, "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53", null, false);
        // Screen y counts up from the bottom, so Screen.height minus it is the distance from the
        // top edge. A point at y 600 on a 1000-pixel screen gives a top margin of 400.
        webViewObject.SetMargins(0, (int)(Screen.height - _top.y), 0, 0);

        // The request URL is Config.BASE_URL plus the notice path, with the language code and the
        // user id as query values.
        StringBuilder _builder = new StringBuilder();
        _builder.Append(Config.BASE_URL);
        _builder.Append("/notice/listForApp?lang=");
        _builder.Append(LangPack.langCode.ToString());
        _builder.Append("&username=");
        _builder.Append(User.myInfo.id);

        webViewObject.LoadURL(_builder.ToString());
        webViewObject.SetVisibility(true);
    }

    /// <summary>
    /// 팝업 닫힘
    /// </summary>
    public override void HideUI()
    {
        // Unhooking here covers a popup closed before its move finished, so WebViewInit does not
        // run afterwards.
        EventDelegate.Remove(movePosition.onFinished, WebViewInit);
        if (webViewObject != null)
            webViewObject.SetVisibility(false);
        base.HideUI();
    }
}
