/*
 * Popup that lists every star achievement reward. SetPopupInfo places the scroll panel above the
 * popup panel. SetList then builds one StarAchievementData per reward slot, carrying the current
 * grade, and binds the rows to the grid from the top. Refresh only reloads the grid's item images.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarRewardPopup : EarthKeeperPopupUI
{
    public UIPanel scrollPanel;

    public StarRewardGrid starRewardGrid;

    public GameObject scrollItem;

    public int lineCount = 4;

    #region Private

    private int currentTap;

    #endregion Private

    public override void SetPopupInfo(PopupType popupType, string titleText = "", string descText = "", string iconSpriteName = "", string IconText = "", System.Action okAction = null, System.Action cancelAction = null)
    {
        m_popupType = popupType;

        // Depth and sortingOrder are both raised by one so the scroll content draws over the
        // popup's own panel.
        scrollPanel.depth = popupPanel.depth + 1;
        scrollPanel.sortingOrder = popupPanel.sortingOrder + 1;

        currentTap = 0;

        SetList();
    }

	private void SetList()
	{
		Achievement achievement = User.myInfo.achievements[AchievementData.AchievementType.Star];

		List<StarAchievementData> starDatas = new List<StarAchievementData>();

		for (int i = 0; i < achievement.achievementData.rewardValues.Length; i++)
		{
			// Reward values, reward types and targets are read at the same index, so each row
			// pairs one slot of each array.
			starDatas.Add(new StarAchievementData(i, achievement.achievementData.rewardValues[i], achievement.achievementData.rewardTypes[i],
                                                  achievement.achievementData.targetValues(i), achievement.grade));
		}
		
		starRewardGrid.UpdateList(starDatas, 0, false);

        // 스크롤 이미지는 동적 ScrollView 여부에 따라사 하단 보여짐/보여지지 않게 처리한다.
        if(scrollItem)
            scrollItem.transform.localScale = starDatas.Count > lineCount ? Vector3.one : Vector3.zero;
	}
    
    protected override void Refresh()
    {
        starRewardGrid.Refresh();        
    }
}
