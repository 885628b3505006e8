/*
 * Fills each slot in items from the inventory entry at the same index, reading entries and the
 * scroll window through data cast to InventoryData.
 */
using UnityEngine;

public class HeroListItems : ListObjectBase {

	public HeroListItem[] items;

	private InventoryData inventoryData {
		get{return (InventoryData)data;}
	}

	private ListDataBase[] inventoryItems {
		get{return inventoryData.InventoryItems;}
	}

	private InventoryScrollWindow inventoryScrollWindow {
		get{return inventoryData.inventoryScrollWindow;}
	}

	public override void setLoad()
	{
		// The loop runs over items.Length, so inventoryItems needs at least that many entries.
		for (int i = 0; i < items.Length; i++) {
			items[i].SetUnitItem(inventoryScrollWindow,inventoryItems[i]);
		}
	}

}
