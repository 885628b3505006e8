/*
 * Drives a debug screen that looks up member numbers from IDP IDs and the reverse, using the same
 * two-column layout and handoff back to HSPExample as the other screens. Each button sends a
 * one-entry list built from its text field. The matching callback replaces the text area with the
 * result and, on success, every dictionary pair.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class SocialExample : MonoBehaviour, HSPSocial.HSPQueryHSPMemberNosCB, HSPSocial.HSPQueryIdpIdsCB 
{
	private Vector2 scrollPosition = Vector2.zero;
	private StringBuilder textString = new StringBuilder();

	/// <summary>
	/// Backing text for the two lookup fields; an empty field sends no request.
	/// </summary>
	private string idpId = string.Empty;
	private string memberNo = string.Empty;

	void Awake()
	{
		enabled = false;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			GetComponent<HSPExample>().enabled = true;
			enabled = false;
		}
	}

	void OnGUI ()
	{
		HSPGUI.PresetGUI();

		GUILayout.Space(10);

		GUILayout.BeginHorizontal();

		GUILayout.BeginVertical();

		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Moved) 
			{
				scrollPosition.y += Input.GetTouch(0).deltaPosition.y;
			} 
		}
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.MinWidth(HSPGUI.MenuWidth));

		if (HSPGUI.Button("Back to main"))
		{
			GetComponent<HSPExample>().enabled = true;
			enabled = false;
		}

		GUILayout.Space(10);

		GUILayout.BeginVertical("Box");
		HSPGUI.LabelAndTextField("IDP ID",ref idpId);
		if (HSPGUI.Button("Query\n member No"))
		{
			List<string> idpIdList = new List<string>();

			if (!string.IsNullOrEmpty(idpId))
				idpIdList.Add(idpId);

			if (idpIdList.Count > 0)
				HSPSocial.QueryHSPMemberNos(idpIdList, this);
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical("Box");
		HSPGUI.LabelAndTextField("Member No",ref memberNo);
		if (HSPGUI.Button("Query\n IDP ID"))
		{
			List<long> memberNoList = new List<long>();

			// The member number must be integer text, because Convert.ToInt64 throws
			// FormatException otherwise.
			if (!string.IsNullOrEmpty(memberNo))
				memberNoList.Add(System.Convert.ToInt64(memberNo));

			if (memberNoList.Count > 0)
				HSPSocial.QueryIdpIds(memberNoList, this);
		}
		GUILayout.EndVertical();

		GUILayout.EndScrollView();

		GUILayout.EndVertical();

		GUILayout.BeginVertical();

		Rect area = GUILayoutUtility.GetRect (Screen.width / 2, Screen.height);
		GUI.TextArea (area, textString.ToString ());

		GUILayout.EndVertical();

		GUILayout.EndHorizontal();

		HSPGUI.RestoreGUI();
	}

	/// <summary>
	/// Lists each IDP ID with its member number on success; an empty dictionary leaves only the
	/// result header.
	/// </summary>
	public void onHSPMemberNosReceive(Dictionary<string, long> memberNoDic, HSPResult result)
	{
		textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));

		if (result.IsSuccess())
		{
			foreach (KeyValuePair<string, long> pair in memberNoDic)
			{
				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("IDP ID", pair.Key));

				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Member No", pair.Value));

				textString.Append("\n");
			}
		}
	}

	/// <summary>
	/// Reverse lookup result: keys are member numbers and values are IDP IDs, printed in that
	/// order.
	/// </summary>
	public void onOauthIDsReceive(Dictionary<long, string> IdpIdDic, HSPResult result)
	{
		textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));

		if (result.IsSuccess())
		{
			foreach (KeyValuePair<long, string> pair in IdpIdDic)
			{
				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Member No", pair.Key));

				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("IDP ID", pair.Value));

				textString.Append("\n");
			}
		}
	}
}
