/*
 * Popup whose SetPopupInfo stores only the popup type and ignores text, icon and actions.
 */
using UnityEngine;

public class EFCInfoPopup : EarthKeeperPopupUI
{

    public override void SetPopupInfo(PopupType popupType, string titleText = "", string descText = "", string iconSpriteName = "", string IconText = "", System.Action okAction = null, System.Action cancelAction = null)
    {
        m_popupType = popupType;
    }

}
