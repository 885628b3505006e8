/*
 * Feeds message data to the grid: without refresh it copies the messages into its own list,
 * created on first use and cleared each time, and passes it to setData, while with refresh it only
 * jumps to an index and reloads item images.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageGrid : ListGridBase
{
    private List<ListDataBase> messageItems;//数据集合

    public void UpdateList(List<Message> messageDatas, int index, bool refresh)
    {
        if (messageItems == null)
        {
            messageItems = new List<ListDataBase>();
        }
        if (refresh == false)
        {
            if (messageDatas != null)//更新列表
            {
                messageItems.Clear();
                for (int i = 0; i < messageDatas.Count; i++)
                {
                    messageItems.Add(messageDatas[i]);
                }
            }
            else
            {
                messageItems.Clear();
            }

            // Here index is -1, which is always at most numberPerFrame, so -1 always becomes 0.
            if (index == -1)
            {
                // With a clip w of 600 and cellHeight 100 this gives ceil(6)+1 = 7.
                int numberPerFrame = Mathf.CeilToInt(mPanel.baseClipRegion.w / cellHeight) + 1;//根据屏幕逻辑坐标计算一屏最大数量的message item（一行）
                if (index <= numberPerFrame)
                {
                    index = 0;
                }
            }

            setData(messageItems, index);       //根据索引来显示意见
        }
        else
        {
            int numberPerFrame = Mathf.CeilToInt(mPanel.baseClipRegion.w / cellHeight) + 1;//根据屏幕逻辑坐标计算一屏最大数量的message item（一行）
            // Any index within the first screenful, including -1, becomes 0, so Refresh always
            // gets a real index from this path.
            if (index <= numberPerFrame)
            {
                index = 0;
            }
            Refresh(index);
        }
    }

    /// <summary>
    /// 刷新item顺序
    /// </summary>
    /// <param name="index">索引</param>
    public void Refresh(int index = -1)
    {
        // An index of -1 skips repositioning and only reloads item images.
        if (index != -1)
        {
            SetSelectedIndex(index, 0, 13.0f);
        }
        setAllItemImgLoad();
    }
}
