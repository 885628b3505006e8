/*
 * Holds one PvP slot entry: the entity placed in it, whether that entity is a unit, an item or a
 * summon, the time it appears, and a cost read from the entity. An entry is built either from
 * server JSON or from a live entity with a time, the latter inferring the type from the entity
 * itself. When JSON is parsed with a user, the slot is resolved to that user's owned instance and
 * is left null if the user does not own it. Without a user, a new Unit or Item is built from the
 * JSON instead.
 */
using UnityEngine;

/// <summary>
/// PVP 유저 슬릇 정보
/// </summary>
public class PVPSlotInfo : Entity {
	public enum PVPSlotType {
		Unit,
		Item,
		Summon,
		None,
	}
	
	/// <summary>
	/// 서버 데이터
	/// </summary>
	public PVPSlotInfo(JSONObject data = null, User.UserInfo user = null) : base(null) 
	{
		Init(data, user);
	}
	
	public PVPSlotInfo(int id, float appearTime, Entity entity) : base(null)
	{
		this.id = id;
		this.appearTime = appearTime;
		// Any entity that is not an Item is cast to Unit, and its unitGroup decides Summon versus
		// Unit; the same rule is used by the entity-and-time constructor below.
		this.slotType = entity is Item ? PVPSlotType.Item : ((Unit)entity).unitGroup == Unit.UnitGroup.Summon ? PVPSlotType.Summon : PVPSlotType.Unit;
		this.slot = entity;
	}

	public PVPSlotInfo(Entity obj, float time) : base(null)
	{
		// 유닛 슬릇 정보 타입 셋팅
		if(obj is Item)
		{
			slotType = PVPSlotType.Item;
		}
		else if(((Unit)obj).unitGroup == Unit.UnitGroup.Summon)
		{
			slotType = PVPSlotType.Summon;
		}
		else
		{
			slotType = PVPSlotType.Unit;
		}
		
		slot = obj;
		appearTime = time;
	}
	/// <summary>
	/// 슬릇에 들어가는 타입  유닛 / 아이템
	/// </summary>
	public PVPSlotType slotType
	{
		get;
		set;
	}
	/// <summary>
	/// 슬릇에 들어가는 정보  유닛 / 아이템
	/// </summary>
	public Entity slot
	{
		get;
		set;
	}
	/// <summary>
	/// 슬릇에 들어가는 유닛 / 아이템 PVP 등장 타임
	/// </summary>
	public float appearTime
	{
		get;
		set;
	}
	/// <summary>
	/// 슬릇에 들어가는 유닛 / 아이템 코스트
	/// </summary>
	public int cost
	{
		// Summon slots hold a Unit, so they take unitData.cost; a null slot, or an entity that is
		// neither Unit nor Item, costs 0, which is what the per-cycle cost sums in PVPSlot add.
		get
		{
			if(slot == null)
				return 0;

			if(slot is Unit) {
				return ((Unit)slot).unitData.cost;
			}
			else if(slot is Item) {
				return ((Item)slot).itemData.cost;
			}
			
			return 0;
		}
	}
	/// <summary>
	/// 서버 데이터 초기화
	/// </summary>
	public override void Init(JSONObject data)
	{
		Init(data, null);
	}
	/// <summary>
	/// 서버 데이터 초기화
	/// </summary>
	public void Init(JSONObject data, User.UserInfo user)
	{
		if(data != null)
		{
			// A missing appearTime becomes -1, and slotType 0 maps to Unit, 1 to Item and every
			// other number to Summon.
			id = data.GetInt("id", -1);
			
			// PVP 등장 시간
			appearTime = data.GetFloat("appearTime", -1);
			
			// 유닛 슬릇 정보 타입 셋팅
			int slotTypeinfo = data.GetInt("slotType", 0);
			// 0 : 유닛 slotType
			// 1 : 아이템 slotType
			// 2 : 소환 정령 slotType
			slotType = slotTypeinfo == 0 ? PVPSlotType.Unit : slotTypeinfo == 1 ? PVPSlotType.Item : PVPSlotType.Summon;
			
			// 슬릇 데이터 셋팅
			JSONObject jsonObj = data.GetJSONObject("slot");
			if(jsonObj != null)
			{
				// Units and summons are matched by this id, but items are matched by itemId, so
				// user.hasItems is looked up with a different key.
				int id = jsonObj.GetInt("id");
				switch(slotType)
				{
				case PVPSlotType.Unit:
					if(user == null) {
						slot = new Unit(jsonObj);
					} else {
						// When the user does not own the id, slot stays null; PVPSlot.Init and
						// PVPSlot.Update skip such entries.
						if(user != null && user.hasUnits.ContainsKey(id)) {
							slot = user.hasUnits[id];
						} else { 
							slot = null;
						}
					}
						
					break;
				case PVPSlotType.Summon:
					if(user == null) {
						slot = new Unit(jsonObj);
					} else {
						if(user != null && user.hasSummons.ContainsKey(id)) {
							slot = user.hasSummons[id];
						} else { 
							slot = null;
						}
					}
						
					break;
				case PVPSlotType.Item:
					int itemId = jsonObj.GetInt("itemId");
					if(user == null) {
						slot = new Item(jsonObj);
					} else {
						if(user != null && user.hasItems.ContainsKey(itemId)) {
							// Init refreshes an owned item in place from the JSON before using it,
							// but takes owned units and summons as they are; Update refreshes all
							// three.
							user.hasItems[itemId].Update(jsonObj);
							slot = user.hasItems[itemId];
						} else { 
							slot = null;
						}
					}
					break;
				}
			}
		}
	}
	/// <summary>
	/// 서버 데이터 업데이트
	/// </summary>
	public override void Update(JSONObject data)
	{
		Update(data, null);
	}

	/// <summary>
	/// 서버 데이터 업데이트
	/// </summary>
	public void Update(JSONObject data, User.UserInfo user)
	{
		if(data != null)
		{
			if(data.Get("id") != null) {
				id = data.GetInt("id");
			}
			
			JSONObject jsonObj = data.GetJSONObject("slot");
			if(jsonObj != null)
			{
				int slotId = jsonObj.GetInt("id");
				// Update switches on the slotType already held and never reads slotType from JSON,
				// so on a fresh object it takes the Unit branch, the enum's default.
				switch(slotType)
				{
				case PVPSlotType.Summon:
					if(user == null) {
						slot = new Unit(jsonObj);
					} else {
						if(user != null && user.hasSummons.ContainsKey(slotId)) {
							user.hasSummons[slotId].Update(jsonObj);
							slot = user.hasSummons[slotId];
						} else { 
							slot = null;
						}
					}
						
					break;
				case PVPSlotType.Unit:
					if(user == null) {
						slot = new Unit(jsonObj);
					} else {
						if(user != null && user.hasUnits.ContainsKey(slotId)) {
							user.hasUnits[slotId].Update(jsonObj);
							slot = user.hasUnits[slotId];
						} else { 
							slot = null;
						}
					}
						
					break;
				case PVPSlotType.Item:
					int itemId = jsonObj.GetInt("itemId");
					if(user == null) {
						slot = new Item(jsonObj);
					} else {
						if(user != null && user.hasItems.ContainsKey(itemId)) {
							user.hasItems[itemId].Update(jsonObj);
							slot = user.hasItems[itemId];
						} else { 
							slot = null;
						}
					}
					break;
				}
			}
			
			// appearTime changes only when the key is present; an omitted key keeps the earlier
			// time.
			if(data.Get("appearTime") != null) {
				appearTime = data.GetFloat("appearTime", -1);
			}
		}
	}
}
