/*
 * Feeds reward data into a scrolling grid: UpdateList either rebuilds the item list and passes it
 * to setData, or keeps the current items and only scrolls and reloads images through Refresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVPRewardGrid : ListGridBase
{
    /// <summary>
    /// Created on the first UpdateList call and then reused; it is cleared and refilled on each
    /// non-refresh update.
    /// </summary>
    private List<ListDataBase> rewardItems;

    public GameObject scrollItem;
    public int lineCount = 5;

    public void UpdateList(List<RewardData> rewardDatas, int index, bool refresh)
    {
        if (rewardItems == null)
        {
            rewardItems = new List<ListDataBase>();
        }
        if (!refresh)
        {
            if (rewardDatas != null)
            {
                rewardItems.Clear();

                for (int i = 0; i < rewardDatas.Count; i++)
                {
                    rewardItems.Add(rewardDatas[i]);
                }
            }
            else
            {
                rewardItems.Clear();
            }
            if (index == -1)
            {
                int maxMove = Mathf.CeilToInt(mPanel.baseClipRegion.w / cellHeight) + 1;
                if (index <= maxMove)
                {
                    index = 0;
                }
            }
            if (scrollItem)
            {
                // Shows the scroll item only when there are more rewards than lineCount; zero
                // scale hides it.
                scrollItem.transform.localScale = (rewardItems.Count > lineCount) ? Vector3.one : Vector3.zero;
            }
            SpringPanel spring = mPanelTrans.GetComponent<SpringPanel>();
            setData(rewardItems, index);
        }
        else
        {
            // Example: a clip height of 300 and a cellHeight of 100 give 4, so indices up to 4
            // reset to 0 instead of scrolling.
            int maxMove = Mathf.CeilToInt(mPanel.baseClipRegion.w / cellHeight) + 1;
            if (index <= maxMove)
            {
                index = 0;
            }
            Refresh(index);
        }
    }

    /// <summary>
    /// Scrolls only for an index other than -1, then reloads every item's image; SetIndex does the
    /// scroll alone.
    /// </summary>
    public void Refresh(int index = -1)
    {
        if (index != -1)
        {
            SetSelectedIndex(index, 0, 13f);
        }
        setAllItemImgLoad();
    }

    public void SetIndex(int index = -1)
    {
        if (index != -1)
        {
            SetSelectedIndex(index, 0, 13f);
        }
    }
}
