// The prefabs that the game instantiates at run time (Resources.Load), built like the scenes: each with its script and
// the cells its code reads that the engine's wiring does not make (a row's cells, a popup's list rows); no layout, no art.
// Battle items: ItemObject.CreateItemObject loads Item/<ItemType>, ObjectManager casts it to the item's script.
// List rows (UI/List/<row script>): a grid's itemPrefab; the popups that hold a grid carry its row, the popups and lobby
// screens with a fixed set of cells carry those (a friend's six team slots, the eight PVP classes, the EFC's reward lines).
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterPrefabs()
	{
		// a fire ball's blast hurts what is within its range (a prefab value: 2, as the items table's value2 for FireBall)
		Engine.RegisterPrefab("Item/FireBall", item => item.AddComponent<FireBallItemObject>().range = 2f);
		Engine.RegisterPrefab("Item/WindStorm", item => item.AddComponent<WindStormObject>());
		Engine.RegisterPrefab("Item/Nuclear", item => item.AddComponent<NuclearItemObject>());

		Engine.RegisterPrefab("UI/List/ProductObjects", row => row.AddComponent<ProductObjects>().productObjs.AddRange(Cells<ProductObject>(row, 3)));
		Engine.RegisterPrefab("UI/List/InventoryObject", row => row.AddComponent<InventoryObject>().inventoryItemObject = Cells<inventoryItemObjectBase>(row, 3, typeof(CollectUnitItemObject)));
		Engine.RegisterPrefab("UI/List/HeroListItems", row => row.AddComponent<HeroListItems>().items = Cells<HeroListItem>(row, 3));
		Engine.RegisterPrefab("UI/List/SelectObject", row => row.AddComponent<SelectObject>().selectSubObject = Cells<SelectSubObject>(row, 3));
		Engine.RegisterPrefab("UI/List/StarRewardObject", row => row.AddComponent<StarRewardObject>());
		Engine.RegisterPrefab("UI/List/CollectionPageObject", row => {
			CollectionPageObject page = row.AddComponent<CollectionPageObject>();
			page.unitInfoUIs = Cells<UnitInfoUI>(row, 4);
			page.lockIcon = System.Array.ConvertAll(page.unitInfoUIs, info => info.gameObject.AddComponent<UISprite>());
		});

		Engine.RegisterPrefab("UI/Popup/ShopPopup", popup => popup.AddComponent<ProductPopup>().productGrid.itemPrefab = Resources.Load<GameObject>("UI/List/ProductObjects"));
		Engine.RegisterPrefab("UI/Popup/StarRewardPopup", popup => popup.AddComponent<StarRewardPopup>().starRewardGrid.itemPrefab = Resources.Load<GameObject>("UI/List/StarRewardObject"));
		Engine.RegisterPrefab("UI/Popup/AttendancePopup", popup => popup.AddComponent<AttendancePopup>().attendanceItems = Cells<AttendanceItem>(popup, 7));
		Engine.RegisterPrefab("UI/Popup/FriendInfoPopup", popup => popup.AddComponent<FriendInfoPopup>().slotUnits = Cells<UnitInfoUI>(popup, 6));
		Engine.RegisterPrefab("UI/Popup/FriendPVPInfoPopup", popup => popup.AddComponent<FriendPVPInfoPopup>().slotUnits = Cells<UnitInfoUI>(popup, 6));
		Engine.RegisterPrefab("UI/Popup/PVPClassPopup", popup => popup.AddComponent<PVPClassPopup>().classLabels = Cells<UILabel>(popup, 8));
		// the EFC screen's reward lines: as many as the stand-in's seed gives the season (three)
		Engine.RegisterPrefab("UI/Lobby/RewardInfos", screen => screen.AddComponent<RewardInfos>().rewardInfos = Cells<RewardInfo>(screen, 3));
	}

	// n children of the row, each with the cell script (T, or the given subclass of T)
	static T[] Cells<T>(GameObject row, int n, System.Type cell = null) where T : Component
	{
		T[] cells = new T[n];
		for (int i = 0; i < n; i++)
			cells[i] = (T)Child(row, typeof(T).Name + i).AddComponent(cell ?? typeof(T));
		return cells;
	}
}
