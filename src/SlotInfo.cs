/*
 * Builds a slot id as the type's base number plus the entity id, and picks the icon path from that
 * type's table or a fixed sprite path.
 */
using UnityEngine;

public class SlotInfo
{
	public enum SlotType
	{
		unit = 100000,
		item = 200000,
		gold = 300000,
		stone = 400000,
		rune = 500000,
		hero = 600000,
		none = 600001,
	}
	
	public string imgPath;
	public SlotInfo.SlotType type;
	public int slotId;
	
	public SlotInfo()
	{
	
	}
	
	public SlotInfo(SlotInfo.SlotType type, int entityid)
	{
		// For example, rune 17 gives 500017.
		this.slotId = (int)type + entityid;
		this.type = type;
		
		// Unit, rune, hero and item look up their table, and leave imgPath null if the lookup
		// returns null. Gold and stone use fixed paths, and the entity id counts only in slotId.
		// None and other values leave imgPath null.
		switch(type)
		{
		case SlotInfo.SlotType.unit :
			var unitData = UnitTable.GetUnitData(entityid);
			if(unitData !=null)
			{
				imgPath = unitData.GetLargeIconPath();
			}
			break;
		case SlotInfo.SlotType.rune :
			var runeData = EKRuneTable.GetData(entityid);

			if(runeData != null)
			{
				imgPath = runeData.GetIconPath();
			}
			break;
		case SlotInfo.SlotType.hero :
			var heroData = HeroTable.GetData(entityid);
			if(heroData != null)
			{
				imgPath = heroData.GetLargeIconPath();
			}
			break;
		case SlotInfo.SlotType.item :
			var itemData = ItemTable.itemDataList[entityid];
			if(itemData != null)
			{
				imgPath = string.Format("Item/item_{0}", itemData.itemIcon);
			}
			break;
		case SlotInfo.SlotType.gold :
			imgPath = string.Format("Slotmachine/slotmachine_gold");
			break;
		case SlotInfo.SlotType.stone :
			imgPath = string.Format("Slotmachine/slotmachine_godstone");
			break;
		}
	}
}
