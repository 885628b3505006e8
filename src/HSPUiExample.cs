/*
 * This MonoBehaviour is a sample screen that launches HSP UI views, a web view and the terms
 * alert. It shares control with the HSPExample component on the same GameObject: it starts
 * disabled, and the Escape key or Back button re-enables HSPExample and disables itself. OnGUI
 * draws a scrollable menu of three boxes on the left. Each launch replaces textString with its
 * outcome, and the right column shows that text.
 */
using UnityEngine;
using System;
using System.Text;
using NHSP;

/**
 * Example of UI Launcher API
 */
public class HSPUiExample : MonoBehaviour {
	//    UI view list
	private string[] uiViews = new string[] {"CS Center", "FAQ", "Notice", "TOAST Event"};
	//    UI view selection
	private int selectedUiView = 0;
	/// <summary>
	/// Kept across OnGUI calls so the scroll offset persists between frames; touch drags below
	/// change its y value.
	/// </summary>
	private Vector2 scrollPosition = Vector2.zero;
	// Text view
	private StringBuilder textString = new StringBuilder();
	/// <summary>
	/// Compared case-insensitively with "Y" when the terms view is launched; any other text passes
	/// false.
	/// </summary>
	private string showAdPush = "Y";
	private string urlText = "http://www.naver.com";

	/// <summary>
	/// Because the component stays disabled, Unity skips Update and OnGUI until another component
	/// sets enabled to true.
	/// </summary>
	void Awake() {
		//        Disable component and wait for initialization process
		enabled = false;
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			GetComponent<HSPExample>().enabled = true;
			enabled = false;
		}
	}

	void OnGUI() {
		HSPGUI.PresetGUI();
		GUILayout.Space(10);
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		// A first-finger drag moves the scroll view by its full vertical delta each frame.
		if(Input.touchCount>0){
			if(Input.GetTouch(0).phase==TouchPhase.Moved){
				scrollPosition.y += Input.GetTouch(0).deltaPosition.y;
			}
		}
		scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUILayout.MinWidth(HSPGUI.MenuWidth));

		//			Back button
		if (HSPGUI.Button("Back to main")) {
			GetComponent<HSPExample>().enabled = true;
			enabled = false;
		}

		GUILayout.Space(10);

		//			supports.cscenter, supports.faq, supports.notice, supports.toast.event
		GUILayout.BeginVertical("Box");
		// The returned index selects from uiViews, whose order must match the cases in the switch
		// below.
		selectedUiView = HSPGUI.SelectionGrid(selectedUiView, uiViews, 1, GUILayout.Width(Screen.width / 2));
		if (HSPGUI.Button("Launch UI view")) {
			//                URL key
			string action = null;
			// Maps the grid index to an action key. For example, index 2 gives "supports.notice";
			// index 0 or any unlisted index falls to "supports.cscenter".
			switch (selectedUiView) {
			case 1:
				action = "supports.faq";
				break;
			case 2:
				action = "supports.notice";
				break;
			case 3:
				action = "supports.toast.event";
				break;
			default:
				action = "supports.cscenter";
				break;
			}
			//        HSP UI URI
			HSPUiUri uiUri = HSPUiFactory.GetUiUri(action);
			//            Launch UI
			bool result = HSPUiLauncher.GetInstance().Launch(uiUri);
			if (result) {
				this.textString = new StringBuilder(string.Format("UI view [{0}] is launched.", action));
			} else {
				this.textString = new StringBuilder(string.Format("Failed to launch UI view [{0}].", action));
			}
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical("Box");
		HSPGUI.LabelAndTextField("URL", ref urlText);
		if (HSPGUI.Button("Launch web view")) {
			// An empty URL skips the launch and reports the same failure message as a failed
			// launch.
			if (!String.IsNullOrEmpty(urlText)) {
				//            HSP UI URI
				HSPUiUri uiUri = HSPUiFactory.GetUiUri("webview");
				//                Set web view title
				uiUri.SetParameter("_title", "HSP web view");
				//                Set URL to open
				uiUri.SetParameter("weburl", urlText);
				//                Launch UI
				bool result = HSPUiLauncher.GetInstance().Launch(uiUri);
				if (result) {
					this.textString = new StringBuilder(string.Format("Web view is launched.\n URL : {0}", urlText));
				} else {
					this.textString = new StringBuilder("Failed to launch web view.");
				}    
			} else {
				this.textString = new StringBuilder("Failed to launch web view.");
			}
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical("Box");
		HSPGUI.LabelAndTextField("showAdPush?(Y/N)", ref showAdPush);
		if (HSPGUI.Button("Launch alert view\n ShowTermsView")) {
			// The delegate runs when the user answers the alert, and its text appears on the next
			// OnGUI pass.
			HSPUtil.ShowTermsView(showAdPush.ToUpper() == "Y" ? true : false, delegate(bool isAgree) {
				this.textString = new StringBuilder(HSPExampleUtil.GetDisplayCallbackResult("Is agree?", isAgree));
			});
		}
		GUILayout.EndVertical();

		// These End calls must match the earlier Begin calls in reverse order for the GUILayout
		// pairs to balance.
		GUILayout.EndScrollView ();
		GUILayout.EndVertical();
		GUILayout.BeginVertical();	
		//			Display result string
		Rect drawRect = GUILayoutUtility.GetRect(Screen.width / 2, Screen.height);
		GUI.TextArea(drawRect, textString.ToString());
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		// Paired with the PresetGUI call at the top of OnGUI.
		HSPGUI.RestoreGUI();
	}

}
