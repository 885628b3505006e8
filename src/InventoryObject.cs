/*
 * Fills one grid row: slot i of inventoryItemObject gets the window and cell i of the row's
 * InventoryData, null padding cells included. This means data must be an InventoryData with at
 * least as many cells as there are slots.
 */
using UnityEngine;

public class InventoryObject : ListObjectBase {
	
	public inventoryItemObjectBase[] inventoryItemObject;
 	
 	private InventoryData inventoryData
	{
	   get {
	       return (InventoryData)data;
	   }	
	}
	
	private ListDataBase[] inventoryItems
	{
		get { return inventoryData.InventoryItems; }
	}
	
	private InventoryScrollWindow inventoryScrollWindow
	{
		get { return inventoryData.inventoryScrollWindow; }
	}
	
	public override void setLoad() 
	{
		for (int i = 0; i < inventoryItemObject.Length; i++)
		{
			inventoryItemObject[i].SetUnitItem(inventoryScrollWindow, inventoryItems[i]); 
		}
	}   
}
