/*
 * Shows the player's missions under two tabs, today and weekly. Opening the popup or clicking a
 * tab sets currentTap, swaps both tab sprites and calls SetList. SetList keeps the missions whose
 * term equals currentTap and rebuilds missionGrid with them. Refresh runs the same filter but
 * passes the result to UpdateData.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionListPopup : EarthKeeperPopupUI {

	public UISprite todayTapImg;
	public UISprite weeklyTapImg;

	public UIPanel scrollPanel;
	public MissionGrid missionGrid;
	public GameObject scrollItem;

	public int lineCount = 4;

	public override void SetPopupInfo (PopupType popupType, string titleText = "", string descText = "", string iconSpriteName = "", string IconText = "", System.Action okAction = null, System.Action cancelAction = null) {
		m_popupType = popupType;
		// One step above the popup panel, so the scroll contents draw over it.
		scrollPanel.depth = popupPanel.depth + 1;
		scrollPanel.sortingOrder = popupPanel.sortingOrder + 1;
		// Each opening starts on the today tab.
		currentTap = 0;
		this.todayTapImg.spriteName = "btn_today_on";
		this.weeklyTapImg.spriteName = "btn_weekly_off";
		SetList ();
	}

	/// <summary>
	/// 0 selects today and 1 selects weekly, compared directly with Mission.term.
	/// </summary>
	private int currentTap = 0;
	public void OnClickToDayTap() {
		SoundManager.instance.PlaySound (SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString());
		currentTap = 0; 
		this.todayTapImg.spriteName = "btn_today_on";
		this.weeklyTapImg.spriteName = "btn_weekly_off";
		SetList ();
	}

	public void OnClickWeeklyTap() {
		SoundManager.instance.PlaySound (SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString());
		currentTap = 1; 
		this.todayTapImg.spriteName = "btn_today_off";
		this.weeklyTapImg.spriteName = "btn_weekly_on";
		SetList ();
	}

	private void SetList() {
		var array = User.myInfo.hasmissions.Values;
		var newList = new List<Mission> ();

		foreach (var item in array) {
			if (item.term == currentTap) {
				newList.Add (item);
			}
		}

		missionGrid.UpdateList (newList, 0, false);

		if (scrollItem) {
			// The scroll item shows only past lineCount: with lineCount 4, five missions give
			// scale one and four give zero.
			scrollItem.transform.localScale  = newList.Count > lineCount ? Vector3.one : Vector3.zero;
		}
	}

	protected override void Refresh() {
		var array = User.myInfo.hasmissions.Values;
		var newList = new List<ListDataBase> ();

		foreach (var item in array) {
			if (item.term == currentTap) {
				newList.Add (item);
			}
		}
	
		missionGrid.UpdateData (newList, -1); 
	}
}
