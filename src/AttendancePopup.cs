using UnityEngine;
using System;

// 출석 보상 팝업
public class AttendancePopup : EarthKeeperPopupUI
{
	public AttendanceItem[] attendanceItems;	// 1일째부터 순서대로

	public int attendanceCount { get; private set; }

	public void SetPopupInfo(PopupType popupType, int attendanceCount, Action okAction, Action cancelAction)
	{
		base.SetPopupInfo(popupType, string.Empty, string.Empty, string.Empty, string.Empty, okAction, cancelAction);

		this.attendanceCount = attendanceCount;

		// 출석한 날까지 수령 완료
		for(int i = 0; i < attendanceItems.Length; i++)
		{
			attendanceItems[i].Show(i < attendanceCount, null);
		}
	}
}
