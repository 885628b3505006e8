/*
 * Runs one battle's objects: it builds both base camps, the towers and every unit or item a stage
 * or PVP match may need, then hands them out and takes them back as the fight goes on. Init and
 * PVPInit run as coroutines that clear the pools, pre-create objects hidden, and spread the work
 * over several frames. RespawnUnit and its overloads take a hidden unit from m_unitPool, move it
 * into the player or enemy active list, and fire OnRespawnUnit; DeactiveUnit puts it back.
 * UpdateFirstUnit sorts the active lists front-most first, and the targeting methods walk them in
 * that order. The item methods show pooled fire balls, nuclear strikes and wind storms, and apply
 * or remove aura statuses on every active unit of one camp.
 */
using Lorneren;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectManager : MonoBehaviour
{
	/// <summary>
	/// Serializable, so a list of these can be filled in the Unity inspector through
	/// bulletGuideLines.
	/// </summary>
	[Serializable]
	public class BulletGuidLineInfo
	{
		public int id = -1;

		public string desc = string.Empty;

		public AnimationCurve bulletGuideLine = new AnimationCurve();

		/// <summary>
		/// The constructor overwrites all three field initializers, so calling it without a curve
		/// leaves bulletGuideLine null rather than an empty curve.
		/// </summary>
		public BulletGuidLineInfo(int id = -1, string desc = "", AnimationCurve bulletGuideLine = null)
		{
			this.id = id;
			this.desc = desc;
			this.bulletGuideLine = bulletGuideLine;
		}
	}

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance is null before the component wakes and
	/// after it is destroyed.
	/// </summary>
	private static ObjectManager s_instance;

	/// <summary>
	/// Front-most player unit as picked by UpdateFirstUnit; DeactiveUnit and ResetObjectManager set
	/// it to null when that unit leaves the field.
	/// </summary>
	public UnitObject m_firstPlayerUnit;

	private BaseCampObject m_playerBaseCamp;

	private UnitObject m_npcUnit;

	public UnitObject m_firstEnemyUnit;

	private BaseCampObject m_enemyBaseCamp;

	private TowerObject[] m_towerObjects;

	public HeroObject playerHero;

	public HeroObject emenyHero;

	private Dictionary<int, UnitObject> m_cachedUnit = new Dictionary<int, UnitObject>();

	/// <summary>
	/// Hidden, inactive units keyed by object ID. A unit is in here or in an active list, not both:
	/// ActiveUnit removes it from here and DeactiveUnit puts it back.
	/// </summary>
	private Dictionary<int, List<UnitObject>> m_unitPool = new Dictionary<int, List<UnitObject>>();

	/// <summary>
	/// Active units whose unit type is Special; ReTargetFlagMan walks this list to make each one
	/// pick a tower again.
	/// </summary>
	private List<UnitObject> m_activeFlagUnitList = new List<UnitObject>();

	/// <summary>
	/// Units of the player camp now on the field, in the order the last UpdateFirstUnit sort left
	/// them, front-most first.
	/// </summary>
	private List<UnitObject> m_activePlayerUnitList = new List<UnitObject>();

	private List<UnitObject> m_activeEnemyUnitList = new List<UnitObject>();

	/// <summary>
	/// Item objects keyed by item ID, filled by the item creators and read by the fire ball,
	/// nuclear and wind storm effects, which pick entries whose isShow is false.
	/// </summary>
	private Dictionary<int, List<ItemObject>> m_itemPool = new Dictionary<int, List<ItemObject>>();

	/// <summary>
	/// Set by Init and PVPInit to one unit inside each end of the stage.
	/// </summary>
	public float limitMinXPos;

	public float limitMaxXPos;

	public AnimationCurve unitKnockbackJumpCurve = new AnimationCurve();

	public List<BulletGuidLineInfo> bulletGuideLines = new List<BulletGuidLineInfo>();

	/// <summary>
	/// Status passed to ApplyStatus by ShowAttackAura; HideAttackAura removes it again by the Atkup
	/// status type and the "AttackAura" key.
	/// </summary>
	public EKSkillDataWrapper.AttributeWrapper attackAura = new EKSkillDataWrapper.AttributeWrapper(new EKSkillData.Attribute("buff_Atkup", 100, 100, 5, EKApplyType.None, EKTargetGroup.Enemy, EKTargetType.Foward, 1f, 1f, EffectType.None, SoundManager.characterSoundName.none), 0, 0f);

	public EKSkillDataWrapper.AttributeWrapper defenseAura = new EKSkillDataWrapper.AttributeWrapper(new EKSkillData.Attribute("buff_Reducedamage", 100, 80, 5, EKApplyType.None, EKTargetGroup.Enemy, EKTargetType.Foward, 1f, 1f, EffectType.None, SoundManager.characterSoundName.none), 0, 0f);

	public EKSkillDataWrapper.AttributeWrapper blizzard = new EKSkillDataWrapper.AttributeWrapper(new EKSkillData.Attribute("debuff_Cold", 100, 1, 5, EKApplyType.None, EKTargetGroup.Enemy, EKTargetType.Foward, 1f, 1f, EffectType.None, SoundManager.characterSoundName.none), 0, 0f);

	/// <summary>
	/// The storm now shown against the enemy camp; enemyWindStorm is the one shown against the
	/// player camp. A null pair means no storm is showing.
	/// </summary>
	public WindStormObject playerWindStorm;

	public WindStormObject enemyWindStorm;

	/// <summary>
	/// Shared summon particle, moved to each summon spot before Play; it stays null if the prefab
	/// fails to load, and every user checks it first.
	/// </summary>
	private ParticleSystem m_chaSummon;

	/// <summary>
	/// The PVP opponent stored by PVPInit; SummonEnemyHero reads its hero slot.
	/// </summary>
	private User.FriendInfo m_enemy;

	/// <summary>
	/// Cached by CheckNpcLive and read through isNpcLive.
	/// </summary>
	private bool m_isNpcLive;

	/// <summary>
	/// Raised by every RespawnUnit overload after the unit is placed on the field.
	/// </summary>
	public event Action<UnitObject> OnRespawnUnit;

	public static ObjectManager Instance
	{
		get
		{
			return s_instance;
		}
	}

	public List<UnitObject> activeFlagUnitList
	{
		get
		{
			return m_activeFlagUnitList;
		}
	}

	/// <summary>
	/// These getters hand out the manager's own lists, so a caller that adds or removes entries
	/// changes the manager's state.
	/// </summary>
	public List<UnitObject> activePlayerUnitList
	{
		get
		{
			return m_activePlayerUnitList;
		}
	}

	public List<UnitObject> activeEnemyUnitList
	{
		get
		{
			return m_activeEnemyUnitList;
		}
	}

	public UnitObject firstPlayerUnit
	{
		get
		{
			return m_firstPlayerUnit;
		}
	}

	public BaseCampObject playerBaseCamp
	{
		get
		{
			return m_playerBaseCamp;
		}
	}

	/// <summary>
	/// Cleared by DeactiveUnit when this unit leaves the field, which CheckNpcLive then reports as
	/// not live.
	/// </summary>
	public UnitObject npcUnit
	{
		get
		{
			return m_npcUnit;
		}
		set
		{
			m_npcUnit = value;
		}
	}

	public UnitObject firstEnemyUnit
	{
		get
		{
			return m_firstEnemyUnit;
		}
	}

	public BaseCampObject enemyBaseCamp
	{
		get
		{
			return m_enemyBaseCamp;
		}
	}

	public TowerObject[] towerObjects
	{
		get
		{
			return m_towerObjects;
		}
	}

	/// <summary>
	/// Child container made in Awake; the private setter keeps other classes from replacing it.
	/// </summary>
	public Transform weapons
	{
		get;
		private set;
	}

	public Transform shadow
	{
		get;
		private set;
	}

	private void Awake()
	{
		// Instance becomes this object as soon as it wakes, so later managers replace earlier
		// ones.
		s_instance = this;

		// Each container is built only while it is still null, so a second Awake keeps the one
		// already there.
		if (weapons == null)
		{
			weapons = new GameObject("0_Weapons").transform;
			weapons.transform.parent = base.transform;
			weapons.transform.localPosition = Vector3.zero;
			weapons.transform.localRotation = Quaternion.identity;
			weapons.transform.localScale = Vector3.one;
		}

		if (shadow == null)
		{
			shadow = new GameObject("1_Shadow").transform;
			shadow.transform.parent = base.transform;
			shadow.transform.localPosition = Vector3.zero;
			shadow.transform.localRotation = Quaternion.identity;
			shadow.transform.localScale = Vector3.one;
		}
	}

	private void OnDestroy()
	{
		// Clears the static reference so Instance does not point at a destroyed object.
		s_instance = null;
	}

	/// <summary>
	/// Single-player setup coroutine. Each yield return 0 resumes on the next frame, so pooling is
	/// split across frames. Buildings must exist before SetStartBuilding and SetActiveBuilding,
	/// which touch both camps and every tower.
	/// </summary>
	public IEnumerator Init(StageData stageData)
	{
		// Empties the unit and item pools and both active lists, so a second Init starts from
		// empty pools.
		Claer();

		// Pre-creates hidden item objects for each equipped item so the show methods find them in
		// m_itemPool.
		for (int i = 0; i < User.myInfo.equipSlot.itemSlots.Length; i++)
		{
			if (User.myInfo.equipSlot.itemSlots[i] != null)
			{
				_CreateActiveObjects(User.myInfo.equipSlot.itemSlots[i]);
			}
		}

		RespawnInfo[] playerUnitRespawnInfos = User.GetRespawnInfos();

		// The respawn infos go to the player camp here and are used again below to pre-create 20
		// pooled copies of each unit.
		m_playerBaseCamp = BaseCampObject.CreateBaseCampObject(User.myInfo.GetBaseCampObjectData(), playerUnitRespawnInfos, TObject.CampType.Player);
		m_playerBaseCamp.SetPosition(new Vector3(stageData.startXPos + 2.5f, 2.5f, 139f));

		// Example: startXPos 0 and endXPos 100 give limits 1 and 99.
		limitMinXPos = stageData.startXPos + 1f;
		limitMaxXPos = stageData.endXPos - 1f;

		BaseCampObjectData enemyBaseCampData = new BaseCampObjectData();
		// The enemy camp is built from the stage's command center HP plus fixed values, not from
		// any player data.
		enemyBaseCampData.SetBaseData(stageData.commandCenterHP, 10, 10, 1f, 1f, 5000, 10f, 10, 10f);

		m_enemyBaseCamp = BaseCampObject.CreateBaseCampObject(enemyBaseCampData, null, TObject.CampType.Enemy);
		m_enemyBaseCamp.SetPosition(new Vector3(stageData.endXPos - 2.5f, 2.5f, 139f));
		// The enemy camp gets an AutoRespawnControler fed with the stage data.
		m_enemyBaseCamp.gameObject.AddComponent<AutoRespawnControler>().SetStageData(stageData);
		m_towerObjects = new TowerObject[stageData.towerCnt];
		for (int l = 0; l < m_towerObjects.Length; l++)
		{
			m_towerObjects[l] = TowerObject.CreateTowerObject();
			// Towers are spread evenly between the ends, so index order is left to right. Example:
			// start 0, end 100, three towers give spacing 100 / 4 = 25 and x positions 25, 50 and
			// 75.
			m_towerObjects[l].Respawn(new Vector3(stageData.startXPos + (stageData.endXPos - stageData.startXPos) / (m_towerObjects.Length + 1) * (l + 1), 3f, 140f));
		}

		// Buildings end up active but not started; StartBaseCamp later starts them.
		SetStartBuilding(false);
		SetActiveBuilding(true);

		for (int j = 0; j < playerUnitRespawnInfos.Length; j++)
		{
			if (playerUnitRespawnInfos[j] != null)
			{
				// Each respawn unit gets 20 pooled copies, fewer if the pool already holds some
				// (see _CreateUnitObject).
				_CreateUnitObject(playerUnitRespawnInfos[j].unitItem.objectID, playerUnitRespawnInfos[j].unitItem, 20);
			}
		}

		if (User.myInfo.heroSlot != null)
		{
			_CreateUnitObject(User.myInfo.heroSlot.objectID, User.myInfo.heroSlot, 1);
		}

		//hero rune summon
		yield return 0;
		// Every Summon attribute on each equipped hero rune pre-creates one copy of each unit its
		// reinforcement level summons, at the player's level.
		if (User.myInfo.heroSlot != null)
		{
			for (int i = 0; i < User.myInfo.heroSlot.equipRune.Length; i++)
			{
				if (User.myInfo.heroSlot.equipRune[i] != null)
				{
					for (int j = 0; j < User.myInfo.heroSlot.equipRune[i].runeData.GetSkills().attributes.Count; j++)
					{
						EKSkillData.Attribute attribute = User.myInfo.heroSlot.equipRune[i].runeData.GetSkills().attributes[j];

						if (attribute.actionType == EKActionType.Summon)
						{
							List<int> summonUnitIds	= attribute.GetSummonId(User.myInfo.heroSlot.equipRune[i].reinforcement);
							for (int k = 0; k < summonUnitIds.Count; k++)
							{
								_CreateUnitObject(summonUnitIds[k], new Unit(-1, summonUnitIds[k], User.myInfo.level), 1);
							}
						}
					}
				}
			}
		}

		// Defaults for no flag man and no endure rule; the switch below may overwrite them.
		playerBaseCamp.SetFlagManNpcInfo(-1, 1, 0);
		playerBaseCamp.SetEndureInfo(false, 0);

		switch (stageData.vConditionType)
		{
			case StageData.VConditionType.Capture:
				{
					// vConditionValue packs three numbers. Example: 1230515 gives unit ID 1230515
					// / 10000 = 123, level (1230515 / 100) % 100 = 5, and spawn time 1230515 % 100
					// = 15.
					int flagManUnitId = Mathf.FloorToInt((float)stageData.vConditionValue / 10000f);
					int floaManLv = Mathf.FloorToInt((float)stageData.vConditionValue / 100f) % 100;
					int floaManSpawnTime = Mathf.FloorToInt((float)stageData.vConditionValue) % 100;
					// The flag man is only pooled and registered when the unit table knows its ID.
					if (UnitTable.GetUnitData(flagManUnitId) != null)
					{
						Unit unitItem = new Unit(-1, flagManUnitId, floaManLv, 0, 0);
						_CreateUnitObject(flagManUnitId, unitItem, 3);
						playerBaseCamp.SetFlagManNpcInfo(flagManUnitId, floaManLv, floaManSpawnTime);
					}
					break;
				}
			case StageData.VConditionType.Endure:
				{
					playerBaseCamp.SetEndureInfo(true, stageData.vConditionValue);
					break;
				}
		}

		// The NPC is rolled only when the stage names one and this stage ID is not in
		// gmSuccessStageIds; the roll passes when Util.Rand(0, 99) is below appearNpcUnitRatio.
		if (stageData.appearNpcUnit > 0 &&
			!User.myInfo.stage.gmSuccessStageIds.Contains(stageData.stageID) &&
			Util.Rand(0, 99) < stageData.appearNpcUnitRatio)
		{
			int npcUnitId = stageData.appearNpcUnit;
			int npcUnitLv = stageData.appearNpcUnitLv;
			int npcUnitTime = stageData.appearNpcUnitTime;
			if (UnitTable.GetUnitData(npcUnitId) != null)

			{
				Unit unitItem = new Unit(-1, npcUnitId, npcUnitLv, 0, 0);
				UnitObject npcUnit = _CreateUnitObject(npcUnitId, unitItem, 1);
				playerBaseCamp.SetNpcInfo(npcUnitId, npcUnitLv, stageData.appearNpcUnitHP, npcUnitTime);
			}
		}
		else
		{
			// Any failed condition registers an NPC ID of -1 with the camp.
			playerBaseCamp.SetNpcInfo(-1, -1, 0, 0);
		}

		// The summon particle is built once per battle, parented here, and parked at y 9999 until
		// a summon moves it.
		GameObject chaSummonPrefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Particle_ParticleSystem, "ParticleSystem/friend_summon");
		if (chaSummonPrefab)
		{
			GameObject summonParticleObject = Instantiate(chaSummonPrefab) as GameObject;
			summonParticleObject.transform.parent = base.transform;
			summonParticleObject.transform.localPosition = Vector3.zero;
			summonParticleObject.transform.localScale = Vector3.one;
			m_chaSummon = summonParticleObject.GetComponent<ParticleSystem>();
			m_chaSummon.transform.position = new Vector3(0f, 9999f, 0f);
			if (m_chaSummon)
			{
				m_chaSummon.Clear();
				m_chaSummon.Stop();
				m_chaSummon.IsAlive();
			}
		}

		// A helper is either a ProductData, whose data string lists unit IDs split by '/', or a
		// friend, whose unit slots are used; both paths create at most three units.
		if (User.myInfo.equipSlot.helperSlot)
		{
			int helperCreateCount = 0;
			if (User.myInfo.equipSlot.helperSlot is ProductData)
			{
				ProductData npc = (ProductData)User.myInfo.equipSlot.helperSlot;
				int[] unitIdArray = null;

				string[] stringList = npc.data.Split('/');

				if (stringList != null)
				{
					unitIdArray = new int[stringList.Length];
					for (int k = 0; k < unitIdArray.Length; k++)
					{
						unitIdArray[k] = int.Parse(stringList[k]);
					}
				}

				if (unitIdArray != null)
				{
					// helperCreateCount stops pooling after three IDs; extra IDs in the string are
					// parsed but not created.
					for (int k = 0; k < unitIdArray.Length && helperCreateCount < 3; k++)
					{
						_CreateUnitObject(unitIdArray[k], new Unit(-1, unitIdArray[k], User.myInfo.level), 1);
						helperCreateCount++;
					}
				}
			}
			else if (User.myInfo.equipSlot.helperSlot is User.FriendInfo)
			{
				User.FriendInfo friend = (User.FriendInfo)User.myInfo.equipSlot.helperSlot;
				for (int k = 0; k < friend.equipSlot.unitSlots.Length && helperCreateCount < 3; k++)
				{
					if (friend.equipSlot.unitSlots[k])
					{
						_CreateUnitObject(friend.equipSlot.unitSlots[k].objectID, friend.equipSlot.unitSlots[k], 1);
						helperCreateCount++;
					}
				}
			}
		}

		// The summon slot unit is pooled once at the player's level; SummonUnit later respawns it.
		if (User.myInfo.equipSlot.summonSlot != null)
		{
			_CreateUnitObject(User.myInfo.equipSlot.summonSlot.objectID, new Unit(-1, User.myInfo.equipSlot.summonSlot.unitID, User.myInfo.level), 1);
		}

		yield return 0;
		for (int appearUnitCount = 0; appearUnitCount < stageData.se_appearUnit.Length; appearUnitCount++)
		{

			UnitData unitData = UnitTable.GetUnitData(stageData.se_appearUnit[appearUnitCount].Get());
			if (unitData != null)
			{

				// Appearing enemies use the stage's level for that entry, and its appear ratio is
				// passed as the number of pooled copies.
				Unit unitItem = new Unit(-1, unitData.unitID, stageData.GetAppearUnitLv(appearUnitCount), 0, 0);

				_CreateUnitObject(unitItem.objectID, unitItem, stageData.GetAppearUnitRatio(appearUnitCount));
			}
		}

		//준보스 생성
		yield return 0;
		// Each semi boss gets one pooled copy and the coroutine yields a frame after each one.
		if (stageData.se_semiBoss != null)
		{
			for (int semiBossCount = 0; semiBossCount < stageData.se_semiBoss.Length; semiBossCount++)
			{
				UnitData unitData = UnitTable.GetUnitData(stageData.GetSemiBoss(semiBossCount));
				if (unitData != null)
				{

					Unit unitItem = new Unit(-1, unitData.unitID, stageData.GetSemiBossLv(semiBossCount), 0, 0);
					_CreateUnitObject(unitItem.objectID, unitItem);
				}
				yield return 0;
			}
		}

		//보스 생성
		if (stageData.se_boss != null)
		{
			for (int bossCount = 0; bossCount < stageData.se_boss.Length; bossCount++)
			{
				UnitData unitData = UnitTable.GetUnitData(stageData.GetBoss(bossCount));
				if (unitData != null)
				{
					Unit unitItem = new Unit(-1, unitData.unitID, stageData.GetBossLv(bossCount), 0, 0);
					_CreateUnitObject(unitItem.objectID, unitItem);
				}
			}
		}

		yield return 0;
		// Done last, after all pooling, so respawn counting starts from zero for the battle.
		UnitObject.ResetRespawnCount();
	}

	/// <summary>
	/// PVP setup coroutine. Both camps come from user data and each gets a PVPRespawnController,
	/// which are then handed to the PVP map UI. Units and items come from each side's PVP slots,
	/// one copy each, and m_enemy is kept for SummonEnemyHero.
	/// </summary>
	public IEnumerator PVPInit(User.FriendInfo enemy, StageData stageData)
	{
		Claer();

		limitMinXPos = stageData.startXPos + 1f;
		limitMaxXPos = stageData.endXPos - 1f;

		BaseCampObjectData playerBaseCampData = User.myInfo.GetBaseCampObjectData();
		m_playerBaseCamp = BaseCampObject.CreateBaseCampObject(playerBaseCampData, null, TObject.CampType.Player);
		m_playerBaseCamp.SetPosition(new Vector3(stageData.startXPos + 2.5f, 2.5f, 139f));

		// The player's camp controller is fed the player's info, the enemy's with the opponent's.
		var playerAI = m_playerBaseCamp.gameObject.AddComponent<PVPRespawnController>();
		playerAI.SetAppearEntityInfo(User.myInfo);

		BaseCampObjectData enemyBaseCampData = enemy.GetBaseCampObjectData();

		m_enemyBaseCamp = BaseCampObject.CreateBaseCampObject(enemyBaseCampData, null, TObject.CampType.Enemy);
		m_enemyBaseCamp.SetPosition(new Vector3(stageData.endXPos - 2.5f, 2.5f, 139f));

		var enemyAI = m_enemyBaseCamp.gameObject.AddComponent<PVPRespawnController>();
		enemyAI.SetAppearEntityInfo(enemy);

		IngameUIManager.Instance.InitPVPMap(playerAI, enemyAI);

		m_towerObjects = new TowerObject[stageData.towerCnt];
		for (int l = 0; l < m_towerObjects.Length; l++)
		{
			m_towerObjects[l] = TowerObject.CreateTowerObject();
			m_towerObjects[l].Respawn(new Vector3(stageData.startXPos + (stageData.endXPos - stageData.startXPos) / (m_towerObjects.Length + 1) * (l + 1), 3.0f, 140.0f));
		}

		SetStartBuilding(false);
		SetActiveBuilding(true);

		if (User.myInfo.pvpSlot != null)
		{
			foreach (var slot in User.myInfo.pvpSlot.Slots)
			{
				// Unit and Summon slots hold a Unit and are pooled as units; Item slots hold an
				// Item and are pooled through _CreateActiveObject.
				if (slot.Value.slotType == PVPSlotInfo.PVPSlotType.Unit || slot.Value.slotType == PVPSlotInfo.PVPSlotType.Summon)
				{
					Unit unit = (Unit)slot.Value.slot;

					_CreateUnitObject(unit.objectID, unit, 1);
				}
				else if (slot.Value.slotType == PVPSlotInfo.PVPSlotType.Item)
				{
					_CreateActiveObject((Item)slot.Value.slot);
				}
			}
		}

		yield return 0;
		GameObject chaSummonPrefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Particle_ParticleSystem, "ParticleSystem/friend_summon");
		if (chaSummonPrefab)
		{
			GameObject summonParticleObject = Instantiate(chaSummonPrefab) as GameObject;
			summonParticleObject.transform.parent = base.transform;
			summonParticleObject.transform.localPosition = Vector3.zero;
			summonParticleObject.transform.localScale = Vector3.one;
			m_chaSummon = summonParticleObject.GetComponent<ParticleSystem>();
			m_chaSummon.transform.position = new Vector3(0f, 9999f, 0f);
			if (m_chaSummon)
			{
				m_chaSummon.Clear();
				m_chaSummon.Stop();
				m_chaSummon.IsAlive();
			}
		}

		if (enemy.pvpSlot != null)
		{
			foreach (var slot in enemy.pvpSlot.Slots)
			{
				if (slot.Value.slotType == PVPSlotInfo.PVPSlotType.Unit || slot.Value.slotType == PVPSlotInfo.PVPSlotType.Summon)
				{
					Unit unit = (Unit)slot.Value.slot;
					_CreateUnitObject(unit.objectID, unit, 1);
				}
				else if (slot.Value.slotType == PVPSlotInfo.PVPSlotType.Item)
				{
					_CreateActiveObject((Item)slot.Value.slot);
				}
			}
		}

		if (User.myInfo.heroSlot != null)
		{
			_CreateUnitObject(User.myInfo.heroSlot.objectID, User.myInfo.heroSlot, 1);
		}

		if (enemy.heroSlot != null)
		{
			_CreateUnitObject(enemy.heroSlot.objectID, enemy.heroSlot, 1);
		}

		//hero rune summon
		if (User.myInfo.heroSlot != null)
		{
			for (int i = 0; i < User.myInfo.heroSlot.equipRune.Length; i++)
			{
				if (User.myInfo.heroSlot.equipRune[i] != null)
				{
					for (int j = 0; j < User.myInfo.heroSlot.equipRune[i].runeData.GetSkills().attributes.Count; j++)
					{
						EKSkillData.Attribute attribute = User.myInfo.heroSlot.equipRune[i].runeData.GetSkills().attributes[j];

						if (attribute.actionType == EKActionType.Summon)
						{
							List<int> summonUnitIds = attribute.GetSummonId(User.myInfo.heroSlot.equipRune[i].reinforcement);
							for (int k = 0; k < summonUnitIds.Count; k++)
							{
								_CreateUnitObject(summonUnitIds[k], new Unit(-1, summonUnitIds[k], User.myInfo.level), 1);
							}
						}
					}
				}
			}
		}

		if (enemy.heroSlot != null)
		{
			for (int i = 0; i < enemy.heroSlot.equipRune.Length; i++)
			{
				if (enemy.heroSlot.equipRune[i] != null)
				{
					for (int j = 0; j < enemy.heroSlot.equipRune[i].runeData.GetSkills().attributes.Count; j++)
					{
						EKSkillData.Attribute attribute = enemy.heroSlot.equipRune[i].runeData.GetSkills().attributes[j];

						if (attribute.actionType == EKActionType.Summon)
						{
							List<int> summonUnitIds = attribute.GetSummonId(enemy.heroSlot.equipRune[i].reinforcement);
							for (int k = 0; k < summonUnitIds.Count; k++)
							{
								// The opponent's rune summons use the opponent's level, not the
								// player's.
								_CreateUnitObject(summonUnitIds[k], new Unit(-1, summonUnitIds[k], enemy.level), 1);
							}
						}
					}
				}
			}
		}

		playerBaseCamp.SetFlagManNpcInfo(-1, 1, 0);
		playerBaseCamp.SetEndureInfo(false, 0);
		// Stored at the end, so SummonEnemyHero only works once PVPInit has run this far.
		m_enemy = enemy;
		yield return 0;
		UnitObject.ResetRespawnCount();
	}

	/// <summary>
	/// Returns true only for a hero marked dangerous that is past its own base camp's center toward
	/// the enemy and is either in reach of the opposing front unit or is itself its camp's front
	/// unit. The enemy case mirrors the player case with the comparison flipped.
	/// </summary>
	public bool RuneAwayCheck(HeroObject target)
	{
		if (target.isDangerous() == false)
		{
			return false;
		}

		if (target.currentCamp == TObject.CampType.Player)
		{
			// For a player hero, past means centerXPos greater than the player base camp's center.
			if (firstEnemyUnit != null && firstEnemyUnit.AvailableAction(target, firstEnemyUnit.defaultTargetInfo) && target.centerXPos > ObjectManager.Instance.playerBaseCamp.centerXPos)
			{

				return true;
			}
			else if (firstPlayerUnit == target && target.centerXPos > ObjectManager.Instance.playerBaseCamp.centerXPos)
			{
				return true;
			}
			return false;
		}
		else
		{
			// For an enemy hero, past means centerXPos less than the enemy base camp's center.
			if (firstPlayerUnit != null && firstPlayerUnit.AvailableAction(target, firstPlayerUnit.defaultTargetInfo) && target.centerXPos < enemyBaseCamp.centerXPos)
			{
				return true;
			}
			else if (firstEnemyUnit == target && target.centerXPos < enemyBaseCamp.centerXPos)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}

	/// <summary>
	/// True when the opposing camp's front unit exists and can act on the target with its default
	/// target info; false when that camp has no front unit.
	/// </summary>
	public bool AvailableAttackForFirstOtherCampUnit(UnitObject target)
	{
		if (target.currentCamp == TObject.CampType.Player)
		{
			if (ObjectManager.Instance.firstEnemyUnit != null && ObjectManager.Instance.firstEnemyUnit.AvailableAction(target, ObjectManager.Instance.firstEnemyUnit.defaultTargetInfo))
			{
				return true;
			}
			return false;
		}
		else
		{
			if (ObjectManager.Instance.firstPlayerUnit != null && ObjectManager.Instance.firstPlayerUnit.AvailableAction(target, ObjectManager.Instance.firstPlayerUnit.defaultTargetInfo))
			{
				return true;
			}
			return false;
		}
	}

	// 베이스 캠프에 충돌된 적들 초기화
	public void StartBaseCamp()
	{
		// Both camps reset before SetStartBuilding(true) starts them with the towers.
		m_enemyBaseCamp.ResetData();
		m_playerBaseCamp.ResetData();

		SetStartBuilding(true);
	}

	/// <summary>
	/// Both camps and the towers must already exist, so this works only after Init or PVPInit.
	/// </summary>
	public void SetActiveBuilding(bool isActive)
	{
		m_enemyBaseCamp.SetActive(isActive);
		m_playerBaseCamp.SetActive(isActive);

		for (int v = 0; v < m_towerObjects.Length; v++)
		{
			m_towerObjects[v].SetActive(isActive);

		}
	}

	public void SetStartBuilding(bool isActive)
	{
		m_enemyBaseCamp.SetStart(isActive);
		m_playerBaseCamp.SetStart(isActive);
		for (int v = 0; v < m_towerObjects.Length; v++)
		{
			m_towerObjects[v].SetStart(isActive);

		}
	}

	/// <summary>
	/// Pauses or resumes every active unit, every tower and both camps; pooled hidden units are not
	/// touched.
	/// </summary>
	public void SetPause(bool isPause)
	{
		for (int e = 0; e < m_activeEnemyUnitList.Count; e++)
		{
			m_activeEnemyUnitList[e].SetPause(isPause);
		}

		for (int p = 0; p < m_activePlayerUnitList.Count; p++)
		{
			m_activePlayerUnitList[p].SetPause(isPause);
		}

		for (int v = 0; v < m_towerObjects.Length; v++)
		{
			m_towerObjects[v].SetPause(isPause);
		}

		m_enemyBaseCamp.SetPause(isPause);
		m_playerBaseCamp.SetPause(isPause);
	}

	/// <summary>
	/// Returns every active unit to its pool and resets it, then resets towers and camps and sends
	/// each an idle FSM message, leaving the pools filled for the next round.
	/// </summary>
	public void ResetObjectManager()
	{
		for (int e = 0; e < m_activeEnemyUnitList.Count; e++)
		{
			// _AddUnitPool also hides the unit, so each one is both pooled and hidden before its
			// data is reset.
			_AddUnitPool(m_activeEnemyUnitList[e].objectTypeId, m_activeEnemyUnitList[e]);
			m_activeEnemyUnitList[e].ResetData();
		}
		for (int p = 0; p < m_activePlayerUnitList.Count; p++)
		{
			_AddUnitPool(m_activePlayerUnitList[p].objectTypeId, m_activePlayerUnitList[p]);
			m_activePlayerUnitList[p].ResetData();
		}
		m_activeEnemyUnitList.Clear();
		m_activePlayerUnitList.Clear();
		m_activeFlagUnitList.Clear();

		// The front units are cleared by hand because the lists were emptied without going through
		// DeactiveUnit.
		m_firstPlayerUnit = null;
		m_firstEnemyUnit = null;

		SetStartBuilding(false);
		UnitObject.ResetRespawnCount();

		for (int v = 0; v < m_towerObjects.Length; v++)
		{
			m_towerObjects[v].ResetData();
			CFSM.SendFSMMessage(m_towerObjects[v], FSM_INPUT.FSM_INPUT_ID_IDLE, 0f);
		}

		m_playerBaseCamp.ResetData();
		m_enemyBaseCamp.ResetData();
		CFSM.SendFSMMessage(m_playerBaseCamp, FSM_INPUT.FSM_INPUT_ID_IDLE, 0f);
		CFSM.SendFSMMessage(m_enemyBaseCamp, FSM_INPUT.FSM_INPUT_ID_IDLE, 0f);
	}

	/// <summary>
	/// Tops up the pool for an object ID to createCnt hidden copies and returns the last one made.
	/// Example: with 5 in the pool and createCnt 20, it makes 15; with 20 already pooled, it makes
	/// none and returns null.
	/// </summary>
	private UnitObject _CreateUnitObject(int objectID, Unit unitItem, int createCnt = 1)
	{
		UnitObject unitObject = null;
		if (m_unitPool.ContainsKey(objectID))
		{
			createCnt -= m_unitPool[objectID].Count;
		}

		for (int v = 0; v < createCnt; v++)
		{
			unitObject = UnitObject.CreateUnitObject(objectID, unitItem, false);
			if (unitObject != null)
			{
				// New units are parented under this manager and hidden in the pool before anything
				// uses them.
				unitObject.transform.parent = base.transform;
				_AddUnitPool(objectID, unitObject);
			}
		}
		return unitObject;

	}

	#region 미션 확인

	/// <summary>
	/// Outside PVP it only acts on Capture stages: it counts towers held by the player, shows the
	/// count, and wins when the UI check accepts it. In PVP it counts both camps' towers.
	/// </summary>
	public void CheckCaptureWin(bool isTimeOver = false)
	{
		if (StageManager.Instance.isPVP == false)
		{
			if (Stage.selectStageData.vConditionType != StageData.VConditionType.Capture)
				return;
			int capturedTowerCount = 0;
			for (int v = 0; v < m_towerObjects.Length; v++)
			{
				if (m_towerObjects[v].currentCamp == TObject.CampType.Player)
				{
					capturedTowerCount++;
				}
			}

			IngameUIManager.Instance.SetTowerCaptureCount(capturedTowerCount);
			if (IngameUIManager.Instance.CheckTowerCaptureCount(capturedTowerCount))
			{
				StageManager.Instance.Win();
			}
		}
		else
		{
			int p_tCCount = 0;
			int e_tCCount = 0;

			for (int v = 0; v < m_towerObjects.Length; v++)
			{
				if (m_towerObjects[v].currentCamp == TObject.CampType.Player)
				{
					p_tCCount++;
				}
				else if (m_towerObjects[v].currentCamp == TObject.CampType.Enemy)
				{
					e_tCCount++;
				}
			}

			// At time over the larger tower count decides. Example: 2 player towers against 1
			// enemy tower is a win, 1 against 1 is a draw.
			if (true == isTimeOver)
			{
				if (p_tCCount > e_tCCount)
				{
					StageManager.Instance.Win();
				}
				else if (p_tCCount < e_tCCount)
				{
					StageManager.Instance.Lose();
				}
				else
				{
					StageManager.Instance.Draw();
				}
			}
			else
			{
				// Before time over a camp wins only by holding at least towerCnt towers; otherwise
				// nothing happens.
				if (p_tCCount >= Stage.selectStageData.towerCnt)
				{
					StageManager.Instance.Win();
				}
				else if (e_tCCount >= Stage.selectStageData.towerCnt)
				{
					StageManager.Instance.Lose();
				}
			}
		}
	}

	public bool isNpcLive
	{
		get
		{
			return m_isNpcLive;
		}
	}

	public void CheckNpcLive()
	{
		// The cached value is false when there is no NPC unit or when it is no longer live.
		m_isNpcLive = Instance.npcUnit != null && Instance.npcUnit.isLive;
	}
	#endregion
	#region item creator

	/// <summary>
	/// Creates pooled item objects for one PVP slot item: five for FireBall and one for any other
	/// type. Each is parented here and hidden in m_itemPool under the item's type, and the last one
	/// made is returned.
	/// </summary>
	private ItemObject _CreateActiveObject(Item activeItem)
	{
		ItemObject activeItemObject = null;

		ItemObject.ItemType type = (ItemObject.ItemType)activeItem.itemId;

		int createItemCount = type == ItemObject.ItemType.FireBall ? 5 : 1;

		for (int i = 0; i < createItemCount; i++)
		{
			if (m_itemPool.ContainsKey(activeItem.itemId) == false)
			{
				activeItemObject = ItemObject.CreateItemObject(activeItem);

				if (activeItemObject != null)
				{
					activeItemObject.transform.parent = base.transform;
				}
			}
			else
			{
				activeItemObject = ItemObject.CreateItemObject(activeItem);
				if (activeItemObject != null)
				{
					activeItemObject.transform.parent = base.transform;
				}
			}

			if (activeItemObject != null)
			{
				_AddItemPool((int)type, activeItemObject);
			}
		}
		return activeItemObject;
	}

	/// <summary>
	/// Same as _CreateActiveObject but counts by type: five FireBall, one Nuclear, two WindStorm.
	/// Any other type creates nothing and returns null.
	/// </summary>
	private ItemObject _CreateActiveObjects(Item activeItem)
	{
		ItemObject activeItemObject = null;

		ItemObject.ItemType type = (ItemObject.ItemType)activeItem.itemId;
		int createItemCount = 0;

		switch (type)
		{
			case ItemObject.ItemType.FireBall:
				createItemCount = 5;
				break;
			case ItemObject.ItemType.Nuclear:
				createItemCount = 1;
				break;
			case ItemObject.ItemType.WindStorm:
				// Two storms let one be shown against each camp at once, since the delay
				// coroutines skip a storm that is already assigned.
				createItemCount = 2;
				break;
		}

		for (int i = 0; i < createItemCount; i++)
		{
			if (m_itemPool.ContainsKey(activeItem.itemId) == false)
			{
				activeItemObject = ItemObject.CreateItemObject(activeItem);

				if (activeItemObject != null)
				{
					activeItemObject.transform.parent = base.transform;
				}
			}
			else
			{
				activeItemObject = ItemObject.CreateItemObject(activeItem);
				if (activeItemObject != null)
				{
					activeItemObject.transform.parent = base.transform;
				}
			}

			if (activeItemObject != null)
			{
				_AddItemPool((int)type, activeItemObject);
			}
		}
		return activeItemObject;
	}

	#endregion

	/// <summary>
	/// Only empties the pools and the two camp lists; the objects themselves and the flag unit list
	/// are left as they are.
	/// </summary>
	public void Claer()
	{
		m_itemPool.Clear();
		m_unitPool.Clear();
		m_activeEnemyUnitList.Clear();
		m_activePlayerUnitList.Clear();
	}

	/// <summary>
	/// Hides the unit and files it under objectId. A null unit is ignored, and the Contains check
	/// keeps a unit from being pooled twice.
	/// </summary>
	private void _AddUnitPool(int objectId, UnitObject unitObject)
	{
		if (unitObject != null)
		{
			unitObject.HideObject();

			if (m_unitPool.ContainsKey(objectId) == false)
			{
				m_unitPool.Add(objectId, new List<UnitObject>());
			}

			if (m_unitPool[objectId].Contains(unitObject) == false)
			{
				m_unitPool[objectId].Add(unitObject);
			}
		}
	}

	/// <summary>
	/// Same pattern as _AddUnitPool for items: hides the item and adds it once under itemID.
	/// </summary>
	private void _AddItemPool(int itemID, ItemObject itemObject)
	{
		if (itemObject != null)
		{
			itemObject.HideItem();

			if (m_itemPool.ContainsKey(itemID) == false)
			{
				m_itemPool.Add(itemID, new List<ItemObject>());
			}

			if (m_itemPool[itemID].Contains(itemObject) == false)
			{
				m_itemPool[itemID].Add(itemObject);
			}
		}
	}

	/// <summary>
	/// Takes a pooled unit, creating one when isCreate allows, and puts it on the field for
	/// baseCamp's camp at the unit item's level, then raises OnRespawnUnit.
	/// </summary>
	public UnitObject RespawnUnit(TObject baseCamp, Unit unitItem, bool isCreate = true)
	{
		UnitObject unit = GetDeactiveUnit(unitItem, isCreate);

		// The camp must be set before ActiveUnit, which picks the player or enemy list from
		// currentCamp.
		unit.SetCampType(baseCamp.currentCamp);

		ActiveUnit(unit);
		unit.ChangeStatusLv(unitItem.level);
		unit.Respawn(baseCamp);

		if (OnRespawnUnit != null)
		{
			OnRespawnUnit(unit);
		}

		return unit;
	}

	/// <summary>
	/// Same as the first overload but passes unitXPos to Respawn so the unit appears at that x
	/// instead of the camp's default spot.
	/// </summary>
	public UnitObject RespawnUnit(TObject baseCamp, Unit unitItem, float unitXPos, bool isCreate = true)
	{
		UnitObject unit = GetDeactiveUnit(unitItem, isCreate);
		unit.SetCampType (baseCamp.currentCamp);
		ActiveUnit (unit);
		unit.ChangeStatusLv (unitItem.level);
		unit.Respawn (baseCamp, unitXPos);
		if (OnRespawnUnit != null)
			OnRespawnUnit (unit);
		return unit;
	}

	/// <summary>
	/// Builds the unit from ID and level alone. The unit is only set up when one was found, and the
	/// event fires with whatever came back.
	/// </summary>
	public UnitObject RespawnUnit(TObject baseCamp, int unitId, int unitLv, int unitHp, bool isCreate = true)
	{
		UnitObject unit = GetDeactiveUnit(unitId, unitId, unitLv, isCreate);
		if (unit)
		{
			unit.SetCampType(baseCamp.currentCamp);
			ActiveUnit(unit);
			unit.ChangeStatusLv(unitLv);
			unit.Respawn(baseCamp);
			// A positive unitHp replaces the hit points Respawn gave the unit; zero or less keeps
			// them.
			if (unitHp > 0)
			{
				unit.unitObjData.SetCurrentHitPoint(unitHp);
			}
		}
		if (OnRespawnUnit != null)
		{
			OnRespawnUnit(unit);
		}

		return unit;

	}

	// 전장에 없는 객체 꺼내옴
	public UnitObject GetDeactiveUnit(int objectId, int unitId, int unitLv, bool isCreate = true)
	{
		// objectId is not used; the lookup goes through the new Unit's objectID.
		Unit unitItem = new Unit(-1, unitId, unitLv);
		return GetDeactiveUnit(unitItem, isCreate);
	}

	/// <summary>
	/// Returns the first pooled unit for this object ID without removing it; ActiveUnit does the
	/// removal. Two calls without ActiveUnit in between give the same unit. An empty pool makes one
	/// copy when isCreate is true and returns null otherwise.
	/// </summary>
	public UnitObject GetDeactiveUnit(Unit unitItem, bool isCreate = true)
	{
		if (m_unitPool.ContainsKey(unitItem.objectID) == false)
		{
			// Adding an empty list first lets the lookup below run even for an ID never pooled.
			m_unitPool.Add(unitItem.objectID, new List<UnitObject>());
		}

		List<UnitObject> realUnitList = m_unitPool[unitItem.objectID];
		if (realUnitList.Count > 0)
		{
			return realUnitList[0];
		}
		else if (isCreate)
		{
			return _CreateUnitObject(unitItem.objectID, unitItem);
		}

		return null;
	}

	/// <summary>
	/// Moves a pooled unit onto the field: into the enemy or player list by its camp, also into the
	/// flag list when its type is Special, out of the pool, and then active.
	/// </summary>
	public void ActiveUnit(UnitObject unit)
	{
		if (unit.currentCamp == TObject.CampType.Enemy)
		{
			m_activeEnemyUnitList.Add(unit);
		}
		else
		{
			m_activePlayerUnitList.Add(unit);
		}

		if (unit.unitItem.unitData.unitType == UnitType.Special)
		{
			m_activeFlagUnitList.Add(unit);
		}

		// Indexes the pool by objectTypeId, so a pool list must already exist under that key.
		m_unitPool[unit.objectTypeId].Remove(unit);
		unit.SetActive(true);
	}

	/// <summary>
	/// Reverse of ActiveUnit: takes the unit out of every active list, drops it as NPC or front
	/// unit where it held that role, and pools and hides it under objectTypeId.
	/// </summary>
	public void DeactiveUnit(UnitObject unit)
	{
		int t = unit.unitItem.objectID;
		if(Instance.npcUnit == unit)
		{
			Instance.npcUnit = null;
		}

		if (m_activeEnemyUnitList.Contains(unit))
		{
			m_activeEnemyUnitList.Remove(unit);
		}
		else if (m_activePlayerUnitList.Contains(unit))
		{
			m_activePlayerUnitList.Remove(unit);
		}
		if (m_activeFlagUnitList.Contains(unit))
		{
			m_activeFlagUnitList.Remove(unit);
		}

		if (unit == m_firstPlayerUnit)
		{
			m_firstPlayerUnit = null;
		}

		if (unit == m_firstEnemyUnit)
		{
			m_firstEnemyUnit = null;
		}

		_AddUnitPool(unit.objectTypeId, unit);
	}

	// 제일 선두에 있는 유닛 찾기
	public void UpdateFirstUnit()
	{
		// Both front units are cleared first, so an empty list leaves its front unit null.
		m_firstPlayerUnit = null;
		m_firstEnemyUnit = null;

		// Live units come before dead ones; among live player units the larger rightXPos comes
		// first. Example: live units at right edges 4 and 7 and a dead one sort as 7, 4, dead.
		m_activePlayerUnitList.Sort((UnitObject x, UnitObject y) =>
		{
			if (x.isLive && y.isLive)
			{
				if (x.rightXPos < y.rightXPos)
				{
					return 1;
				}
				else if (x.rightXPos > y.rightXPos)
				{
					return -1;
				}
				return 0;
			}
			else if (x.isLive)
			{
				return -1;
			}
			else if (y.isLive)
			{
				return 1;
			}
			return 0;
		});

		if (m_activePlayerUnitList.Count > 0)
		{
			m_firstPlayerUnit = m_activePlayerUnitList[0];
		}

		// Mirror of the player sort: live enemy units first, smallest leftXPos first, since
		// enemies advance toward lower x.
		m_activeEnemyUnitList.Sort((UnitObject x, UnitObject y) =>
		{
			if (x.isLive && y.isLive)
			{
				if (x.leftXPos < y.leftXPos)
				{
					return -1;
				}
				else if (x.leftXPos > y.leftXPos)
				{
					return 1;
				}
				return 0;
			}
			else if (x.isLive)
			{
				return -1;
			}
			else if (y.isLive)
			{
				return 1;
			}
			return 0;
		});

		if (m_activeEnemyUnitList.Count > 0)
		{
			m_firstEnemyUnit = m_activeEnemyUnitList[0];
		}
	}

	// 조건에 적합한 유닛 검색
	public TObject GetTargetUnit(TObject ownerObject, EKTargetInfo targetInfo)
	{
		// Picks one target for ownerObject from the camp targetInfo names, walking that camp's
		// active list front-most first, and falls back to the camp's base when no unit qualifies
		// and the owner can act on it.
		TObject.CampType campType = TObject.CampType.None;
		TObject target = null;

		// The front units are re-sorted only when one of them has died, so the lists keep their
		// last order otherwise.
		if ((m_firstEnemyUnit != null && !m_firstEnemyUnit.isLive) || (m_firstPlayerUnit != null && !m_firstPlayerUnit.isLive))
		{
			UpdateFirstUnit();
		}

		// Self returns the owner at once, skipping the search and the base camp fallback.
		if (targetInfo.targetGroup == EKTargetGroup.Self)
		{
			campType = ownerObject.currentCamp;
			target = ownerObject;
			return target;
		}
		else if ((ownerObject.currentCamp == TObject.CampType.Player && targetInfo.targetGroup == EKTargetGroup.Enemy) || (ownerObject.currentCamp == TObject.CampType.Enemy && targetInfo.targetGroup == EKTargetGroup.Ally))
		{
			// A player's Enemy and an enemy's Ally both mean the enemy camp; every other pairing
			// searches the player camp.
			campType = TObject.CampType.Enemy;
		}
		else
		{
			campType = TObject.CampType.Player;
		}

		// checkHostile changes the stop rules: hostile searches stop at a defending unit or at the
		// first unit the owner cannot act on but isUnitFoward reports, while friendly searches
		// stop at the first such unit isUnitFoward does not report.
		bool checkHostile = targetInfo.targetGroup == EKTargetGroup.Enemy;

		List<UnitObject> targetField = new List<UnitObject>();
		TObject baseCamp;

		if (campType == TObject.CampType.Player)
		{
			targetField = activePlayerUnitList;
			baseCamp = playerBaseCamp;
		}
		else
		{
			targetField = activeEnemyUnitList;
			baseCamp = enemyBaseCamp;
		}

		switch (targetInfo.targetType)
		{
			// Foward takes the first unit in list order the owner can act on.
			case EKTargetType.Foward:
				for (int p = 0; p < targetField.Count; p++)
				{
					// A hostile unit in the defense FSM state ends the walk: it becomes the target
					// if reachable, and no unit behind it is considered.
					if (checkHostile && targetField[p].currFSMMsg.m_nInputID == FSM_INPUT.FSM_INPUT_ID_DEFENSE)
					{
						if (ownerObject.AvailableAction(targetField[p], targetInfo))
						{
							target = targetField[p];
						}
						break;
					}

					if (ownerObject.AvailableAction(targetField[p], targetInfo))
					{
						target = targetField[p];
						break;
					}
					else if (checkHostile && ownerObject.isUnitFoward(targetField[p]))
					{
						break;
					}
					else if (!checkHostile && !ownerObject.isUnitFoward(targetField[p]))
					{
						break;
					}
				}
				break;

			// Boss keeps the first reachable unit but switches to and stops at a reachable hero
			// whose isBoss is set.
			case EKTargetType.Boss:
				for (int p = 0; p < targetField.Count; p++)
				{
					if (checkHostile && targetField[p].currFSMMsg.m_nInputID == FSM_INPUT.FSM_INPUT_ID_DEFENSE)
					{
						if (target == null && ownerObject.AvailableAction(targetField[p], targetInfo))
						{
							target = targetField[p];
						}
						break;
					}

					if (ownerObject.AvailableAction(targetField[p], targetInfo))
					{
						if (targetField[p].objType == TObject.ObjectType.Hero && targetField[p].isBoss)
						{
							target = targetField[p];
							break;
						}
						else if (target == null)
						{
							target = targetField[p];
						}
					}
					else if (checkHostile && ownerObject.isUnitFoward(targetField[p]))
					{
						break;
					}
					else if (!checkHostile && !ownerObject.isUnitFoward(targetField[p]))
					{
						break;
					}
				}
				break;

			// Back keeps overwriting the target with each reachable unit until a stop rule fires,
			// so it returns the last reachable one walked.
			case EKTargetType.Back:
				for (int p = 0; p < targetField.Count; p++)
				{
					if (checkHostile && targetField[p].currFSMMsg.m_nInputID == FSM_INPUT.FSM_INPUT_ID_DEFENSE)
					{
						if (ownerObject.AvailableAction(targetField[p], targetInfo))
						{
							target = targetField[p];
						}
						break;
					}

					if (ownerObject.AvailableAction(targetField[p], targetInfo))
					{
						target = targetField[p];
					}
					else if (checkHostile && ownerObject.isUnitFoward(targetField[p]))
					{
						break;
					}
					else if (!checkHostile && !ownerObject.isUnitFoward(targetField[p]))
					{
						break;
					}
				}
				break;

			// Week keeps the reachable unit with the lowest remainHPPercent. Example: reachable
			// units at 80 and 35 percent give the 35 percent one.
			case EKTargetType.Week:
				for (int p = 0; p < targetField.Count; p++)
				{
					if (checkHostile && targetField[p].currFSMMsg.m_nInputID == FSM_INPUT.FSM_INPUT_ID_DEFENSE)
					{
						if (target == null && ownerObject.AvailableAction(targetField[p], targetInfo))
						{
							target = targetField[p];
						}
						break;
					}

					if (ownerObject.AvailableAction(targetField[p], targetInfo))
					{
						if (target == null)
						{
							target = targetField[p];
						}
						else if (target.objectData.remainHPPercent > targetField[p].objectData.remainHPPercent)
						{
							target = targetField[p];
						}
					}
					else if (checkHostile && ownerObject.isUnitFoward(targetField[p]))
					{
						break;
					}
					else if (!checkHostile && !ownerObject.isUnitFoward(targetField[p]))
					{
						break;
					}
				}
				break;

			// All just takes the list's first unit without any reach check.
			case EKTargetType.All:
				if (targetField.Count > 0)
				{
					target = targetField[0];
				}
				break;
		}

		// 타겟이 없으면 최종 거점으로
		if (target == null && ownerObject.AvailableAction(baseCamp, targetInfo))
		{
			// The base camp is only used when no unit was found and the owner can act on it.
			target = baseCamp;
		}
		return target;
	}

	/// <summary>
	/// Gives the nearest thing for the given camp to hit: the opposing front unit, or the opposing
	/// base camp while it is live and there is no front unit or that unit is at or behind the
	/// camp's x.
	/// </summary>
	public TObject GetFirstEnemyUnit(TObject.CampType ownerCampType)
	{
		TObject targetObject = null;

		if (ownerCampType == TObject.CampType.Player)
		{
			targetObject = m_firstEnemyUnit;

			if (m_enemyBaseCamp.isLive)
			{
				if (targetObject == null || targetObject.leftXPos >= m_enemyBaseCamp.cachedTransform.position.x)
				{
					targetObject = m_enemyBaseCamp;
				}
			}
		}
		else
		{
			targetObject = m_firstPlayerUnit;

			if (m_playerBaseCamp.isLive)
			{
				if (targetObject == null || targetObject.rightXPos <= m_playerBaseCamp.cachedTransform.position.x)
				{
					targetObject = m_playerBaseCamp;
				}
			}
		}
		return targetObject;
	}

	// 주어진 위치와 영역에 조건에 부합하는 타겟 검색
	public List<TObject> GetAreaInUnits(TObject owner, Vector3 targetPosition, EKTargetInfo targetInfo)
	{
		// Collects targets overlapping an area of width targetInfo.area centred on
		// targetPosition.x. The camp is chosen the same way as in GetTargetUnit, but Self searches
		// the owner's camp instead of returning the owner.
		TObject.CampType campType = TObject.CampType.None;

		if (targetInfo.targetGroup == EKTargetGroup.Self)
		{
			campType = owner.currentCamp;
		}
		else if ((owner.currentCamp == TObject.CampType.Player && targetInfo.targetGroup == EKTargetGroup.Enemy) || (owner.currentCamp == TObject.CampType.Enemy && targetInfo.targetGroup == EKTargetGroup.Ally))
		{
			campType = TObject.CampType.Enemy;
		}
		else
		{
			campType = TObject.CampType.Player;
		}

		List<TObject> targetList = new List<TObject>();
		List<UnitObject> targetField = new List<UnitObject>();
		TObject baseCamp;
		bool isEnemey = targetInfo.targetGroup == EKTargetGroup.Enemy;
		bool foundCub = false;
		float checkXPos = targetPosition.x;

		if (campType == TObject.CampType.Player)
		{
			targetField = activePlayerUnitList;
			baseCamp = playerBaseCamp;
		}
		else
		{
			targetField = activeEnemyUnitList;
			baseCamp = enemyBaseCamp;
		}

		// Non-All searches add live units in the area; a defending unit in the area is added and
		// then ends the search, and the base camp is then left out.
		if (targetInfo.targetType != EKTargetType.All)
		{
			for (int p = 0; p < targetField.Count; p++)
			{
				if (targetField[p].isLive && CheckAreaInUnit(targetField[p], targetInfo.area, checkXPos))
				{
					targetList.Add(targetField[p]);

					if (targetField[p].currFSMMsg.m_nInputID == FSM_INPUT.FSM_INPUT_ID_DEFENSE)
					{
						foundCub = true;
						break;
					}
				}
			}

			if (foundCub == false && baseCamp.isLive && CheckAreaInUnit(baseCamp, targetInfo.area, checkXPos))
			{
				targetList.Add(baseCamp);
			}
		}
		else
		{
			// All adds every active unit of the camp with no live or area check; the base camp is
			// added only for enemy-group searches when it is live and in the area.
			for (int p = 0; p < targetField.Count; p++)
			{
				targetList.Add(targetField[p]);
			}

			if (isEnemey && baseCamp.isLive && CheckAreaInUnit(baseCamp, targetInfo.area, checkXPos))
			{
				targetList.Add(baseCamp);
			}
		}
		return targetList;
	}



	/// <summary>
	/// Area search by camp and width. A defending summon in the list empties the results and stops
	/// the walk, so it alone shields its camp, the base camp included.
	/// </summary>
	public List<TObject> GetAreaInUnits(TObject.CampType campType, float areaRange, float hitXPos)
	{
		List<TObject> targetList = new List<TObject>();
		List<UnitObject> targetField = campType == TObject.CampType.Player ? m_activePlayerUnitList : m_activeEnemyUnitList;
		TObject baseCamp = campType == TObject.CampType.Player ? m_playerBaseCamp : m_enemyBaseCamp;
		bool summonLock = false;
		for (int p = 0; p < targetField.Count; p++)
		{
			// The check sits before the area test, so a defending summon anywhere in the list
			// blocks the hit, even outside the area.
			if (targetField[p] is SummonUnitObject && targetField[p].currentCamp == campType && targetField[p].currFSMMsg.m_nInputID == FSM_INPUT.FSM_INPUT_ID_DEFENSE)
			{
				summonLock = true;
				targetList.Clear();
				break;
			}

			if (targetField[p].isLive && CheckAreaInUnit(targetField[p], areaRange, hitXPos))
			{
				targetList.Add(targetField[p]);
			}
		}

		if (summonLock == false && baseCamp.isLive && CheckAreaInUnit(baseCamp, areaRange, hitXPos))
		{
			targetList.Add(baseCamp);
		}
		return targetList;
	}

	/// <summary>
	/// Open-interval overlap test. Example: hit at 10 with range 4 covers 8 to 12; a unit spanning
	/// 11 to 13 overlaps, but one spanning 12 to 14 does not, since edges that only touch are
	/// excluded.
	/// </summary>
	private bool CheckAreaInUnit(TObject tObject, float areaRange, float hitXPos)
	{
		return hitXPos - areaRange / 2f < tObject.rightXPos && hitXPos + areaRange / 2f > tObject.leftXPos;
	}

	// 주어진 유닛 기준으로 타워 최우선 타겟 검색
	public TowerObject GetTargetIncludingTower(TObject flagMan)
	{
		// Returns the next tower ahead of flagMan not held by a rider of its own camp, or null
		// when none is left.
		TowerObject towerObject = null;

		if (flagMan.currentCamp != TObject.CampType.Enemy)
		{
			// Towers are stored left to right, so a non-enemy unit scans upward for the first
			// tower at or right of its x.
			for (int i = 0; i < towerObjects.Length; i++)
			{
				if (towerObjects[i].rider == null || towerObjects[i].rider.currentCamp != flagMan.currentCamp)
				{
					if (flagMan.cachedTransform.position.x <= towerObjects[i].cachedTransform.position.x)
					{
						towerObject = towerObjects[i];
						break;
					}
				}
			}
		}
		else
		{
			// An enemy unit scans downward for the first tower at or left of its x.
			for (int k = towerObjects.Length - 1; k >= 0; k--)
			{
				if (towerObjects[k].rider == null || towerObjects[k].rider.currentCamp != flagMan.currentCamp)
				{
					if (flagMan.cachedTransform.position.x >= towerObjects[k].cachedTransform.position.x)
					{
						towerObject = towerObjects[k];
						break;
					}
				}
			}
		}
		return towerObject;
	}

	public void ReTargetFlagMan()
	{
		for (int v = 0; v < m_activeFlagUnitList.Count; v++)
		{
			m_activeFlagUnitList[v].GetTargetTower();
		}
	}
	#region summon

	/// <summary>
	/// Respawns the equipped summon slot unit from the given camp, creating it if the pool is
	/// empty.
	/// </summary>
	public void SummonUnit(BaseCampObject baseCampObject)
	{
		RespawnUnit(baseCampObject, User.myInfo.equipSlot.summonSlot, true);

	}
	/// <summary>
	/// For a Summon attribute, respawns each unit its reinforcement level gives, through the
	/// owner's base camp, just behind the owner, then plays the summon particle and sound at the
	/// owner.
	/// </summary>
	public void SummonSkill(UnitObject owner, EKSkillDataWrapper.AttributeWrapper attribute)
	{
		if (attribute.actionType != EKActionType.Summon)
			return;

		TObject fromObj;
		Vector3 ownerPos = owner.cachedTransform.position;


		if (owner.currentCamp == TObject.CampType.Player)
		{
			fromObj = playerBaseCamp;
		}
		else
		{
			fromObj = enemyBaseCamp;
		}

		if (attribute.actionType == EKActionType.Summon)
		{
			List<int> summonUnitIds = attribute.attribute.GetSummonId(attribute.reinforcement);
			for (int i = 0; i < summonUnitIds.Count; i++)
			{
				float spawnPosX = fromObj.cachedTransform.position.x;

				if (fromObj.currentCamp == TObject.CampType.Player)
				{
					// Player summons step 0.5 to the left per unit, enemy summons to the right.
					// Example: a player owner at x 10 summoning three gives 10, 9.5 and 9.
					spawnPosX = ownerPos.x + i * -0.5f;
				}
				else
				{
					spawnPosX = ownerPos.x + i * 0.5f;
				}

				RespawnUnit(fromObj, new Unit(-1, summonUnitIds[i], owner.unitItem.level), spawnPosX);
			}
		}

		if (m_chaSummon)
		{
			// The particle and sound play even when the attribute listed no unit IDs.
			ownerPos.y = 3f;

			SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.friend_summon.ToString());

			m_chaSummon.transform.position = ownerPos;
			m_chaSummon.Play();
		}
	}

	/// <summary>
	/// Respawns the player's hero from the player camp and plays the summon particle there. When
	/// isControll is true the camera and HP UI follow it and it is set to manual control; otherwise
	/// it runs on auto.
	/// </summary>
	public UnitObject SummonPlayerHero(bool isControll = true)
	{
		UnitObject hero = null;

		if (User.myInfo.heroSlot != null)
		{
			hero = RespawnUnit(playerBaseCamp, User.myInfo.heroSlot);

			Vector3 t = playerBaseCamp.cachedTransform.position;
			if (m_chaSummon)
			{
				t.y = 3f;
				m_chaSummon.transform.position = t;
				m_chaSummon.Play();
			}

			// playerHero is only updated when the respawned unit is a HeroObject; the unit is
			// returned either way.
			if (hero is HeroObject)
			{
				playerHero = (HeroObject)hero;

				playerHero.ShowHeroEffect();

				if (isControll)
				{
					CameraManObject.Instance.SetControllerHero(playerHero);
					playerHero.SetAuto(false);
					IngameUIManager.Instance.SetHeroHPUI(playerHero);
				}
				else
				{
					playerHero.SetAuto(true);
				}
			}
		}

		return hero;
	}

	/// <summary>
	/// Respawns the stored PVP opponent's hero from the enemy camp on auto; before PVPInit has
	/// stored m_enemy it returns null.
	/// </summary>
	public UnitObject SummonEnemyHero()
	{
		UnitObject hero = null;

		if (m_enemy != null && m_enemy.heroSlot)
		{
			hero = RespawnUnit(enemyBaseCamp, m_enemy.heroSlot);

			Vector3 t = enemyBaseCamp.cachedTransform.position;
			if (m_chaSummon)
			{
				t.y = 3f;
				m_chaSummon.transform.position = t;
				m_chaSummon.Play();
			}

			if (hero is HeroObject)
			{
				emenyHero = (HeroObject)hero;

				emenyHero.ShowHeroEffect();

				emenyHero.SetAuto(true);
			}
		}

		return hero;
	}

	/// <summary>
	/// Puts the helper's units on the field spaced one unit apart behind the front-most player
	/// unit, or behind the camp when there is none; at most three are placed.
	/// </summary>
	public void AppearFriend(BaseCampObject baseCampObject)
	{
		if (User.myInfo.equipSlot.helperSlot == null)
			return;

		Vector3 position = Vector3.zero;
		if (m_firstPlayerUnit != null)
		{
			position = m_firstPlayerUnit.cachedTransform.position;
		}
		else
		{
			position = baseCampObject.cachedTransform.position;
		}

		if (m_chaSummon)
		{
			position.y = 3f;
			m_chaSummon.transform.position = position;
			m_chaSummon.Play();
		}

		int helperCreateCount = 0;
		if (User.myInfo.equipSlot.helperSlot is ProductData)
		{
			ProductData npc = (ProductData)User.myInfo.equipSlot.helperSlot;
			int[] unitIdArray = null;

			string[] stringList = npc.data.Split('/');

			if (stringList != null)
			{
				unitIdArray = new int[stringList.Length];
				for (int k = 0; k < unitIdArray.Length; k++)
				{
					unitIdArray[k] = int.Parse(stringList[k]);
				}
			}

			if (unitIdArray != null)
			{
				// Here helperCreateCount steps with k in the loop header, so spacing follows the
				// ID index. Example: front unit at x 20 on the player side gives 20, 19 and 18.
				for (int k = 0; k < unitIdArray.Length && helperCreateCount < 3; k++, helperCreateCount++)
				{
					float ownerPosX = baseCampObject.cachedTransform.position.x;

					if (baseCampObject.currentCamp == TObject.CampType.Player)
					{
						ownerPosX = position.x + helperCreateCount * -1;
					}
					else
					{
						ownerPosX = position.x + helperCreateCount * 1;
					}

					RespawnUnit(baseCampObject, new Unit(-1, unitIdArray[k], User.myInfo.level), ownerPosX);
				}
			}
		}
		else if (User.myInfo.equipSlot.helperSlot is User.FriendInfo)
		{
			User.FriendInfo friend = (User.FriendInfo)User.myInfo.equipSlot.helperSlot;
			// Empty friend slots are skipped without raising the count, so spacing follows only
			// the units placed.
			for (int k = 0; k < friend.equipSlot.unitSlots.Length && helperCreateCount < 3; k++)
			{
				if (friend.equipSlot.unitSlots[k])
				{
					float ownerPosX = baseCampObject.cachedTransform.position.x;

					if (baseCampObject.currentCamp == TObject.CampType.Player)
					{
						ownerPosX = position.x + helperCreateCount * -1;
					}
					else
					{
						ownerPosX = position.x + helperCreateCount * 1;
					}

					RespawnUnit(baseCampObject, new Unit(-1, friend.equipSlot.unitSlots[k].objectID, friend.equipSlot.unitSlots[k].level), ownerPosX);

					helperCreateCount++;
				}
			}
		}
	}

	#endregion
	#region item effect

	/// <summary>
	/// The screen effect starts only when no storm is showing yet. Restarting the named coroutine
	/// drops a pending delay for the same side, so a repeat call shows one storm.
	/// </summary>
	public void ShowWindStorm(TObject.CampType targetType)
	{
		if (null == playerWindStorm && null == enemyWindStorm)
		{
			CameraManObject.Instance.ShowScreenEffect(EffectType.WindStorm);
		}

		if (targetType == TObject.CampType.Player)
		{
			StopCoroutine("DelayShowWindStorm_Player");
			StartCoroutine("DelayShowWindStorm_Player");
		}
		else
		{
			StopCoroutine("DelayShowWindStorm_Enemy");
			StartCoroutine("DelayShowWindStorm_Enemy");
		}
	}

	/// <summary>
	/// After 0.4 seconds, shows a free pooled storm against the player camp at the enemy base
	/// camp's right edge and y 2, and records it as enemyWindStorm.
	/// </summary>
	private IEnumerator DelayShowWindStorm_Player()
	{
		TObject.CampType targetType = TObject.CampType.Player;

		yield return new WaitForSeconds(0.4f);

		Vector3 targetPosition = m_playerBaseCamp.cachedTransform.position;

		if (targetType == TObject.CampType.Enemy)
		{
			targetPosition.x = m_playerBaseCamp.leftXPos;
		}
		else
		{
			targetPosition.x = m_enemyBaseCamp.rightXPos;
		}

		targetPosition.y = 2f;

		if (m_itemPool.ContainsKey((int)ItemObject.ItemType.WindStorm) && m_itemPool[(int)ItemObject.ItemType.WindStorm] != null)
		{
			for (int i = 0; i < m_itemPool[(int)ItemObject.ItemType.WindStorm].Count; i++)
			{
				WindStormObject windStorm = (WindStormObject)m_itemPool[(int)ItemObject.ItemType.WindStorm][i];

				// A storm already recorded for either side is skipped, so the two pooled storms
				// from _CreateActiveObjects can run at once; with none free nothing is shown.
				if (windStorm != playerWindStorm && windStorm != enemyWindStorm)
				{
					windStorm.targetType = targetType;
					windStorm.ShowItem(targetPosition, targetType);

					if (targetType == TObject.CampType.Player)
					{
						enemyWindStorm = windStorm;
					}
					else
					{
						playerWindStorm = windStorm;
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Same as the player version but aimed at the enemy camp: x is the player base camp's left
	/// edge, and the storm is recorded as playerWindStorm.
	/// </summary>
	private IEnumerator DelayShowWindStorm_Enemy()
	{
		TObject.CampType targetType = TObject.CampType.Enemy;

		yield return new WaitForSeconds(0.4f);

		Vector3 targetPosition = m_playerBaseCamp.cachedTransform.position;

		if (targetType == TObject.CampType.Enemy)
		{
			targetPosition.x = m_playerBaseCamp.leftXPos;
		}
		else
		{
			targetPosition.x = m_enemyBaseCamp.rightXPos;
		}

		targetPosition.y = 2f;

		if (m_itemPool.ContainsKey((int)ItemObject.ItemType.WindStorm) && m_itemPool[(int)ItemObject.ItemType.WindStorm] != null)
		{
			for (int i = 0; i < m_itemPool[(int)ItemObject.ItemType.WindStorm].Count; i++)
			{
				WindStormObject windStorm = (WindStormObject)m_itemPool[(int)ItemObject.ItemType.WindStorm][i];

				if (windStorm != playerWindStorm && windStorm != enemyWindStorm)
				{
					windStorm.targetType = targetType;
					windStorm.ShowItem(targetPosition, targetType);

					if (targetType == TObject.CampType.Player)
					{
						enemyWindStorm = windStorm;
					}
					else
					{
						playerWindStorm = windStorm;
					}
					break;
				}
			}
		}
	}

	private IEnumerator DelayShowWindStorm(TObject.CampType targetType)
	{
		yield return new WaitForSeconds(0.4f);

		Vector3 targetPosition = m_playerBaseCamp.cachedTransform.position;

		if (targetType == TObject.CampType.Enemy)
		{
			targetPosition.x = m_playerBaseCamp.leftXPos;
		}
		else
		{
			targetPosition.x = m_enemyBaseCamp.rightXPos;
		}

		targetPosition.y = 2f;

		if (m_itemPool.ContainsKey((int)ItemObject.ItemType.WindStorm) && m_itemPool[(int)ItemObject.ItemType.WindStorm] != null)
		{
			for (int i = 0; i < m_itemPool[(int)ItemObject.ItemType.WindStorm].Count; i++)
			{
				WindStormObject windStorm = (WindStormObject)m_itemPool[(int)ItemObject.ItemType.WindStorm][i];

				if (windStorm != playerWindStorm && windStorm != enemyWindStorm)
				{
					windStorm.targetType = targetType;
					windStorm.ShowItem(targetPosition, targetType);

					if (targetType == TObject.CampType.Player)
					{
						enemyWindStorm = windStorm;
					}
					else
					{
						playerWindStorm = windStorm;
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// An Enemy call hides playerWindStorm when one is set; any other call hides enemyWindStorm if
	/// one is set.
	/// </summary>
	public void HideWindStorm(TObject.CampType targetType)
	{
		if (targetType == TObject.CampType.Enemy && playerWindStorm != null)
		{
			playerWindStorm.HideItem();
			playerWindStorm = null;
		}
		else if (enemyWindStorm != null)
		{
			enemyWindStorm.HideItem();
			enemyWindStorm = null;
		}

		// The screen effect ends only once neither storm is showing.
		if (null == playerWindStorm && null == enemyWindStorm)
		{
			CameraManObject.Instance.HideScreenEffect(EffectType.WindStorm);
		}
	}

	/// <summary>
	/// targetType names the casting camp: the default Player aims at the enemy's front unit or
	/// base. The coroutine is chosen by the target's camp, so a new cast against the same camp
	/// restarts that side's sequence.
	/// </summary>
	public void ShowFireBall(TObject.CampType targetType = TObject.CampType.Player)
	{
		TObject target = GetFirstEnemyUnit(targetType);
		if (target)
		{
			Vector3 targetPos = target.transform.position;
			targetPos.y = 2f;

			if (target.currentCamp == TObject.CampType.Player)
			{
				StopCoroutine("StartFireBallEffect_Player");
				StartCoroutine("StartFireBallEffect_Player", target);
			}
			else
			{
				StopCoroutine("StartFireBallEffect_Enemy");
				StartCoroutine("StartFireBallEffect_Enemy", target);
			}
		}
	}

	/// <summary>
	/// Shows up to five free fire balls, 0.1 seconds after the call and 0.2 seconds apart, stepping
	/// 1.2 units along the line of the target's camp.
	/// </summary>
	IEnumerator StartFireBallEffect_Player(TObject target)
	{
		Vector3 position = target.transform.position;
		position.y = 2f;

		// value is -1 for a player-camp target. Example: target at x 50 gives a start of 51, then
		// 49.8 and 48.6 for the next balls.
		int value = target.currentCamp == TObject.CampType.Player ? -1 : 1;

		position.x -= (1 * value);

		if (m_itemPool.ContainsKey((int)ItemObject.ItemType.FireBall) && m_itemPool[(int)ItemObject.ItemType.FireBall] != null)
		{
			yield return new WaitForSeconds(0.1f);

			int showCount = 0;

			for (int i = 0; i < m_itemPool[(int)ItemObject.ItemType.FireBall].Count; i++)
			{
				if (m_itemPool[(int)ItemObject.ItemType.FireBall][i] is FireBallItemObject && m_itemPool[(int)ItemObject.ItemType.FireBall][i].isShow == false)
				{
					((FireBallItemObject)m_itemPool[(int)ItemObject.ItemType.FireBall][i]).ShowItem(target, position);

					showCount++;

					position.x += (1.2f * value);
					// The break sits before the wait, so the fifth ball ends the coroutine without
					// a trailing delay.
					if (showCount >= 5)
						break;

					yield return new WaitForSeconds(0.2f);
				}
			}
		}
	}

	IEnumerator StartFireBallEffect_Enemy(TObject target)
	{
		Vector3 position = target.transform.position;
		position.y = 2f;

		int value = target.currentCamp == TObject.CampType.Player ? -1 : 1;

		position.x -= (1 * value);

		if (m_itemPool.ContainsKey((int)ItemObject.ItemType.FireBall) && m_itemPool[(int)ItemObject.ItemType.FireBall] != null)
		{
			yield return new WaitForSeconds(0.1f);

			int showCount = 0;

			for (int i = 0; i < m_itemPool[(int)ItemObject.ItemType.FireBall].Count; i++)
			{
				if (m_itemPool[(int)ItemObject.ItemType.FireBall][i] is FireBallItemObject && m_itemPool[(int)ItemObject.ItemType.FireBall][i].isShow == false)
				{
					((FireBallItemObject)m_itemPool[(int)ItemObject.ItemType.FireBall][i]).ShowItem(target, position);

					showCount++;

					position.x += (1.2f * value);

					if (showCount >= 5)
						break;

					yield return new WaitForSeconds(0.2f);
				}
			}
		}
	}

	private IEnumerator StartFireBallEffect(TObject target)
	{
		Vector3 position = target.transform.position;
		position.y = 2f;

		int value = target.currentCamp == TObject.CampType.Player ? -1 : 1;

		position.x -= (1 * value);

		if (m_itemPool.ContainsKey((int)ItemObject.ItemType.FireBall) && m_itemPool[(int)ItemObject.ItemType.FireBall] != null)
		{
			yield return new WaitForSeconds(0.1f);

			for (int i = 0; i < m_itemPool[(int)ItemObject.ItemType.FireBall].Count; i++)
			{
				if (m_itemPool[(int)ItemObject.ItemType.FireBall][i] is FireBallItemObject)
				{
					((FireBallItemObject)m_itemPool[(int)ItemObject.ItemType.FireBall][i]).ShowItem(target, position);
				}

				position.x += (1.2f * value);

				yield return new WaitForSeconds(0.2f);
			}
		}
	}

	/// <summary>
	/// Drops the first nuclear item not already shown. Each shown one passed on the way lifts the
	/// start 20 units higher and adds a second of fall time. Example: two already showing give y
	/// plus 40 and a downTime of 3.5.
	/// </summary>
	public void ShowNuclear()
	{
		if (m_itemPool.ContainsKey((int)ItemObject.ItemType.Nuclear) && m_itemPool[(int)ItemObject.ItemType.Nuclear] != null)
		{
			Vector3 position = CameraManObject.Instance.nuclearAppearRoot.position;

			float downTime = 1.5f;

			for (int i = 0; i < m_itemPool[(int)ItemObject.ItemType.Nuclear].Count; i++)
			{
				if (m_itemPool[(int)ItemObject.ItemType.Nuclear][i].isShow == false)
				{
					((NuclearItemObject)m_itemPool[(int)ItemObject.ItemType.Nuclear][i]).downTime = downTime;
					m_itemPool[(int)ItemObject.ItemType.Nuclear][i].ShowItem(position);
					break;
				}
				else
				{
					position.y += 20f;
					downTime += 1;
				}
			}
		}
	}

	/// <summary>
	/// Fades the screen, then hits a random 80 percent of all active units from both camps.
	/// </summary>
	public void HitNuclear()
	{
		IngameUIManager.Instance.ScreenFadeEffect(2.0f, 1f, true);

		UnitObject[] units = Util.ArrayConcat<UnitObject>(m_activePlayerUnitList.ToArray(), m_activeEnemyUnitList.ToArray());

		units = Util.Shuffle<UnitObject>(units);

		// The count is rounded down. Example: 7 units give 5.
		int maxCount = Mathf.FloorToInt(units.Length * 0.8f);

		for (int i = 0; i < maxCount; i++)
		{
			// Summons inside the chosen share are skipped but still use up a slot, so fewer than
			// maxCount units may be hit.
			if (!(units[i] is SummonUnitObject))
				units[i].HitNuclear();
		}
	}

	/// <summary>
	/// Applies attackAura under the "AttackAura" key to every active non-summon unit of the camp;
	/// units that come onto the field later are not given it here.
	/// </summary>
	public void ShowAttackAura(TObject.CampType targetType)
	{
		if (targetType == TObject.CampType.Player)
		{
			for (int p = 0; p < m_activePlayerUnitList.Count; p++)
			{
				//summon은 제외
				if (!(m_activePlayerUnitList[p] is SummonUnitObject))
				{
					m_activePlayerUnitList[p].ApplyStatus("AttackAura", attackAura);
				}
			}
		}
		else
		{
			for (int e = 0; e < m_activeEnemyUnitList.Count; e++)
			{
				//summon은 제외
				if (!(m_activeEnemyUnitList[e] is SummonUnitObject))
				{
					m_activeEnemyUnitList[e].ApplyStatus("AttackAura", attackAura);
				}
			}
		}
	}

	/// <summary>
	/// Removes the Atkup status by the same key from every active unit of the camp; summons never
	/// got it, and the call is made for them too.
	/// </summary>
	public void HideAttackAura(TObject.CampType targetType)
	{
		if (targetType == TObject.CampType.Player)
		{
			for (int p = 0; p < m_activePlayerUnitList.Count; p++)
			{
				m_activePlayerUnitList[p].RemoveStatus(EKUnitStatusType.Atkup, "AttackAura");
			}
		}
		else
		{
			for (int e = 0; e < m_activeEnemyUnitList.Count; e++)
			{
				m_activeEnemyUnitList[e].RemoveStatus(EKUnitStatusType.Atkup, "AttackAura");

			}
		}
	}

	/// <summary>
	/// Same pattern as the attack aura with defenseAura under the "DefenseAura" key, again skipping
	/// summons.
	/// </summary>
	public void ShowDefenceAura(TObject.CampType targetType)
	{
		if (targetType == TObject.CampType.Player)
		{
			for (int p = 0; p < m_activePlayerUnitList.Count; p++)
			{
				//summon은 제외
				if (!(m_activePlayerUnitList[p] is SummonUnitObject))
				{
					m_activePlayerUnitList[p].ApplyStatus("DefenseAura", defenseAura);
				}
			}
		}
		else
		{
			for (int e = 0; e < m_activeEnemyUnitList.Count; e++)
			{
				//summon은 제외
				if (!(m_activeEnemyUnitList[e] is SummonUnitObject))
				{
					m_activeEnemyUnitList[e].ApplyStatus("DefenseAura", defenseAura);
				}
			}
		}
	}

	/// <summary>
	/// Removal goes by the ReduceDamage status type and the "DefenseAura" key that ShowDefenceAura
	/// used.
	/// </summary>
	public void HideDefenceAura(TObject.CampType targetType)
	{
		if (targetType == TObject.CampType.Player)
		{
			for (int p = 0; p < m_activePlayerUnitList.Count; p++)
			{
				m_activePlayerUnitList[p].RemoveStatus(EKUnitStatusType.ReduceDamage, "DefenseAura");
			}
		}
		else
		{
			for (int e = 0; e < m_activeEnemyUnitList.Count; e++)
			{
				m_activeEnemyUnitList[e].RemoveStatus(EKUnitStatusType.ReduceDamage, "DefenseAura");

			}
		}
	}

	/// <summary>
	/// Unlike the auras, the blizzard status goes to every active unit of the camp, summons
	/// included.
	/// </summary>
	public void ShowBlizzard(TObject.CampType targetType)
	{
		if (targetType == TObject.CampType.Player)
		{
			for (int p = 0; p < m_activePlayerUnitList.Count; p++)
			{
				m_activePlayerUnitList[p].ApplyStatus("Blizzard", blizzard);
			}
		}
		else
		{
			for (int e = 0; e < m_activeEnemyUnitList.Count; e++)
			{
				m_activeEnemyUnitList[e].ApplyStatus("Blizzard", blizzard);
			}
		}
	}

	/// <summary>
	/// Removes the Cold status under the "Blizzard" key from every active unit of the camp.
	/// </summary>
	public void HideBlizzard(TObject.CampType targetType)
	{
		if (targetType == TObject.CampType.Player)
		{
			for (int p = 0; p < m_activePlayerUnitList.Count; p++)
			{
				m_activePlayerUnitList[p].RemoveStatus(EKUnitStatusType.Cold, "Blizzard");
			}
		}
		else
		{
			for (int e = 0; e < m_activeEnemyUnitList.Count; e++)
			{
				m_activeEnemyUnitList[e].RemoveStatus(EKUnitStatusType.Cold, "Blizzard");

			}
		}
	}

	#endregion
}
