/*
 * Fills each product slot in a row with the row's product at the same position, then loads that
 * slot.
 */
using System.Collections.Generic;

public class ProductObjects : ListObjectBase
{
    public List<ProductObject> productObjs = new List<ProductObject>();

    ProductDatas shopData
    {
        get { return (ProductDatas)data; }
    }

    public override void setLoad()
    {
        for (int i = 0; i < productObjs.Count; i++)
        {
            // Slots beyond the product count get null data but are still loaded.
            if (i < shopData.productDatas.Count)
            {
                productObjs[i].SetData(shopData.productDatas[i]);
            }
            else
            {
                productObjs[i].SetData(null);
            }
            productObjs[i].setLoad();
        }
    }

}
