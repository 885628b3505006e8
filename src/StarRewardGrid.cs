/*
 * Feeds star-achievement rows into ListGridBase. A non-refresh call replaces the cached rows and
 * rebinds them through setData. A refresh call keeps the rows and only reselects a position and
 * reloads the item images.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarRewardGrid : ListGridBase 
{
    /// <summary>
    /// Kept between calls so that a refresh works on the rows from the last full update.
    /// </summary>
    private List<ListDataBase> starAchievement;

    public void UpdateList(List<StarAchievementData> starAchievementDatas, int index, bool refresh)
    {
		if (starAchievement == null)
		{
			starAchievement = new List<ListDataBase>();
		}

        if (refresh == false)
        {
            if (starAchievementDatas != null)
            {
				starAchievement.Clear();
                for (int i = 0; i < starAchievementDatas.Count; i++)
				{
					starAchievement.Add(starAchievementDatas[i]);
                }
            }
            else
            {
                // 데이터가 없으므로 그리드는 비워준다.
                starAchievement.Clear();
            }

            if (index == -1)
            {
                // This is the number of rows that fit the clip height, plus one; e.g. clip height
                // 400 with cellHeight 100 gives 5, so -1 becomes 0 and binding starts at the top.
                int MinStepNumber = Mathf.CeilToInt(mPanel.baseClipRegion.w / cellHeight) + 1;

                if (index <= MinStepNumber)
                {
                    index = 0;
                }
            }

            setData(starAchievement, index);                        
        }
        else
        {
            // Any index up to this step count becomes 0, so Refresh selects the top row; larger
            // indices pass through unchanged.
            int MinStepNumber = Mathf.CeilToInt(mPanel.baseClipRegion.w / cellHeight) + 1;
            if (index <= MinStepNumber)
            {
                index = 0;
            }

            Refresh(index);
        }
    }

    // 강제로 리프레시 시켜준다.
    public void Refresh(int index = -1)
    {
        // Passing -1 skips selection and only reloads images; StarRewardPopup's Refresh uses this
        // path.
        if (index != -1)
        {
            SetSelectedIndex(index, 0, 13);
        }

        setAllItemImgLoad();
    }
}
