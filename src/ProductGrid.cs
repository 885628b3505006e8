/*
 * Groups products per grid row and drives the product grid. It either sets new row data with a
 * start index, or reselects a row and reloads images.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProductDatas : ListDataBase
{
    /// <summary>
    /// Products for one row. ProductObjects matches them to its slots by position.
    /// </summary>
    public List<ProductData> productDatas = new List<ProductData>();

}

public class ProductGrid : ListGridBase
{
    public void UpdateList(List<ListDataBase> productDatas, int index, bool refresh)
    {
        if (!refresh)
        {
            // -1 means no start index, so the grid starts at the first row.
            if (index == -1)
            {
                index = 0;
            }
            setData(productDatas, index);
        }
        else
        {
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
        setAllItemImgLoad();
    }

}
