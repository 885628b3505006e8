using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

/// <summary>
/// PVP 유저 슬릇
/// </summary>
public class PVPSlot : Entity {
	public enum SortType {
		AppearTime,
		Grade,
		Level,
	}
	
	/// <summary>
	/// 서버 데이터
	/// </summary>
	Dictionary<Entity, PVPSlotInfo> mSlots = new Dictionary<Entity, PVPSlotInfo>(); // 서버상의 데이터
	/// <summary>
	/// LoadData, SelectTeam and SaveData need an owner. Without one no template is loaded, and
	/// currentEquipSlot cannot be indexed.
	/// </summary>
	User.UserInfo mOwner;         // 리스트 소유자
	int mSelectTeam = -1;
	/// <summary>
	/// After a full LoadData the list index is the team number, 0 to 2. After LoadData(n) it holds
	/// only team n, at index 0.
	/// </summary>
	List<Dictionary<Entity, PVPSlotInfo>> mEquipTemplate; // 슬로팅 한 템플릿
	bool isLoaded = false;
	
	public PVPSlot(JSONObject data = null, User.UserInfo user = null) : base(null)
	{
		Init(data, user);
	}

	/// <summary>
	/// 서버 슬릇
	/// </summary>
	public Dictionary<Entity, PVPSlotInfo> Slots 
	{
		get {
			return mSlots;
		}
		private set {
			mSlots = value;
		}
		
	}

	/// <summary>
	/// 유저 정보
	/// </summary>
	public void SetOwner(User.UserInfo user)
	{
		mOwner = user;
	}

	//------------------------------------------------------------------------------
	/// <summary>
	/// 저장할 데이터가 있는지 알 수 있다.
	/// </summary>
	public bool isChangeData
	{
		get;
		private set;
	}
	
	/// <summary>
	/// 유효한 데이터인지 체크 (최소한 유닛 한개 이상 담겨있어야 한다.)
	/// </summary>
	public bool ValidCheck()
	{
		// Grade order puts Unit-type slots first, so this passes only when the first sorted entry
		// is a unit. Summons and items do not count.
		List<PVPSlotInfo> pvpSlotList = GetSlotList(SortType.Grade);
		
		int i;
		for(i = 0; i < pvpSlotList.Count; i++) {
			if(pvpSlotList[i].slotType != PVPSlotInfo.PVPSlotType.Unit) {
				break;
			}
		}

		return i >= 1;
	}
	
	/// <summary>
	/// 코스트 초과하지 않았는지 체크
	/// </summary>
	public bool CostCheck()
	{
		// Reads User.myInfo.pvpSlot, whichever instance this is called on.
		List<PVPSlotInfo> pvpSlotList = User.myInfo.pvpSlot.GetSlotList(SortType.AppearTime);
		
		int index = 0;
		// There is one bucket per pvpTime window. The final loop indexes the buckets by pvpCost,
		// so pvpCost must not be longer than pvpTime.
		int[] costTimeStack = new int[GameStatusTable.pvpTime.Length];
		for(int i = 0; i < costTimeStack.Length; i++)
			costTimeStack[i] = 0;
		
		for(int i = 0; i < pvpSlotList.Count; ++i) {
			// 한 싸이클에 사용할 수 있는 코스트를 넘겼는지 체크
			while(index < GameStatusTable.pvpTime.Length && pvpSlotList[i].appearTime >= GameStatusTable.pvpTime[index]) {
				index++;
			}
			
			// 코스트 초과로 인터럽트
			if(index >= GameStatusTable.pvpTime.Length)
				break;
			
			// 코스트 합산
			costTimeStack[index] += pvpSlotList[i].cost;
		}
		
		// 각 사이클 코스트 체크
		for(int i = 0; i < GameStatusTable.pvpCost.Length; i++)
		{
			// 코스트 초과했을때
			if(costTimeStack[i] > GameStatusTable.pvpCost[i]) {
				// Each window's sum is checked against its own limit only; unused cost does not
				// carry over.
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// pvp 슬릇 리스트 얻기
	/// </summary>
	public List<PVPSlotInfo> GetSlotList(SortType sortType = SortType.AppearTime)
	{
		// This returns a new list, so sorting does not reorder Slots. List.Sort is not stable, so
		// entries that compare equal may come back in any order.
		List<PVPSlotInfo> slotList = new List<PVPSlotInfo>(Slots.Values);
		switch(sortType)
		{
		case SortType.AppearTime:		// 등장시간 순으로
			slotList.Sort((PVPSlotInfo x, PVPSlotInfo y) => {
				return x.appearTime.CompareTo(y.appearTime);				
			});
			break;
		case SortType.Grade:			// 등급 순으로 (B,A,S,U,C 순)
			slotList.Sort((PVPSlotInfo x, PVPSlotInfo y) => {
				if(x.slot != null && y.slot != null) {
					if(x.slotType == PVPSlotInfo.PVPSlotType.Unit
					&& y.slotType == PVPSlotInfo.PVPSlotType.Unit) {
						Unit l = (Unit)x.slot;
						Unit r = (Unit)y.slot;
						
						// Both comparisons take r before l, so higher grade and then higher level
						// come first. Units sort before summons and items, and entries with a null
						// slot sort last.
						int ret = r.GetGrade().CompareTo(l.GetGrade());
						if(ret == 0) {
							ret = r.level.CompareTo(l.level);
						}
						
						return ret;
					}
					else if(x.slotType == PVPSlotInfo.PVPSlotType.Unit) {
						return -1;
					}
					else if(y.slotType == PVPSlotInfo.PVPSlotType.Unit) {
						return 1;
					}
					else {		// 아이템 끼리는 비교를 하지 않습니다.
						return 0;
					}
				}
				else if(x.slot == y.slot) {
					return 0;
				}
				else { 
					if(y.slot != null) {
						return 1;
					}
					else { 
						return -1;
					}
				}
			});
			break;
		case SortType.Level:			// 레벨 순으로
			slotList.Sort((PVPSlotInfo x, PVPSlotInfo y) => {
				if(x.slot != null && y.slot != null) {
					if(x.slotType == PVPSlotInfo.PVPSlotType.Unit
					&& y.slotType == PVPSlotInfo.PVPSlotType.Unit) {
						Unit l = (Unit)x.slot;
						Unit r = (Unit)y.slot;
						
						// Sorts by level descending, then grade descending. Non-units and null
						// slots are placed the same way as in the grade order.
						int ret = r.level.CompareTo(l.level);
						if(ret == 0) {
							ret = r.GetGrade().CompareTo(l.GetGrade());
						}
						
						return ret;
					}
					else if(x.slotType == PVPSlotInfo.PVPSlotType.Unit) {
						return -1;
					}
					else if(y.slotType == PVPSlotInfo.PVPSlotType.Unit) {
						return 1;
					}
					else {		// 아이템 끼리는 비교를 하지 않습니다.
						return 0;
					}
				}
				else if(x.slot == y.slot) {
					return 0;
				}
				else { 
					if(y.slot != null) {
						return 1;
					}
					else { 
						return -1;
					}
				}
			});
			break;
		}
		
		return slotList;
	}
	
	/// <summary>
	/// 이 아이템이 슬롯 정보에서 장착된 것인지 비교한다.
	/// </summary>
	public bool isEquip(Entity obj)
	{
		return Slots.ContainsKey(obj);
	}

	/// <summary>
	/// 이 아이템이 테스팅을 위해 퍼온(슬로팅 해본) 것인지를 체크한다.
	/// </summary>
	/// <param name="obj">Item.</param>
	public bool isLocalEquip(Entity obj)
	{
		// Touching currentEquipSlot loads the local templates on first use.
		return currentEquipSlot.ContainsKey(obj);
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
		mOwner = user;
		
		if(data != null)
		{
			// A missing id becomes -1 here, while Update keeps the previous id.
			id = data.GetInt("id", -1);
			
			// Slots is cleared even when slotInfos is absent, which leaves it empty.
			mSlots.Clear();
			if(data.Get("slotInfos") != null) {
				List<JSONObject> jsonList = data.GetJSONList("slotInfos");
				for(int i = 0; i < jsonList.Count; i++) {
					PVPSlotInfo info = new PVPSlotInfo(jsonList[i], user);

					// With an owner, slots the owner no longer has come back null and are dropped.
					if(info.slot == null) {
						continue;
					}

					// On a duplicate entity the first entry is kept.
					if(mSlots.ContainsKey(info.slot)) {
						Debug.LogError("PVPSlot Data Error");
					} else { 
						mSlots.Add(info.slot, info);
					}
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
	public void Update(JSONObject data , User.UserInfo user = null)
	{
		mOwner = user;
		
		if(data != null)
		{
			if(data.Get("id") != null) {
				id = data.GetInt("id");
			}
			
			// Same rules as Init, except that a missing id leaves id unchanged.
			mSlots.Clear();
			if(data.Get("slotInfos") != null) {
				List<JSONObject> jsonList = data.GetJSONList("slotInfos");
				for(int i = 0; i < jsonList.Count; i++) {
					PVPSlotInfo info = new PVPSlotInfo(jsonList[i], user);

					if(info.slot != null) {
						if(mSlots.ContainsKey(info.slot)) {
							Debug.LogError("PVPSlot Data Error : " + info.slot);
						} else { 
							mSlots.Add(info.slot, info);
						}	
					}
				}
			}
		}
	}
	
	/// <summary>
	/// 서버로 부터 슬릇 정보 변경하여 받아오기
	/// </summary>
	public void ChangeSlots(Dictionary<Entity, PVPSlotInfo> equipSlotInfo, JSON.CallbackJSON callBack)
	{
		List<Dictionary<string, object> > pvp_slot_param_list = new List<Dictionary<string, object>>();
		
		var enumerator = equipSlotInfo.GetEnumerator();
		while(enumerator.MoveNext()) {
			var info = enumerator.Current.Value;
			Dictionary<string, object> pvp_slot_param = new Dictionary<string, object>();
			pvp_slot_param.Add("slotType", (int)info.slotType);
			// Sends slot.id for every slot type, while SaveData stores itemId for items. Slots is
			// not changed here; callBack receives the raw response.
			pvp_slot_param.Add("slot", info.slot.id);
			pvp_slot_param.Add("appearTime", info.appearTime);
			
			pvp_slot_param_list.Add(pvp_slot_param);
		}
		
		List<Dictionary<string, object> > entityList = new List<Dictionary<string, object>>();
		entityList.Add(Util.CreateEntityReq("user", -1, new object[] { "id", "pvpSlot" }, null));

		JSON.post(Config.URL_PVP_SLOT_CHANGE, new Dictionary<string, object>() {
			{ "pvpslots", pvp_slot_param_list },
			{ "entities", entityList },
		}, (httpStatus, data) => {
			if(callBack != null) {
				callBack(httpStatus, data);
			}
		}, Aes.Type.Default, true);
	}
	
	#region 로컬 슬로팅 테스트용

	/// <summary>
	/// 현재 선택된 팀의 로컬 슬롯 (최초 접근 시 로컬 데이터를 로드한다.)
	/// </summary>
	public Dictionary<Entity, PVPSlotInfo> currentEquipSlot
	{
		get
		{ 
			if(isLoaded == false)
				LoadData();
			// Throws when LoadData found no owner, because mEquipTemplate then stays null.
			return mEquipTemplate[selectTeam]; 
		}
	}
	/// <summary>
	/// index 팀의 로컬 슬롯 (최초 접근 시 로컬 데이터를 로드한다.)
	/// </summary>
	public Dictionary<Entity, PVPSlotInfo> GetEquipSlot(int index)
	{
		if(isLoaded == false)
			LoadData();
		return mEquipTemplate[index];

	}
	
	/// <summary>
	/// 현재 선택중인 팀
	/// </summary>
	public int selectTeam
	{
		get
		{
			// Read once per owner from PlayerPrefs, defaulting to team 0. It stays -1 while no
			// owner is set.
			if(mSelectTeam < 0 && mOwner != null) {
				mSelectTeam = PlayerPrefs.GetInt(string.Format("User_{0}_Select_PvP_Team", mOwner.id), 0);
			}
			return mSelectTeam;
		}
	}
	
	/// <summary>
	/// 로컬상의 슬릇 정보 리스트를 얻는다.
	/// </summary>
	public List<PVPSlotInfo> GetLocalSlotList(SortType sortType = SortType.AppearTime)
	{
		List<PVPSlotInfo> slotList = new List<PVPSlotInfo>(currentEquipSlot.Values);
		switch(sortType)
		{
		case SortType.AppearTime:		// 등장시간 순으로
			slotList.Sort((PVPSlotInfo x, PVPSlotInfo y) => {
				return x.appearTime.CompareTo(y.appearTime);				
			});
			break;
		case SortType.Grade:			// 등급 순으로 (B,A,S,U,C 순)
			slotList.Sort((PVPSlotInfo x, PVPSlotInfo y) => {
				if(x.slot != null && y.slot != null) {
					if(x.slotType == PVPSlotInfo.PVPSlotType.Unit
					&& y.slotType == PVPSlotInfo.PVPSlotType.Unit) {
						Unit l = (Unit)x.slot;
						Unit r = (Unit)y.slot;
						
						int ret = r.GetGrade().CompareTo(l.GetGrade());
						if(ret == 0) {
							ret = r.level.CompareTo(l.level);
						}
						
						return ret;
					}
					else if(x.slotType == PVPSlotInfo.PVPSlotType.Unit) {
						return -1;
					}
					else if(y.slotType == PVPSlotInfo.PVPSlotType.Unit) {
						return 1;
					}
					else {		// 아이템 끼리는 비교를 하지 않습니다.
						return 0;
					}
				}
				else if(x.slot == y.slot) {
					return 0;
				}
				else { 
					if(y.slot != null) {
						return 1;
					}
					else { 
						return -1;
					}
				}
			});
			break;
		case SortType.Level:			// 레벨 순으로
			slotList.Sort((PVPSlotInfo x, PVPSlotInfo y) => {
				if(x.slot != null && y.slot != null) {
					if(x.slotType == PVPSlotInfo.PVPSlotType.Unit
					&& y.slotType == PVPSlotInfo.PVPSlotType.Unit) {
						Unit l = (Unit)x.slot;
						Unit r = (Unit)y.slot;
						
						int ret = r.level.CompareTo(l.level);
						if(ret == 0) {
							ret = r.GetGrade().CompareTo(l.GetGrade());
						}
						
						return ret;
					}
					else if(x.slotType == PVPSlotInfo.PVPSlotType.Unit) {
						return -1;
					}
					else if(y.slotType == PVPSlotInfo.PVPSlotType.Unit) {
						return 1;
					}
					else {		// 아이템 끼리는 비교를 하지 않습니다.
						return 0;
					}
				}
				else if(x.slot == y.slot) {
					return 0;
				}
				else { 
					if(y.slot != null) {
						return 1;
					}
					else { 
						return -1;
					}
				}
			});
			break;
		}
		
		return slotList;
	}

	//---------------------------------------
	/// <summary>
	/// 로컬상의 슬릇 정보가 유닛이 1마리 이상 들어가있는지 확인한다.
	/// </summary>
	public bool LocalDataValidCheck()
	{
		if(isLoaded == false)
			LoadData();
		
		// Only Unit-type entries count; summons and items do not.
		var enumerator = currentEquipSlot.GetEnumerator();
		int haveUnitCnt = 0; 
		while(enumerator.MoveNext()) {
			if(enumerator.Current.Value.slotType == PVPSlotInfo.PVPSlotType.Unit) {
				haveUnitCnt += 1;
			}
		}
		
		return haveUnitCnt >= 1;
	}
	
	/// <summary>
	/// 로컬 슬롯 정보의 코스트가 맞는지 확인한다.
	/// </summary>
	public bool LocalDataCostCheck()
	{
		// Uses the same windowing as CostCheck, over the local template of User.myInfo.
		List<PVPSlotInfo> pvpSlotList = User.myInfo.pvpSlot.GetLocalSlotList(SortType.AppearTime);
		
		int index = 0;
		int[] costTimeStack = new int[GameStatusTable.pvpTime.Length];
		for(int i = 0; i < costTimeStack.Length; i++)
			costTimeStack[i] = 0;
		
		for(int i = 0; i < pvpSlotList.Count; ++i) {
			// 한 싸이클에 사용할 수 있는 코스트를 넘겼는지 체크
			while(index < GameStatusTable.pvpTime.Length && pvpSlotList[i].appearTime >= GameStatusTable.pvpTime[index]) {
				index++;
			}
			
			// 코스트 초과로 인터럽트
			if(index >= GameStatusTable.pvpTime.Length)
				break;
			
			// 코스트 합산
			costTimeStack[index] += pvpSlotList[i].cost;
		}
		
		// 각 사이클 코스트 체크
		for(int i = 0; i < GameStatusTable.pvpCost.Length; i++)
		{
			// 코스트 초과했을때
			if(costTimeStack[i] > GameStatusTable.pvpCost[i]) {
				return false;
			}
		}
		
		return true;
	}

	//---------------------------------------
	/// <summary>
	/// 로컬 슬릇에 item을 등장시간 time 과 함께 추가 / 업데이트 등록 합니다.
	/// </summary>
	/// <param name='obj'>
	/// 유닛 / 아이템 인스턴스
	/// </param>
	/// <param name='time'>
	/// 출현 시간
	/// </param>
	public void UpdateSlot(Entity obj, float time)
	{
		// For the selected team, the PVPSlotInfo values are the same objects as in Slots. Changing
		// the appearTime of an existing entry therefore also changes Slots.
		if(!currentEquipSlot.ContainsKey(obj)) {
			currentEquipSlot.Add(obj, new PVPSlotInfo(obj, time));
		} else {
			currentEquipSlot[obj].appearTime = time;
		}
		
		isChangeData = true;
	}

	//---------------------------------------
	/// <summary>
	/// 로컬 슬릇에 item을 제거합니다.
	/// (저장되지 않으며, 다른 슬로팅 정보를 복사해서 제작놀이 효과를 누릴수 있다~ !)
	/// </summary>
	public void RemoveSlot(Entity obj)
	{
		if(currentEquipSlot.ContainsKey(obj)) {
			currentEquipSlot.Remove(obj);
			
			isChangeData = true;
		}
	}
	
	/// <summary>
	/// 팀 선택
	/// </summary>
	public void SelectTeam(int teamNum)
	{
		if(isLoaded == false)
			LoadData(); // Select team index 가 변경되기 전 한번 로드 한뒤 인덱스를 바꾸어 준다.
		
		// LoadData copies Slots into the team at selectTeam. Switching first would put the server
		// slots into the new team and read the old team from PlayerPrefs. The value is clamped to
		// three teams, 0 to 2, and mOwner must be set because its id forms the key.
		mSelectTeam = Mathf.Clamp(teamNum, 0, 2);
		
		PlayerPrefs.SetInt(string.Format("User_{0}_Select_PvP_Team", mOwner.id), mSelectTeam);
	}
	
	/// <summary>
	/// 슬룻 로컬 저장
	/// </summary>
	public void SaveData(int teamNum = -1)
	{
		if (isLoaded && mEquipTemplate != null && mOwner != null)
		{
			for(int i = 0; i < mEquipTemplate.Count; i++)
			{
				if(teamNum == -1 || teamNum == i)
				{
					StringBuilder ss = new StringBuilder();
					
					bool isFirst = false;
					// The selected team is written from Slots, not from its template, so local
					// edits to that team are not written here.
					var enumerator = selectTeam != i ? mEquipTemplate[i].GetEnumerator() : Slots.GetEnumerator();
					while(enumerator.MoveNext()) {
						if(isFirst)
							ss.Append('|');
						
						var info = enumerator.Current.Value;
						// Each entry is written as "type,id,appearTime", joined by '|'. Items
						// store itemId so that LoadData can find them in hasItems.
						ss.Append((int)info.slotType);
						ss.Append(',');
						if(info.slotType != PVPSlotInfo.PVPSlotType.Item) {
							ss.Append(info.slot.id);
						} else {
							ss.Append(((Item)info.slot).itemId);
						}
						ss.Append(',');
						ss.Append(info.appearTime);
						
						isFirst = true;
					}
					
					PlayerPrefs.SetString(string.Format("User_{0}_PvP_{1}_Team", mOwner.id, i), ss.ToString());
				}
			}
			
			// Cleared even when only one team was written.
			isChangeData = false;
		}
	}
	
	/// <summary>
	/// 슬루 / 서버 에서 정보를 제거한다.
	/// </summary>
	public void RemoveData(Entity data)
	{
		if(mEquipTemplate != null) {
			bool isChange = false;
			for(int i = 0; i < mEquipTemplate.Count; ++i) {
				if(mEquipTemplate[i].ContainsKey(data)) {
					mEquipTemplate[i].Remove(data);
					
					isChange = true;
				}
			}
			
			// 슬롯을 변경했다면 저장해줌
			if(isChange) {
				// Rewrites every team, not just the ones that changed.
				SaveData();
			}
		}
		if(Slots.ContainsKey(data)) {
			Slots.Remove(data);
		}
	}
	
	/// <summary>
	/// 로컬 슬룻 정보를 불러온다. //pvp
	/// </summary>
	public void LoadData(int slotNum = -1)
	{
		if(mOwner == null) {
			return;
		}
		
		mEquipTemplate = new List<Dictionary<Entity, PVPSlotInfo>>();
		
		int slotMaxNum = 3;
		int slotMinNum = 0;
		if(slotNum >= 0 && slotNum < 3)
		{
			slotMinNum = slotNum;
			slotMaxNum = slotNum+1;
		}
		
		// 3개의 슬릇 정보 받기
		for(int i = slotMinNum; i < slotMaxNum; ++i) {
			// The selected team copies Slots into a new dictionary that shares its PVPSlotInfo
			// objects, instead of reading PlayerPrefs.
			if(i != selectTeam)
			{
				mEquipTemplate.Add(new Dictionary<Entity, PVPSlotInfo>());

				// 각 슬릇 정보 갖기
				string ss = PlayerPrefs.GetString(string.Format("User_{0}_PvP_{1}_Team", mOwner.id, i), string.Empty);
			
				if(ss != null && ss != string.Empty) {
					string[] item = ss.Split('|');			// 현재 내가 슬로팅한 아이템 (디비에서 긁은 Item)
					for(int m = 0; m < item.Length; m++) {
						string[] itemInfo = item[m].Split(',');
						// Entries without exactly three fields are skipped. A non-numeric field
						// makes int.Parse or float.Parse throw.
						if(itemInfo.Length == 3) {
							PVPSlotInfo.PVPSlotType type = (PVPSlotInfo.PVPSlotType)int.Parse(itemInfo[0]);
							int id = int.Parse(itemInfo[1]);
							float appearTime = float.Parse(itemInfo[2]);
							
							Entity slotData = null;
							if(type == PVPSlotInfo.PVPSlotType.Unit) {
								if(mOwner.hasUnits.ContainsKey(id)) {
									slotData = (Entity)mOwner.hasUnits[id];
								}
							} else if (type == PVPSlotInfo.PVPSlotType.Summon) {
								if(mOwner.hasSummons.ContainsKey(id)) {
									slotData = (Entity)mOwner.hasSummons[id];
								}	
							} else {
								if(mOwner.hasItems.ContainsKey(id)) {
									slotData = (Entity)mOwner.hasItems[id];
								}
							}
							
							// Entities the owner no longer has are dropped. The new entry's id is
							// its position in load order.
							if(slotData != null) {
								int count = mEquipTemplate[i - slotMinNum].Count;
								
								mEquipTemplate[i - slotMinNum].Add(slotData, new PVPSlotInfo(count, appearTime, slotData));
							}
						}
					}
				}
			}
			else
				mEquipTemplate.Add(new Dictionary<Entity, PVPSlotInfo>(Slots));
		}
		
		isChangeData = false;
		
		// Set even after a single-team load.
		isLoaded = true;
	}
	
	/// <summary>
	/// 현재 slot[index]에 전달받은 entity가 있는지 확인
	/// </summary>
	public int CheckEquip(Entity entity)
	{
		if(isLoaded == false)
			LoadData();
		
		if(mEquipTemplate != null)
		{
			for(int i = 0; i < mEquipTemplate.Count; i++)
			{
				if(mEquipTemplate[i] != null && mEquipTemplate[i].ContainsKey(entity))
				{
					// Returns the 1-based number of the first team that holds the entity, or -1
					// when none does.
					return i+1;
				}
			}
		}
		
		return -1;
	}
	
	#endregion
}
