/*
 * Overrides popup setup to record only the popup type, skipping the base setup, so the titles,
 * text, icons and actions passed in are ignored.
 */
using UnityEngine;
using System;
public class PermissionPopup : EarthKeeperPopupUI {
	
	public override void SetPopupInfo (EarthKeeperPopupUI.PopupType popupType, string titleText = "", string descText = "", string iconSpriteName = "", string IconText = "", Action okAction = null, Action cancelAction = null)
	{
		m_popupType = popupType;
	}
}
