using UnityEngine;

// コレクション・星報酬で表示するユニットのアイコン
public class CollectUnitItemObject : inventoryItemObjectBase
{
	public UILabel nameLabel;
	public UITexture iconTexture;

	public override void SetUnitItem(InventoryScrollWindow inventoryScrollWindow, ListDataBase inventoryItem)
	{
		if(inventoryScrollWindow == null)
		{
			// スクロール画面なしで使う (選択・ドラッグなし)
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
