using UnityEngine;

// 컬렉션·별 보상에 표시하는 유닛 아이콘
public class CollectUnitItemObject : inventoryItemObjectBase
{
	public UILabel nameLabel;
	public UITexture iconTexture;

	public override void SetUnitItem(InventoryScrollWindow inventoryScrollWindow, ListDataBase inventoryItem)
	{
		if(inventoryScrollWindow == null)
		{
			// 스크롤 화면 없이 쓴다 (선택·드래그 없음)
			m_inventoryScrollWindow = null;
			m_inventoryItem = inventoryItem;
			_ApplyData();
			return;
		}
		base.SetUnitItem(inventoryScrollWindow, inventoryItem);
	}

	protected override void _ApplyData()
	{
		UnitData unitData = m_inventoryItem as UnitData;
		if(unitData == null && m_inventoryItem is Unit)
		{
			unitData = ((Unit)m_inventoryItem).unitData;
		}
		gameObject.SetActive(unitData != null);
		if(unitData == null)
		{
			return;
		}

		nameLabel.text = unitData.name;
		iconTexture.mainTexture = unitData.GetIcon();
	}
}
