/*
 * Fills one collection page's unit slots from its unitList. Units missing from the player's
 * unitCollectIds get a true flag to ShowUI and a visible lock icon.
 */
using UnityEngine;

// コレクションページボタンアイテム
public class CollectionPageObject : ListObjectBase
{
	public UnitInfoUI[] unitInfoUIs;
	public UISprite[] lockIcon;
	public AlignTools alignTool;

	private CollectionPageData collectionPageData {get{return (CollectionPageData)data;}}
	public override void setLoad()
	{
		for(int i=0; i<unitInfoUIs.Length; i++)
		{
			if(i < collectionPageData.CollectionPageItem.unitList.Length)
			{
				int unitId = collectionPageData.CollectionPageItem.unitList[i];
				if(User.myInfo.unitCollectIds.ContainsKey(unitId))
				{
					unitInfoUIs[i].ShowUI(UnitTable.GetUnitData(unitId), 22, false);
					lockIcon[i].gameObject.SetActive(false);
				}
				else
				{
					unitInfoUIs[i].ShowUI(UnitTable.GetUnitData(unitId), 22, true);
					lockIcon[i].gameObject.SetActive(true);
				}
			}
			else
			{
				// Slots past the page's unit count are cleared with a null unit and no lock.
				unitInfoUIs[i].ShowUI_Unit(null, 22, false);
				lockIcon[i].gameObject.SetActive(false);
			}
		}
		// Alignment runs only after every slot has been set.
		alignTool.SetAllign();
	}
}
