using UnityEngine;
using System.Collections.Generic;

// 상점 팝업 (종류별 상품 목록)
public class ProductPopup : EarthKeeperPopupUI
{
	public ProductGrid productGrid;
	public int productCountPerLine = 3;		// 한 줄 (ProductObjects) 당 상품 수

	protected ProductData.ProductType m_productType;
	public ProductData.ProductType productType { get { return m_productType; } }

	public void SetPopupInfo(PopupType popupType, ProductData.ProductType productType)
	{
		base.SetPopupInfo(popupType, string.Empty, string.Empty, string.Empty, string.Empty, null, null);

		m_productType = productType;
		productGrid.UpdateList(GetProductLines(), 0, false);
	}

	protected override void Refresh()
	{
		productGrid.Refresh();
	}

	// 종류의 상품을 한 줄씩 묶는다
	public List<ListDataBase> GetProductLines()
	{
		List<ListDataBase> lines = new List<ListDataBase>();
		ProductDatas line = null;

		List<ProductData> products = ProductTable.itemDataList;
		for(int i = 0; i < products.Count; i++)
		{
			if(products[i].productType != m_productType)
			{
				continue;
			}
			if(line == null || line.productDatas.Count >= productCountPerLine)
			{
				line = new ProductDatas();
				lines.Add(line);
			}
			line.productDatas.Add(products[i]);
		}
		return lines;
	}
}
