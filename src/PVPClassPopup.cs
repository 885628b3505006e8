// PVP 계급 팝업
public class PVPClassPopup : EarthKeeperPopupUI
{
	public UILabel myClassLabel;		// 내 계급
	public UILabel[] classLabels;		// 계급 목록 (Gold 부터 순서대로)

	public override void SetPopupInfo(PopupType popupType, string titleText = "", string descText = "", string iconSpriteName = "", string IconText = "", System.Action okAction = null, System.Action cancelAction = null)
	{
		base.SetPopupInfo(popupType, titleText, descText, iconSpriteName, IconText, okAction, cancelAction);

		int i = 0;
		for(User.ClassForPVP classType = User.ClassForPVP.Gold; classType < User.ClassForPVP.OutOfIndex && i < classLabels.Length; ++classType, ++i)
		{
			ClassForPVPData classData;
			ClassForPVPTable.data.TryGetValue(classType, out classData);
			classLabels[i].text = classData != null ? classData.name : string.Empty;
		}

		ClassForPVPData myClass;
		ClassForPVPTable.data.TryGetValue(User.myInfo.pvpInfo.classForPVP, out myClass);
		myClassLabel.text = myClass != null ? myClass.name : string.Empty;
	}
}
