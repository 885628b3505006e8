/*
 * A popup that enables its OK button only while both agreement checkboxes are ticked, and draws
 * its two text panels just above the popup panel.
 */
using System;
using UnityEngine;

public class ServicePopup : EarthKeeperPopupUI
{

	public UIPanel textPanel;
	public UIPanel textPanel2;
	private bool accept1;
	private bool accept2;
	public UIButton okBtn;
	public float textSpeed = 10;

	public override void SetPopupInfo (EarthKeeperPopupUI.PopupType popupType, string titleText = "", string descText = "", string iconSpriteName = "", string IconText = "", Action okAction = null, Action cancelAction = null)
	{
		base.SetPopupInfo (popupType, titleText, descText, iconSpriteName, IconText, okAction, cancelAction);
		// Sets one above the popup's depth and sorting order so the text panels draw over it.
		textPanel.depth = popupPanel.depth+1;
		textPanel.sortingOrder = popupPanel.sortingOrder+1;
		
		textPanel2.depth = popupPanel.depth+1;
		textPanel2.sortingOrder = popupPanel.sortingOrder+1;
	}

	public void OnChangeCheckBox1(bool check)
	{
		accept1 = check;
		okBtn.isEnabled = (accept1 && accept2);
	}

	public void OnChangeCheckBox2(bool check)
	{
		accept2 = check;
		okBtn.isEnabled = (accept1 && accept2);
	}
}
