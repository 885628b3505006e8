/*
 * Runs the standard popup setup, then shows the user's free and paid gold and stone balances; the
 * two cash labels display the stone values.
 */
using UnityEngine;
using System;

public class PurchaseInfoPopup : EarthKeeperPopupUI {
	
	public UILabel freeGold;
	public UILabel paidGold;
	public UILabel freeCash;
	public UILabel paidCash;
	
	public override void SetPopupInfo (EarthKeeperPopupUI.PopupType popupType, string titleText = "", string descText = "", string iconSpriteName = "", string IconText = "", Action okAction = null, Action cancelAction = null)
	{
		base.SetPopupInfo (popupType, titleText, descText, iconSpriteName, IconText, okAction, cancelAction);
		
		freeGold.text = User.myInfo.wealth.freeGold.ToString();
		paidGold.text = User.myInfo.wealth.paidGold.ToString();
		freeCash.text = User.myInfo.wealth.freeStone.ToString();
		paidCash.text = User.myInfo.wealth.paidStone.ToString();
	}
}
