using UnityEngine;
using System;

// 出席報酬のポップアップ
public class AttendancePopup : EarthKeeperPopupUI
{
	public AttendanceItem[] attendanceItems;	// 一日目から順

	public int attendanceCount { get; private set; }

	public void SetPopupInfo(PopupType popupType, int attendanceCount, Action okAction, Action cancelAction)
	{
		base.SetPopupInfo(popupType, string.Empty, string.Empty, string.Empty, string.Empty, okAction, cancelAction);

		this.attendanceCount = attendanceCount;

		// 出席した日まで受け取り済み
		for(int i = 0; i < attendanceItems.Length; i++)
		{
			attendanceItems[i].Show(i < attendanceCount, null);
		}
	}
}
