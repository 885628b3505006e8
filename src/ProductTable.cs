/*
 * Keeps products from the "products" sheet in a static list. GetProductData finds one by id with a
 * linear scan that returns the first match or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProductTable : Lorneren.DataTable
{
	private const string tableName = "products";
	private string[] keyNames = new string[]
	{
		"id",
		"index",
		"type",
		"data",
		"description",
		"priceType",
		"price",
		"imgName",
		"eventProduct",
		"takePrice"
	};

	private static List<ProductData> s_itemDataList = new List<ProductData>();
	public static List<ProductData> itemDataList { get { return s_itemDataList; } }

	public static ProductData GetProductData( int productId )
	{
		for( int i = 0 ; i < itemDataList.Count ; ++i )
			if( itemDataList[i].id == productId )
				return itemDataList[i];
		return null;
	}

	public static void LoadTable()
	{
		s_itemDataList.Clear();

		ProductTable table = new ProductTable();
		table.LoadFile( tableName, true );
	}

	public override void InsertData( List<JSONObject> datas )
	{
		// The list is cleared here too, so each insert replaces the whole product list rather than
		// adding to it.
		s_itemDataList.Clear();
		foreach( JSONObject data in datas )
		{
			ProductData productData = new ProductData( data );
			s_itemDataList.Add( productData );
		}
	}
}
