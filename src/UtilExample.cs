/*
 * Sample-app screen that runs utility, logging, push, ad-agreement and permission calls from
 * buttons redrawn each frame in OnGUI. The latest outcome appears in a text area beside the menu.
 * It starts disabled, and Back or Escape hands control to an HSPExample component on the same
 * GameObject. Every handler and asynchronous callback replaces textString, so only the newest
 * result is shown. Callbacks arrive through the push-notification interface and through lambdas
 * built in RequestPermissions and GetAdPushAgreementAction.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using System;

public class UtilExample : MonoBehaviour, HSPMessage.HSPSetPushNotificationCB
{
    private Vector2 scrollPosition = Vector2.zero;
    private StringBuilder textString = new StringBuilder();

    String pushNoti = "Y";
    String logMessage = "test msg";
    private string agreedAd = "Y";
    private string agreedNight = "Y";
    private string useResultUI = "Y";
    String permissionName1 = "android.permission.READ_SMS";
    String permissionName2 = "android.permission.READ_PHONE_STATE";

    void Awake()
    {
        // Awake still runs, but Update and OnGUI stay idle until another component sets enabled to
        // true.
        enabled = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // For editor, escape is same as back button
            GetComponent<HSPExample>().enabled = true;
            // HSPExample is enabled before this component turns itself off. GetComponent needs
            // HSPExample on the same GameObject, or this line throws.
            this.enabled = false;
        }
    }

    void OnGUI()
    {
        HSPGUI.PresetGUI();
        GUILayout.Space(10); // for status bar

        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();

        // Scroll by touch drag
        if (Input.touchCount > 0)
        {
            // Only the first touch is read, and only its vertical drag delta is added to the
            // scroll offset.
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                scrollPosition.y += Input.GetTouch(0).deltaPosition.y;
            }
        }

        // MinWidth keeps the menu column at HSPGUI.MenuWidth, and the result area on the right
        // takes the remaining space.
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.MinWidth(HSPGUI.MenuWidth));
        if (HSPGUI.Button("Back to main"))
        {
            GetComponent<HSPExample>().enabled = true;
            this.enabled = false;
        }

        GUILayout.Space(10);
        // Report indicator
        GUILayout.BeginVertical("Box");
        if (HSPGUI.Button("Report Indicator"))
        {
            // Add game log data
            Dictionary<string, string> data = new Dictionary<string, string>();
            // The sample payload has a single entry, sent under the "login" event.
            data.Add("level", "3");
            HSPBip.ReportGameLogData("login", data);
        }
        GUILayout.EndVertical();

        // Report Log
        GUILayout.BeginVertical("Box");
        HSPGUI.LabelAndTextField("Message", ref logMessage);
        if (HSPGUI.Button("Report Log"))
        {
            HSPBip.ReportLog("DEBUG", logMessage);
        }
        GUILayout.EndVertical();

        // Get language code
        GUILayout.BeginVertical("Box");
        if (HSPGUI.Button("System Language Code"))
        {
            // A new builder discards the previous result instead of appending to it.
            textString = new StringBuilder(HSPExampleUtil.GetDisplayCallbackResult("System Language code", HSPUtil.GetSystemLanguageCode()));
        }
        GUILayout.EndVertical();

        // Get country code
        GUILayout.BeginVertical("Box");
        if (HSPGUI.Button("Country Code"))
        {
            textString = new StringBuilder(HSPExampleUtil.GetDisplayCallbackResult("Country code", HSPUtil.GetCountryCode()));
        }
        GUILayout.EndVertical();

        // Get carrier info
        GUILayout.BeginVertical("Box");
        if (HSPGUI.Button("Carrier Info"))
        {
            textString = new StringBuilder(HSPExampleUtil.GetDisplayCallbackResult("Carrier name", HSPUtil.GetCarrierName()));
            // Both values go into the same builder, so the name and the code appear together.
            textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Carrier code", HSPUtil.GetCarrierCode()));
        }
        GUILayout.EndVertical();

        // Set push notification
        GUILayout.BeginVertical("Box");
        HSPGUI.LabelAndTextField("Push notification on/off(Y/N)", ref pushNoti);
        if (HSPGUI.Button("Set push\n notification"))
        {
            bool pushEnable = true;
            // Only an exact "N" disables push; "n" or any other text enables it. This differs from
            // ToBoolean, which ignores case and treats only Y as true.
            if (pushNoti == "N")
            {
                pushEnable = false;
            }
            // Passing this registers the screen as the callback, and the result comes back through
            // OnPushNotificationSet.
            HSPMessage.SetPushNotification(pushEnable, this);
        }
        GUILayout.EndVertical();

        // Set Ad Push Agreement
        GUILayout.BeginVertical("Box");
        HSPGUI.LabelAndTextField("AgreedAd?(Y/N)", ref agreedAd);
        HSPGUI.LabelAndTextField("AgreedNight?(Y/N)", ref agreedNight);
        HSPGUI.LabelAndTextField("UseResultUI?(Y/N)", ref useResultUI);
        if (HSPGUI.Button("SetAdPushAgreement"))
        {
            // Each field goes through ToBoolean, and every press builds a fresh callback from
            // GetAdPushAgreementAction.
            HSPMessage.SetAdPushAgreement(ToBoolean(agreedAd), ToBoolean(agreedNight), ToBoolean(useResultUI), GetAdPushAgreementAction());
        }
        GUILayout.EndVertical();

        // Get Ad Push Agreement
        GUILayout.BeginVertical("Box");
        if (HSPGUI.Button("GetAdPushAgreement"))
        {
            HSPMessage.GetAdPushAgreement(GetAdPushAgreementAction());
        }
        GUILayout.EndVertical();

        // Check & Request permissions
        GUILayout.BeginVertical("Box");
        HSPGUI.LabelAndTextField("permission", ref permissionName1);
        HSPGUI.LabelAndTextField("permission", ref permissionName2);
        if (HSPGUI.Button("CheckPermissions"))
        {
            textString = new StringBuilder(HSPUtil.CheckPermissions(new List<string>{permissionName1, permissionName2}).ToString());
        }
        if (HSPGUI.Button("RequestPermissions"))
        {
            // The lambda captures this, so the asynchronous result replaces textString whenever it
            // arrives.
            HSPUtil.RequestPermissions(new List<string>{permissionName1, permissionName2}, delegate(HSPResult result) {
                this.textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));
            });
        }
        GUILayout.EndVertical();

        GUILayout.EndScrollView();
        GUILayout.EndVertical();

        // display custom result
        GUILayout.BeginVertical();
        // This requests half the screen width and the full height, placing the result area beside
        // the scroll view.
        Rect textRect = GUILayoutUtility.GetRect(Screen.width / 2, Screen.height);
        GUI.TextArea(textRect, textString.ToString());
        GUILayout.EndVertical();

        GUILayout.EndHorizontal();

        // This must pair with PresetGUI at the top of OnGUI.
        HSPGUI.RestoreGUI();
    }

    private bool ToBoolean(string str)
    {
        // "y" and "Y" give true, but "yes" and "N" give false. A null string throws
        // NullReferenceException.
        if (str.ToUpper() == "Y")
        {
            return true;
        }
        return false;
    }

    private Action<bool, bool, HSPResult> GetAdPushAgreementAction()
    {
        // The result text is always shown. The two agreement flags are appended only when the call
        // succeeds, so a failure shows only the result.
        return delegate(bool isAgreedAd, bool isAgreedNight, HSPResult result) {
            textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));

            if (result.IsSuccess())
            {
                textString.Append(HSPExampleUtil.GetDisplayCallbackResult("agreedAd", isAgreedAd));
                textString.Append(HSPExampleUtil.GetDisplayCallbackResult("agreedNight", isAgreedNight));
            }
        };
    }

    // for HSPSetPushNotificationCB
    public void OnPushNotificationSet(HSPResult result)
    {
        // The push-setting outcome overwrites whatever result was on screen.
        textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));
    }
}
