/*
 * Shows one grid row by passing the row's three entries and the shared selectWindow to the first
 * three selectSubObject slots, so selectSubObject must hold at least three.
 */
using UnityEngine;

// 2016/12/27: セットオブジェクトを行ごとに表示するためのクラス

public class SelectObject : ListObjectBase
{
	public SelectSubObject[] selectSubObject;

	private SelectObjectData	  selectObjectData {get{return (SelectObjectData)data;}}
	private ListDataBase[]		  inventoryItems   {get{return selectObjectData.inventoryItems;}}
	private SelectWindow		  selectWindow     {get{return selectObjectData.selectWindow;}}

	public override void setLoad()
	{
		// １行あたりのデータ
		for(int i=0; i<3; i++)
		{
			selectSubObject[i].SetData(selectWindow, inventoryItems[i]);
		}

	}
}
