/*
 * Loads Mission entries into the base grid. A non-refresh call replaces the grid's data and start
 * index. A refresh keeps the current data and only reselects a row and reloads item images.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionGrid : ListGridBase
{
    /// <summary>
    /// Created on first use and kept between calls. Updates clear and refill this one list instead
    /// of replacing it.
    /// </summary>
    private List<ListDataBase> missions;

    public void UpdateList(List<Mission> missionDatas, int index, bool refresh)
    {
        if (missions == null)
        {
            missions = new List<ListDataBase>();
        }
        // Null input still clears the list, so the grid is given an empty list rather than the
        // previous missions.
        if (!refresh)
        {
            if (missionDatas != null)
            {
                missions.Clear();
                for (int i = 0; i < missionDatas.Count; i++)
                {
                    missions.Add(missionDatas[i]);
                }
            }
            else
            {
                missions.Clear();
            }
            if (index == -1)
            {
                int _protectIndex = Mathf.CeilToInt(mPanel.baseClipRegion.w / cellHeight) + 1;
                if (index <= _protectIndex)
                {
                    index = 0;
                }
            }
            setData(missions, index);
        }
        else
        {
            // Indexes within one screenful of rows plus one snap to 0. For example, a clip height
            // of 400 and a cellHeight of 100 give 5, so index 3 becomes 0 while index 7 is kept.
            int _protectIndex = Mathf.CeilToInt(mPanel.baseClipRegion.w / cellHeight) + 1;
            if (index <= _protectIndex)
            {
                index = 0;
            }
            Refresh(index);
        }
    }

    public void Refresh(int index = -1)
    {
        if (index != -1)
        {
            SetSelectedIndex(index, 0, 13);
        }
        // Runs whether or not a selection was requested.
        setAllItemImgLoad();
    }

}
