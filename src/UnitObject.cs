/*
 * Drives one battlefield unit on a Spine model. It builds the unit from unit data, faces and moves
 * it by camp, deals normal, special and skill hits, takes damage and healing, and shows status and
 * overlay effects. CreateUnitObject picks the component type and camp, SetUnitData loads the
 * skeleton, computes stats into UnitObjectData and builds up to three weapons, and then
 * SetCampType sets layers and facing. _Init creates the child objects and _initSize places them
 * once the skeleton's bones can be read. Attacks find targets through ObjectManager and end in
 * OnDamage or OnRecovery on each target, while the state machine receives IDLE, HIT and
 * SPECIAL_ATTACK inputs from here.
 */
using UnityEngine;
using System.Collections.Generic;
using SkillSystem;
using System;

public class UnitObject : TObject {
	/// <summary>
	/// Skills this unit can cast, keyed by rune; AttatchSkill(Rune) only starts a skill whose rune
	/// is present here.
	/// </summary>
	public Dictionary<Rune, EKSkillDataWrapper> skills = new Dictionary<Rune, EKSkillDataWrapper>();
	protected Unit m_unitItem;
	/// <summary>
	/// One status handler per status type, refilled by _InitStatus; ApplyStatus and RemoveStatus
	/// ignore any type that has no entry here.
	/// </summary>
	private Dictionary<EKUnitStatusType, EKUnitStatus> mEKStatusPool = new Dictionary<EKUnitStatusType, EKUnitStatus>();
	/// <summary>
	/// Bit set of status flags: AttatchStatus ORs a flag in and ReleaseStatus clears it with AND
	/// NOT, so several flags can be set at once and setting one twice changes nothing.
	/// </summary>
	public EKUnitStatusType currentStatus;
	/// <summary>
	/// Damage taken since the last hit reaction; OnDamage adds each hit and zeroes it when it sends
	/// a HIT input to a living unit, and ResetData zeroes it too.
	/// </summary>
	protected float m_totalDamage = 0f;
	protected float m_knockbackDamage = 0f;
	/// <summary>
	/// Height of the model's top, set in _initSize from the "top" bone or the model height; the HP
	/// gauge, status message and head effects are placed from it, so it stays 0 until _initSize has
	/// run.
	/// </summary>
	protected float headYPos = 0f;
	private bool m_isBoss = false;

	public UnitHPGauge hpGauge;
	public EKUnitStatusMessage statusMessage;
	/// <summary>
	/// Time the damage voice last played, written by OnDamage.
	/// </summary>
	protected float m_hitVoicetime;

	/// <summary>
	/// Id passed to CreateUnitObject and stored as given.
	/// </summary>
	public int objectTypeId
	{
		get;
		set;
	}

	public Unit unitItem
	{
		get{ return m_unitItem; }
	}

	public PVPMapIcon mapIcon
	{
		get;
		set;
	}

	/// <summary>
	/// Casts the base object data, so it holds a value only after SetUnitData has stored a
	/// UnitObjectData through SetObjectData.
	/// </summary>
	public UnitObjectData unitObjData 
	{
		get
		{ 
			return (UnitObjectData)m_objectData;
		}
	}
	
	public virtual EKTargetInfo defaultTargetInfo {
		get{ return unitItem.unitData.defaultTargetInfo;	}
	}

	/// <summary>
	/// Both hooks start as empty lambdas so _Update and OnDamage can invoke them without a null
	/// check; add handlers rather than setting them to null.
	/// </summary>
	public System.Action OnUpdate = () => {};
	public System.Action OnHit = () => {};

	/// <summary>
	/// Move animation rate is 1 shifted by moveParam percent: moveParam 25 gives 1.25, moveParam
	/// -50 gives 0.5. ApplyAnimationSpeed uses it only while the MOVE input is current.
	/// </summary>
	public float moveAnimationSpeed
	{
		get{ return 1f + unitObjData.moveParam/100f; }
	}

	public void AttatchStatus(EKUnitStatusType status)
	{
		currentStatus = currentStatus | status;
	}

	public void ReleaseStatus(EKUnitStatusType status)
	{
		currentStatus = currentStatus & (~status);
	}

	public bool isBoss
	{
		get
		{
			return m_isBoss;
		}
		// Rebinds the HP gauge only when the value really changes, so setting the same value again
		// does no work.
		set
		{
			if (m_isBoss != value)
			{
				m_isBoss = value;
				if (hpGauge != null)
				{
					hpGauge.SetUnitObject(this);
				}
			}
		}
	}

	/// <summary>
	/// Shared by all units; each Respawn adds one and uses it to spread spawn depth, so
	/// ResetRespawnCount restarts that spread.
	/// </summary>
	protected static int s_respawnCount = 0;

	/// <summary>
	/// 초기화 메소드
	/// </summary>
	public static void ResetRespawnCount()
	{
		UnitObject.s_respawnCount = 0;
	}

	/// <summary>
	/// Clears the pool and refills it with eight new handlers, each bound to this unit by Init;
	/// whatever earlier handlers held is dropped with them.
	/// </summary>
	protected virtual void _InitStatus()
	{
		mEKStatusPool.Clear();
		mEKStatusPool.Add(EKUnitStatusType.Atkup, new EKAtkUP());
		mEKStatusPool.Add(EKUnitStatusType.ReduceDamage, new EKReduceDamage());
		mEKStatusPool.Add(EKUnitStatusType.Spdup, new EKSpdUP());
		mEKStatusPool.Add(EKUnitStatusType.Haste, new EKHaste());
		mEKStatusPool.Add(EKUnitStatusType.AttackDown, new EKAttackDown());
		mEKStatusPool.Add(EKUnitStatusType.Burn, new EKBurn());
		mEKStatusPool.Add(EKUnitStatusType.Cold, new EKCold());
		mEKStatusPool.Add(EKUnitStatusType.Slow, new EKSlow());
		foreach(EKUnitStatus status in mEKStatusPool.Values)
		{
			status.Init(this);
		}
	}

	/// <summary>
	/// Base init runs first, then the status pool, then child objects that are built only when
	/// missing, so a unit that already has a gauge or message keeps it. The object type and the
	/// state machine come last, with this unit as the machine's owner.
	/// </summary>
	protected override void _Init()
	{
		base._Init();
		_InitStatus();
		
		if( spriteEffect == null )
		{
			// The sprite effect holder starts as a child at the local origin with unit scale;
			// _initSize later moves it under the model center, and Cold draws the freeze sprite on
			// it.
			GameObject spriteEffectPrefab = new GameObject("spriteEffect");
			spriteEffectTransform = spriteEffectPrefab.transform;
			spriteEffectTransform.parent = cachedTransform;
			spriteEffectTransform.localScale = Vector3.one;
			spriteEffectTransform.localRotation = Quaternion.identity;
			spriteEffectTransform.localPosition = Vector3.zero;
			spriteEffect = spriteEffectPrefab.gameObject.AddComponent<SpriteRenderer>();

		}

		if( hpGauge == null )
		{
			// The gauge prefab is optional: if it fails to load the unit has no HP gauge, and
			// later code checks for null before using it.
			GameObject hpGauge_Item = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.None, "UI/HPGauge");
			if( hpGauge_Item )
			{
				GameObject gauge = GameObject.Instantiate(hpGauge_Item) as GameObject;
				gauge.transform.parent = cachedTransform;
				gauge.transform.localPosition = Vector3.zero;
				gauge.transform.localScale = Vector3.one;
				hpGauge = gauge.GetComponent<UnitHPGauge>();
			}
		}

		if( statusMessage == null )
		{
			GameObject statusMessagePrefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.None, "UI/StatusMessage");
			if( statusMessagePrefab )
			{
				GameObject statusMessageObject = GameObject.Instantiate(statusMessagePrefab) as GameObject;
				statusMessageObject.transform.parent = cachedTransform;
				statusMessageObject.transform.localPosition = Vector3.zero;
				statusMessageObject.transform.localScale = Vector3.one;
				statusMessage = statusMessageObject.GetComponent<EKUnitStatusMessage>();
				// The message object is given its owner right after creation.
				statusMessage.init(this);
			}
		}

		Texture2D texture = ResourcesManager.LoadAsset<Texture2D>( AssetManager.AssetBundleType.Texture, "Etc/cha_shadow");
		// The shadow sprite covers the whole texture with a centered pivot.
		shadowRenderer.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));

		m_objType = ObjectType.Unit;
		m_fsm = new CFSM_Unit();
		m_fsm.ownerObject = this;

	}
	/// <summary>
	/// The body runs once per unit, guarded by m_initBoundsInfo, and needs the skeleton loaded by
	/// SetUnitData because it looks up bones.
	/// </summary>
	public override void _initSize()
	{
		if(m_initBoundsInfo == false)
		{
			Spine.Bone centerBone = modelSkeleton.skeleton.FindBone("center");
			if (modelCenter == null)
			{
				GameObject center = new GameObject("center");
				modelCenter = center.transform;
				modelCenter.parent = modelTransform;
				modelCenter.localPosition = Vector3.zero;
				modelCenter.localScale = Vector3.one;
				if (centerBone != null)
				{
					// BoneFollower keeps the center object on the "center" bone, following its
					// position but not its rotation or z, so children placed under it track the
					// animation.
					Spine.Unity.BoneFollower follower = center.AddComponent<Spine.Unity.BoneFollower>();
					follower.skeletonRenderer = modelSkeleton;
					follower.boneName = "center";
					follower.followBoneRotation = false;
					follower.followZPosition = false;
				}
			}
			
			if(spriteEffectTransform)
			{
				spriteEffectTransform.parent = modelCenter;
				// The offset is measured from the center bone so the effect lands at half model
				// height; with no center bone it is simply half the height.
				float defaultYPos = (centerBone != null ? modelScale.y/2 - centerBone.y : modelScale.y/2);
				spriteEffectTransform.localPosition = new Vector3(0, defaultYPos, -0.01f);
				spriteEffectTransform.localScale = modelScale/2;
			}

			Spine.Bone topBone = modelSkeleton.skeleton.FindBone("top");
			// With no "top" bone the head height falls back to model height plus 0.05, so a model
			// 1.2 high gives 1.25.
			headYPos = topBone != null ? topBone.worldY : modelScale.y + 0.05f;
			if(hpGauge)
			{
				hpGauge.transform.parent = modelCenter;
				hpGauge.transform.localScale = Vector3.one;
				if (centerBone != null)
				{
					// The gauge is a child of modelCenter, so the center bone's world y is
					// subtracted to keep it at head height: head 1.5 and center 0.6 give a local y
					// of 0.9.
					hpGauge.transform.localPosition = new Vector3(0f, headYPos - centerBone.worldY ,-0.01f);
				}
				else
				{
					hpGauge.transform.localPosition = new Vector3(0f, headYPos, -0.01f);
				}
			}

			if(statusMessage)
			{
				statusMessage.transform.parent = modelCenter;
				statusMessage.transform.localScale = Vector3.one;
				if (centerBone != null)
				{
					// The message goes 0.01 above head height; this branch subtracts the center
					// bone's local y.
					statusMessage.transform.localPosition = new Vector3(0f, (headYPos - centerBone.y + 0.01f) ,-0.01f);
				}
				else
				{
					statusMessage.transform.localPosition = new Vector3(0f, headYPos + 0.01f, -0.01f);
				}
			}
			
			if(m_effectDic.ContainsKey(EffectType.AttackAura))
			{
				// Enemies get a negative x scale so the aura is mirrored to their facing;
				// ShowAttackAura sets the same values again.
				int campBias = (this.currentCamp == CampType.Player ? 1 : -1);
				m_effectDic[EffectType.AttackAura].transform.localScale = new Vector3(this.modelScale.x * 1.1f  / 1.72f * campBias, this.modelScale.x * 1.1f / 1.72f, 1);
				m_effectDic[EffectType.AttackAura].transform.localPosition = new	Vector3(0, 0, 20);
			}
			if(m_effectDic.ContainsKey(EffectType.DefenseAura))
			{
				int campBias = (this.currentCamp == CampType.Player ? 1 : -1);
				m_effectDic[EffectType.DefenseAura].transform.localScale = new Vector3(this.modelScale.x * 1.3f / 1.5f * campBias, this.modelScale.y * 1.1f / 1.92f, 1);
				m_effectDic[EffectType.DefenseAura].transform.localPosition = new Vector3(0, -0.01f, -0.1f);
			}

			// Set only after every child is placed, so later calls skip all of this.
			m_initBoundsInfo = true;
		}
	}



	#region unit create & setting

	/// <summary>
	/// Heroes get HeroObject and are always Player, summons get SummonUnitObject and are Player,
	/// special units get FlagUnitObject, and all others a plain UnitObject. For special and plain
	/// units the id picks the side: 1001 and above is Enemy, 1000 and below is Player.
	/// </summary>
	public static UnitObject CreateUnitObject(int objectId, Unit unitItem, bool isBoss = false)
	{
		GameObject go = new GameObject();
		UnitObject unitObject = null;
		CampType camp = CampType.None;

		if( unitItem is Hero )
		{
			camp = CampType.Player;
			unitObject = go.AddComponent<HeroObject>();
		}
		else
		{
			switch( unitItem.unitData.unitType )
			{
			case Lorneren.UnitType.Summon:
				unitObject = go.AddComponent<SummonUnitObject>();
				camp = CampType.Player;
				break;
			case Lorneren.UnitType.Special:
				unitObject = go.AddComponent<FlagUnitObject>();
				if( unitItem.unitData.unitID > 1000 )
				{
					camp = CampType.Enemy;
				}
				else
				{
					camp = CampType.Player;
				}
				break;
			default:
				unitObject = go.AddComponent<UnitObject>();
				if( unitItem.unitData.unitID > 1000 )
				{
					camp = CampType.Enemy;
				}
				else
				{
					camp = CampType.Player;
				}
				break;
			}
		}

		unitObject.objectTypeId = objectId;
		unitObject.isBoss = isBoss;
		// SetUnitData must run before SetCampType, because the facing change inside SetCampType
		// walks the weapons list that SetUnitData fills.
		unitObject.SetUnitData(unitItem);
		unitObject.SetCampType(camp);

		// The gauge is bound again once data and camp are set, so it reads the final state.
		if( unitObject.hpGauge != null )
		{
			unitObject.hpGauge.SetUnitObject(unitObject);
		}
		
		return unitObject;
	}

	public static UnitObject CopyUnitObject( UnitObject original )
	{
		// Instantiate clones the whole GameObject with its children and returns the UnitObject
		// component of the clone.
		UnitObject unitObject = GameObject.Instantiate(original) as UnitObject;
		return unitObject;
	}

	/// <summary>
	/// Acts only when the camp changes, so a repeated call with the same camp leaves layers and
	/// facing alone. Layers are set by name on both the root and the model; None changes layers but
	/// not facing or the sprite effect.
	/// </summary>
	public override void SetCampType( CampType campType )
	{
		if( m_currentCamp != campType )
		{
			switch( campType )
			{
			case CampType.Enemy:
				this.modelTransform.gameObject.layer = LayerMask.NameToLayer("Enemy");
				gameObject.layer = LayerMask.NameToLayer("Enemy");
				// Enemy keeps the sprite effect unrotated and Player turns it 180 degrees about y,
				// matching the two mirrored facings.
				spriteEffectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
				SetMoveDir( MoveDir.Left );
				break;
			case CampType.Player:
				this.modelTransform.gameObject.layer = LayerMask.NameToLayer("Player");
				gameObject.layer = LayerMask.NameToLayer("Player");
				spriteEffectTransform.localRotation = Quaternion.Euler(new Vector3(0, -180, 0));
				SetMoveDir( MoveDir.Right );
				break;
			case CampType.None:
				this.modelTransform.gameObject.layer = LayerMask.NameToLayer("None");
				gameObject.layer = LayerMask.NameToLayer("None");
				break;
			}
			m_currentCamp = campType;
		}
	}

	/// <summary>
	/// With different set, a call repeating the current direction returns early. Right restores
	/// scale 1; any other direction, None included, mirrors the model on x. Weapons are turned to
	/// match, and null weapon slots are skipped.
	/// </summary>
	public override void SetMoveDir( MoveDir moveDir, bool different = false )
	{
		if( different && currentMoveDir == moveDir )
			return;

		base.SetMoveDir(moveDir);
		if (moveDir == MoveDir.Right)
		{
			modelTransform.localScale = Vector3.one;
			for(int i = 0; i < weapons.Count; i++)
			{
				if( weapons[i] != null )
					weapons[i].SetDir(BulletObject.BulletDir.Right);
			}
		}
		else
		{
			modelTransform.localScale = new Vector3(-1, 1, 1);
			for(int i = 0; i < weapons.Count; i++)
			{
				if( weapons[i] != null )
					weapons[i].SetDir(BulletObject.BulletDir.Left);
			}
		}
	}

	/// <summary>
	/// Only two cases change anything: a Player with no direction faces Right, and an Enemy facing
	/// Right turns Left.
	/// </summary>
	public virtual void SetDefaultMoveDir()
	{
		if( currentCamp == CampType.Player && currentMoveDir == MoveDir.None )
			SetMoveDir( MoveDir.Right );
		else if(currentCamp == CampType.Enemy && currentMoveDir == MoveDir.Right)
			SetMoveDir( MoveDir.Left );

	}

	/// <summary>
	/// The reverse of SetDefaultMoveDir: a Player facing Right turns Left, and an Enemy with no
	/// direction faces Right.
	/// </summary>
	public virtual void SetReverseMoveDir(){
		if( currentCamp == CampType.Player && currentMoveDir == MoveDir.Right )
			SetMoveDir( MoveDir.Left );
		else if(currentCamp == CampType.Enemy && currentMoveDir == MoveDir.None)
			SetMoveDir( MoveDir.Right );
	}

	/// <summary>
	/// Determines whether this instance is move front.
	/// </summary>
	/// <returns><c>true</c> if this instance is move front; otherwise, <c>false</c>.</returns>
	public bool isMoveFront()
	{
		// Front means toward the other side: Left for Enemy, Right for every other camp, None
		// included.
		if( currentCamp == CampType.Enemy )
			return currentMoveDir == MoveDir.Left;
		else
			return currentMoveDir == MoveDir.Right;
	}

	/// <summary>
	/// UNIT 타입에 따른 기본 정보를 세팅한다.
	/// 모델은 각각 다르지만 유닛타입 별로 수치 정보를 세팅한다.
	/// 각각 단일 클래스로 수치값을 따로 조정해서 사용하고 싶을 경우도 
	/// 이 메소드를 override하여 사용하면 된다.
	/// </summary>
	/// <param name="unit">Unit.</param>
	public virtual void SetUnitData( Unit unit )
	{
		// The model loads first because everything after it reads modelSkeleton and objectData;
		// the idle loop starts on track 0 once the skin is set.
		m_unitItem = unit;
		
		SetSkeletonModel(ResourcesManager.LoadUnitAsset<GameObject>(unitItem.unitData.model, string.Format("Unit/{0}/{1}", unitItem.model, unitItem.model)));
		modelSkeleton.initialSkinName = m_unitItem.skin;
		modelSkeleton.Initialize(true);
		modelSkeleton.state.SetAnimation(0, "idle", true);
		
		UnitObjectData objData = new UnitObjectData();
		
		//hp, attack 보너스 넣자
		float _bonus = 1;
		// The unit in the first equip slot gets a 1.2 multiplier on hit points, attack and special
		// attack; the test compares references, so only that exact Unit instance qualifies.
		if(m_unitItem == User.myInfo.equipSlot.unitSlots[0]){
			_bonus = 1.2f;
		}
		
		// Cost starts from the unit type, and a type not listed stays at 0. Units with attack
		// range under 5 pay 1.4 times, then half the grade is added: Attack type, range 3, grade 3
		// gives 4 × 1.4 = 5.6, plus 1.5, for 7.1.
		float cost = 0;
		switch(m_unitItem.GetUnitType())
		{
		case Lorneren.UnitType.Attack:
			cost = 4f;
			break;
		case Lorneren.UnitType.Balance:
			cost = 5f;
			break;
		case Lorneren.UnitType.Defense:
			cost = 6f;
			break;
		case Lorneren.UnitType.Range:
			cost = 4f ;
			break;
		case Lorneren.UnitType.Special:
			cost = 6f;
			break;
		case Lorneren.UnitType.Speed:
			cost = 4f;
			break;
		case Lorneren.UnitType.Summon:
			cost = 6f;
			break;
		}

		if( m_unitItem.GetAttackRange() < 5f )
		{
			cost  *= 1.4f;
		}

		cost += m_unitItem.GetGrade() * 0.5f;
		
		// Hit points also get 1.5 in PVP, and the three scaled values are floored: 1000 base HP in
		// the first slot in PVP gives floor(1000 × 1.2 × 1.5) = 1800.
		objData.SetBaseData( unit.level,
		                    Mathf.FloorToInt(unit.GetHitPoint() * _bonus * (StageManager.Instance.isPVP ? 1.5f : 1f)), 
		                    Mathf.FloorToInt(unit.GetAttack() * _bonus), 
		                    unit.GetAttackSpeed(), 
		                    unit.GetAttackRange(), 
		                    unit.GetAttackAreaRange(), 
		                    unit.GetSpecialAttackRate(), 
		                    Mathf.FloorToInt(unit.GetSpecialAttack() * _bonus), 
		                    unit.GetSpecialAttackRange(), 
		                    unit.GetSpecialAttackAreaRange(),
		                    unit.GetMoveSpeed(),
		                    cost)
		                    ;
		SetObjectData(objData);

		// The shadow scales with unit size: size 2 gives (6 + 4) / 10 = 1.0, size 0 gives 0.6.
		shadowTransform.localScale = Vector3.one * ((6f + 2f * unit.GetSize()) / 10.0f);
		
		SetSubSkeletonModel(ResourcesManager.LoadUnitAsset<GameObject>(unitItem.unitData.model, string.Format("Unit/{0}/{1}_submodel", unitItem.unitData.model, unitItem.unitData.model)));

		// Tries three weapon prefabs, suffixed Weapon, Weapon1 and Weapon2. A missing prefab adds
		// a null slot so weapons[i] stays aligned with i; this needs weapons to be empty when the
		// loop starts.
		for( int i = 0; i < 3; i++ )
		{
			string weaponType = i == 0 ? "Weapon" : string.Format("Weapon{0}", i);
			GameObject weaponPre = ResourcesManager.LoadUnitAsset<GameObject>(unitItem.unitData.model, string.Format("Unit/{0}/{1}_{2}", unitItem.unitData.model, unitItem.unitData.model, weaponType ));
			
			if(weaponPre)
			{
				GameObject newObj = GameObject.Instantiate(weaponPre) as GameObject;
				
				if (newObj != null)
				{
					weapons.Add(newObj.GetComponent<WeaponObject>());

					if( weapons[i] != null )
					{
							// The first weapon found creates a shared parent under the model that
							// follows the "target_1" bone when the skeleton has one; later weapons
							// reuse that parent.
							if(weaponParent == null )
							{
								GameObject targetObject = new GameObject("targetObject");
								weaponParent = targetObject.transform;
								weaponParent.parent = modelTransform;
								weaponParent.localPosition = Vector3.zero;
								weaponParent.localScale = Vector3.one;
								Spine.Bone targetBone = modelSkeleton.skeleton.FindBone("target_1");
								if (targetBone != null)
								{
									Spine.Unity.BoneFollower follower = targetObject.AddComponent<Spine.Unity.BoneFollower>();
									follower.skeletonRenderer = modelSkeleton;
									follower.boneName = "target_1";
								}
							}
							weapons[i].transform.parent = weaponParent;
						weapons[i].transform.localPosition = Vector3.zero;
						weapons[i].transform.localScale = Vector3.one;
						weapons[i].init(this);
						// Slot 0 is set up from the normal attack data, and slots 1 and 2 both
						// from the special attack data.
						if( i == 0 )
						{
							weapons[i].SetAttackInfo(false, objectData.attackAreaRange, unit.GetAttackType());
							weapons[i].weaponType = unitItem.unitData.bulletType;
							weapons[i].BallisticCurve = ObjectManager.Instance.bulletGuideLines[unitItem.unitData.bulletGuideLine].bulletGuideLine;
							weapons[i].weaponSpeed = unitItem.unitData.bulletSpeed;
							weapons[i].hitSoundName  = unitItem.unitData.attackHitSound;
							weapons[i].throwSoundName  = unitItem.unitData.throwSound;
							weapons[i].hitEffectType = unitItem.unitData.attackHitEffect;
					 	}
						else
						{
							weapons[i].SetAttackInfo(true, objectData.specialAttackAreaRange, unit.GetSpecialAttackType());
							weapons[i].weaponType = unitItem.unitData.specialBulletType;
							weapons[i].BallisticCurve = ObjectManager.Instance.bulletGuideLines[unitItem.unitData.specialBulletGuideLine].bulletGuideLine;
							weapons[i].weaponSpeed = unitItem.unitData.specialBulletSpeed;
							weapons[i].hitSoundName  = unitItem.unitData.specialAttackHitSound;
							weapons[i].throwSoundName  = unitItem.unitData.specialThrowSound;
							weapons[i].hitEffectType = unitItem.unitData.specialAttackHitEffect;
						}
					}
				}
			}
			else
			{
				weapons.Add(null);
			}
		}
	}

	/// <summary>
	/// Does nothing when there is no data or the level is unchanged. It recomputes stats for the
	/// new level with the same first-slot bonus but no PVP multiplier, and rounds instead of
	/// flooring: 1000 HP at bonus 1.2 gives 1200.
	/// </summary>
	public void ChangeStatusLv(int lv)
	{
		if(unitObjData == null)
			return;
		if(unitObjData.lv == lv)
			return;

		float _bonus = 1;
		if(m_unitItem == User.myInfo.equipSlot.unitSlots[0]){
			_bonus = 1.2f;
		}

		unitObjData.SetBaseData(lv, 
		                        Mathf.RoundToInt(m_unitItem.GetHitPoint(lv) * _bonus), 
		                        Mathf.RoundToInt(m_unitItem.GetAttack(lv) * _bonus), 
		                        Mathf.RoundToInt(m_unitItem.GetSpecialAttack(lv) * _bonus),
		                        m_unitItem.GetMoveSpeed(lv)
		                        );
	}

	#endregion
	/// <summary>
	/// 리스폰시
	/// 유닛의 공통된 액션 적용
	/// </summary>
	public virtual void Respawn( TObject baseCamp )
	{
		// The spawn x is the camp's x. y is the camp's y plus depth/100, minus 0.9, plus rand/100;
		// z is depth plus (count mod 1000)/10000 plus rand/10. With depth 3, count 1234 and rand
		// 5, the y offset is 0.03 − 0.9 + 0.05 = −0.82 and z is 3 + 0.0234 + 0.5 = 3.5234.
		int _rand = Util.Rand(0, 9);
		m_defaultPosition.x = baseCamp.transform.position.x;
		m_defaultPosition.y = baseCamp.transform.position.y + unitItem.GetDepth()/100f - 0.9f + _rand/100f;
		m_defaultPosition.z = unitItem.GetDepth() + (s_respawnCount%1000)/10000f + _rand/10f;

		if( unitItem.unitData.appearVoice != SoundManager.characterSoundName.none )
		{
			// The appear voice plays only once the stage state is Ready or later, so units placed
			// before that stay silent.
			if (StageManager.Instance.currentState >= StageManager.StageState.Ready)
			{
				SoundManager.instance.PlaySound(SoundManager.SoundType.character, unitItem.unitData.appearVoice.ToString());
			}
		}

		// The unit is shown and sent to IDLE before ResetData runs. ResetData clears isBoss and
		// every status, so the stage auras below have to be applied after it.
		ShowObject(m_defaultPosition);
		
		CFSM.SendFSMMessage(this, FSM_INPUT.FSM_INPUT_ID_IDLE, 0.0f);

		ResetData();
		// While super armor holds, OnDamage sends no hit reaction unless the hit knocks back.
		this.StartSuperArmor(10f);
		
		if(baseCamp.currentCamp == CampType.Player)
		{
			SetMoveDir(MoveDir.Right);
		}
		else
		{
			SetMoveDir(MoveDir.Left);
		}

		if(baseCamp.currentCamp == CampType.Player)
		{
			// Stage-wide effects are applied to each new unit: a Player unit gets the enemy's
			// blizzard and its own side's auras, and an Enemy unit gets the player's blizzard and
			// the enemy auras.
			if(StageManager.Instance.CheckSubState(StageManager.StageSubState.EnemyBlizzard))
			{
				ApplyStatus("Blizzard", ObjectManager.Instance.blizzard);
			}
			if(StageManager.Instance.CheckSubState(StageManager.StageSubState.PlayerAttackAura))
			{
				ApplyStatus("AttackAura", ObjectManager.Instance.attackAura);
			}
			if(StageManager.Instance.CheckSubState(StageManager.StageSubState.PlayerDefenceAura))
			{
				ApplyStatus("DefenseAura", ObjectManager.Instance.defenseAura);
			}
		}
		else if(baseCamp.currentCamp == CampType.Enemy)
		{
			if(StageManager.Instance.CheckSubState(StageManager.StageSubState.PlayerBlizzard))
			{
				ApplyStatus("Blizzard", ObjectManager.Instance.blizzard);
			}
			if(StageManager.Instance.CheckSubState(StageManager.StageSubState.EnemyAttackAura))
			{
				ApplyStatus("AttackAura", ObjectManager.Instance.attackAura);
			}
			if(StageManager.Instance.CheckSubState(StageManager.StageSubState.EnemyDefenceAura))
			{
				ApplyStatus("DefenseAura", ObjectManager.Instance.defenseAura);
			}
			if( isBoss && hpGauge )
			{
				hpGauge.ShowGauge();
			}
		}

		// The counter is raised after spawning so the next unit gets the next depth offset.
		s_respawnCount++;
	}

	/// <summary>
	/// Same steps as the other Respawn, but at a given x and with no appear voice, super armor or
	/// boss gauge.
	/// </summary>
	public virtual void Respawn( TObject baseCamp, float xPos)
	{
		int _rand = Util.Rand(0, 9);
		m_defaultPosition.x = xPos;
		m_defaultPosition.y = baseCamp.transform.position.y + unitItem.GetDepth()/100f - 0.9f + _rand/100f;
		m_defaultPosition.z = unitItem.GetDepth() + (s_respawnCount%1000)/10000f + _rand/10f;

		ShowObject(m_defaultPosition);
		
		CFSM.SendFSMMessage(this, FSM_INPUT.FSM_INPUT_ID_IDLE, 0.0f);
		
		ResetData();

		if(baseCamp.currentCamp == CampType.Player)
		{
			SetMoveDir(MoveDir.Right);
		}
		else
		{
			SetMoveDir(MoveDir.Left);
		}
		
		if(baseCamp.currentCamp == CampType.Player)
		{
			if(StageManager.Instance.CheckSubState(StageManager.StageSubState.EnemyBlizzard))
			{
				ApplyStatus("Blizzard", ObjectManager.Instance.blizzard);
			}
			if(StageManager.Instance.CheckSubState(StageManager.StageSubState.PlayerAttackAura))
			{
				ApplyStatus("AttackAura", ObjectManager.Instance.attackAura);
			}
			if(StageManager.Instance.CheckSubState(StageManager.StageSubState.PlayerDefenceAura))
			{
				ApplyStatus("DefenseAura", ObjectManager.Instance.defenseAura);
			}
		}
		else if(baseCamp.currentCamp == CampType.Enemy)
		{
			if(StageManager.Instance.CheckSubState(StageManager.StageSubState.PlayerBlizzard))
			{
				ApplyStatus("Blizzard", ObjectManager.Instance.blizzard);
			}
			if(StageManager.Instance.CheckSubState(StageManager.StageSubState.EnemyAttackAura))
			{
				ApplyStatus("AttackAura", ObjectManager.Instance.attackAura);
			}
			if(StageManager.Instance.CheckSubState(StageManager.StageSubState.EnemyDefenceAura))
			{
				ApplyStatus("DefenseAura", ObjectManager.Instance.defenseAura);
			}
		}
		s_respawnCount++;
	}

	public override void ShowObject(Vector3 position) 
	{
		base.ShowObject(position);
	}

	/// <summary>
	/// Puts the unit back in its spawn state: it clears the boss flag, the damage tally, any
	/// freeze, every status and overlay effect, hides the gauge, and resets the object data last.
	/// </summary>
	public override void ResetData()
	{
		base.ResetData();

		isBoss = false;

		m_totalDamage = 0f;
		m_knockbackDamage = ((UnitObjectData)m_objectData).hitPoint * 0.5f;
		
		EndCold();
		ExitStatus();
		HideBonusMissionEffect();
		HideBacchusEffect();
		HideHeroEffect();

		if( hpGauge != null )
		{
			hpGauge.HideGauge();
		}
		
		unitObjData.ResetData();

	}

	public override void ApplyAnimationSpeed()
	{
		// Only the move animation is rescaled; other states keep the speed they already have.
		if (m_currFSMMsg.m_nInputID == FSM_INPUT.FSM_INPUT_ID_MOVE)
		{
			modelAnimationManager.SetSpeed(moveAnimationSpeed);
		}
	}

	public override bool Move()
	{
		// Distance is speed × frame time × time scale, signed by facing: speed 2, a 0.02 s frame,
		// scale 1 and facing Left give −0.04. A time scale of 0 moves nothing. Translate works in
		// local space by default.
		float movePos = ( currentMoveDir == MoveDir.Right ? 1 : -1) * unitObjData.moveSpeed * Time.deltaTime * currentTimeScale;
		cachedTransform.Translate(new Vector3(movePos, 0, 0));
		return true;
	}

	/// <summary>
	/// 유닛은 콜라이더 충돌시 밀지 말고 ai로 제어하도록 한다.
	/// </summary>
	public void Move(float move)
	{
		// Moves by exactly the given amount, with no speed, time scale or facing applied; the
		// caller supplies both sign and size.
		cachedTransform.Translate(new Vector3(move, 0, 0));
	}

	/// <summary>
	/// Strikes the current target with the normal attack. With hitCnt above 1 the attack is split
	/// by integer division, so 25 over 3 hits gives 8 each. The critical roll is made once per
	/// call.
	/// </summary>
	public override void Hit( int hitCnt = 1 )
	{
		int attackVal = unitObjData.attack;
		bool isCritical = unitObjData.critical >= Util.Rand(1, 100);
		if (hitCnt > 1)
		{
			attackVal = attackVal / hitCnt;
		}

		
		// The unit's own hit sound comes first; otherwise a camp target plays hit_camp and any
		// other target plays hit_basic.
		if( unitItem.unitData.attackHitSound != SoundManager.characterSoundName.none )
		{
			SoundManager.instance.PlaySound(SoundManager.SoundType.character, unitItem.unitData.attackHitSound.ToString());
		}
		else
		{ //유닛별 보이스가 없을 경우 기본 타격음을 사용한다.
			if( targetObject is BaseCampObject )
			{
				SoundManager.instance.PlaySound(SoundManager.SoundType.character, SoundManager.characterSoundName.hit_camp.ToString());
			}
			else 
			{
				SoundManager.instance.PlaySound(SoundManager.SoundType.character, SoundManager.characterSoundName.hit_basic.ToString());
			}

		}
		Vector3 targetPoint = targetObject.cachedTransform.position;
		// An area range of 0 means a single target; any other value damages every unit the area
		// query returns.
		if (unitObjData.attackAreaRange == 0)
		{
			targetObject.OnDamage(attackVal, false, false, isCritical);
			
			// The effect spot is the target's position moved a quarter of its width plus a jitter
			// in tenths, raised to half the smaller of the two heights, and pulled to z −100 so it
			// draws in front. x moves + for Player targets and − otherwise.
			float xPos =  targetObject.modelScale.x/4 + Util.Rand(-2, 2)/10f;
			float yPos = Mathf.Min( targetObject.modelScale.y, modelScale.y)/2  + Util.Rand(-2, 2)/10f;
			
			targetPoint.x += (targetObject.currentCamp == CampType.Player ? xPos :- xPos);
			targetPoint.y += yPos;
			targetPoint.z += - 100f;
			
			EffectObjectPool.Instance.ShowObject(unitItem.unitData.attackHitEffect, targetPoint, this);
			if (isCritical)
			{
				targetPoint.z -= 0.01f;
				// The critical mark sits 0.01 further forward so it draws over the hit effect.
				EffectObjectPool.Instance.ShowObject(EffectType.effect_critical,cachedTransform , targetPoint);
			}

		}
		else
		{
			List<TObject> targets = new List<TObject>();
		
			float tmpAreaRange = unitObjData.attackAreaRange;
			// A unit with attack range 0 widens the area by its own width.
			if(unitObjData.attackRange == 0 )
				tmpAreaRange += modelScale.x;

			float guideLine = 0f;

			CampType targetCamp = CampType.Player;
			if(currentCamp == CampType.Player)
			{
				// For a Player the guide line starts at its right edge plus attack range, and is
				// pulled back to the target's x when the target is nearer: right edge 10 and range
				// 3 give 13, and a target at 12 moves the line to 12. Enemies mirror this from
				// their left edge.
				guideLine = rightXPos + unitObjData.attackRange;
				if( targetObject != null )
				{
					if( targetObject.cachedTransform.position.x < guideLine )
					{
						guideLine = targetObject.cachedTransform.position.x;
					}
				}
				targetCamp = CampType.Enemy;
			}
			else 
			{
				guideLine = leftXPos - unitObjData.attackRange;
				if( targetObject != null )
				{
					if( targetObject.cachedTransform.position.x > guideLine )
					{
						guideLine = targetObject.cachedTransform.position.x;
					}
				}
				targetCamp = CampType.Player;
			}

			// Every unit ObjectManager returns for the opposing camp, area width and guide line
			// takes the same split damage and critical flag.
			targets = ObjectManager.Instance.GetAreaInUnits(targetCamp, tmpAreaRange, guideLine);
			// 광역 마법 걸어서
			
			for(int i = 0; i < targets.Count; i++)
			{
				targets[i].OnDamage(attackVal, false, false, isCritical);
			}
			
			float xPos =  targetObject.modelScale.x/4 + Util.Rand(-2, 2)/10f;
			float yPos = Mathf.Min( targetObject.modelScale.y, modelScale.y)/2  + Util.Rand(-2, 2)/10f;
			
			targetPoint.x += (targetObject.currentCamp == CampType.Player ? xPos :- xPos);
			targetPoint.y += yPos;
			targetPoint.z += - 100f;
			
			EffectObjectPool.Instance.ShowObject(unitItem.unitData.attackHitEffect, targetPoint, this);
			if (isCritical)
			{
				targetPoint.z -= 0.01f;
				EffectObjectPool.Instance.ShowObject(EffectType.effect_critical,cachedTransform , targetPoint);
			}
		}
	}

	/// <summary>
	/// Same flow for a given target, but the attack type decides the result: Nomal damages and Heal
	/// restores health. Effects show before any damage or healing is applied, and Heal plays only
	/// the unit's own sound, never a default.
	/// </summary>
	public override void Hit( TObject target, int hitCnt = 1 )
	{
		int attackVal = unitObjData.attack;
		bool isCritical = unitObjData.critical >= Util.Rand(1, 100);

		if (hitCnt > 1)
		{
			attackVal = attackVal / hitCnt;
		}

		Vector3 targetPoint = target.cachedTransform.position;

		switch( unitItem.GetAttackType() )
		{
		case Lorneren.AttackType.Nomal :
			if( unitItem.unitData.attackHitSound != SoundManager.characterSoundName.none )
			{
				SoundManager.instance.PlaySound(SoundManager.SoundType.character, unitItem.unitData.attackHitSound.ToString());
			}
			else
			{ //유닛별 보이스가 없을 경우 기본 타격음을 사용한다.
				if( target is BaseCampObject )
				{
					SoundManager.instance.PlaySound(SoundManager.SoundType.character, SoundManager.characterSoundName.hit_camp.ToString());
				}
				else 
				{
					SoundManager.instance.PlaySound(SoundManager.SoundType.character, SoundManager.characterSoundName.hit_basic.ToString());
				}
				
			}
			break;
		case Lorneren.AttackType.Heal:
			if( unitItem.unitData.attackHitSound != SoundManager.characterSoundName.none )
			{
				SoundManager.instance.PlaySound(SoundManager.SoundType.character, unitItem.unitData.attackHitSound.ToString());
			}
			break;
		}

		float xPos =  target.modelScale.x/4 + Util.Rand(-2, 2)/10f;
		float yPos = Mathf.Min( target.modelScale.y, modelScale.y)/2  + Util.Rand(-2, 2)/10f;
		
		targetPoint.x += (target.currentCamp == CampType.Player ? xPos :- xPos);
		targetPoint.y += yPos;
		targetPoint.z += - 100f;

		EffectObjectPool.Instance.ShowObject(unitItem.unitData.attackHitEffect, targetPoint, this);
		if (isCritical)
		{
			targetPoint.z -= 0.01f;
			EffectObjectPool.Instance.ShowObject(EffectType.effect_critical,cachedTransform , targetPoint);
		}

		if (unitObjData.attackAreaRange == 0)
		{
			switch( unitItem.GetAttackType() )
			{
			case Lorneren.AttackType.Nomal :
				target.OnDamage( attackVal, false, false, isCritical );
				break;
			case Lorneren.AttackType.Heal:
				if( target is BaseCampObject )
				{
				}
				else
				{
					// Heal reads the attack value as a percent of the target's max HP: max 500 and
					// attack 12 give 60. Camp objects are skipped.
					target.OnRecovery( Mathf.RoundToInt(target.objectData.currentMaxHitPoint*(attackVal/100f) ));
				}
				break;
			}

		}
		else
		{
			switch( unitItem.GetAttackType() )
			{
			case Lorneren.AttackType.Nomal :
				// 광역 마법 걸어서
				List<TObject> targets = new List<TObject>();
				
				float tmpAreaRange = unitObjData.attackAreaRange;
				if(unitObjData.attackRange == 0 )
					tmpAreaRange += modelScale.x;
				
				float guideLine = 0f;

				CampType targetCamp = CampType.Player;
				if(currentCamp == CampType.Player)
				{
					guideLine = rightXPos + unitObjData.attackRange;
					if( target != null )
					{
						if( target.cachedTransform.position.x < guideLine )
						{
							guideLine = target.cachedTransform.position.x;
						}
					}
					targetCamp = CampType.Enemy;
				}
				else 
				{
					guideLine = leftXPos - unitObjData.attackRange;
					if( target != null )
					{
						if( target.cachedTransform.position.x > guideLine )
						{
							guideLine = target.cachedTransform.position.x;
						}
					}
					targetCamp = CampType.Player;
				}
				
				targets = ObjectManager.Instance.GetAreaInUnits(targetCamp, tmpAreaRange, guideLine);

				for(int i = 0; i < targets.Count; i++)
				{
					targets[i].OnDamage(attackVal, false, false, isCritical);
				}
				break;
			case Lorneren.AttackType.Heal:
				// Area healing builds the same guide line as area damage but queries this unit's
				// own camp, and skips camp objects in the result.
				List<TObject> recoveryTarget = new List<TObject>(); 
				float recoveryGuide = 0f;
				float tempAreaRange = unitObjData.attackAreaRange;

				if(unitObjData.attackRange == 0 )
					tempAreaRange += modelScale.x;

				if(currentCamp == CampType.Player)
				{
					recoveryGuide = rightXPos + unitObjData.attackRange;
					if( target != null )
					{
						if( target.cachedTransform.position.x < recoveryGuide )
						{
							recoveryGuide = target.cachedTransform.position.x;
						}
					}
				}
				else 
				{
					recoveryGuide = leftXPos - unitObjData.attackRange;
					if( target != null )
					{
						if( target.cachedTransform.position.x > recoveryGuide )
						{
							recoveryGuide = target.cachedTransform.position.x;
						}
					}
				}

				
				recoveryTarget = ObjectManager.Instance.GetAreaInUnits(currentCamp, tempAreaRange, recoveryGuide);
				
				for(int i = 0; i < recoveryTarget.Count; i++)
				{
					if( recoveryTarget[i] is BaseCampObject)
						continue;

					recoveryTarget[i].OnRecovery( Mathf.RoundToInt(recoveryTarget[i].objectData.currentMaxHitPoint*(attackVal/100f)));
				}
				
				break;
			}
		}
	}
	/// <summary>
	/// Special attack on the current target. Single-target damage lands after the effects, and the
	/// area guide line comes from this unit's edge plus special range with no pull-back to the
	/// target.
	/// </summary>
	public override void SpecialHit(int hitCnt = 1)
	{
		int attackVal = unitObjData.specialAttack;
		bool isCritical = unitObjData.critical >= Util.Rand(1, 100);

		if (hitCnt > 1)
		{
			attackVal = attackVal / hitCnt;
		}

		switch( unitItem.GetSpecialAttackType() )
		{
		case Lorneren.AttackType.Nomal :
			if( unitItem.unitData.specialAttackHitSound != SoundManager.characterSoundName.none )
			{
				SoundManager.instance.PlaySound(SoundManager.SoundType.character, unitItem.unitData.specialAttackHitSound.ToString());
			}
			else
			{ //유닛별 보이스가 없을 경우 기본 타격음을 사용한다.
				if( targetObject is BaseCampObject )
				{
					SoundManager.instance.PlaySound(SoundManager.SoundType.character, SoundManager.characterSoundName.hit_camp.ToString());
				}
				else 
				{
					SoundManager.instance.PlaySound(SoundManager.SoundType.character, SoundManager.characterSoundName.hit_basic.ToString());
				}
				
			}
			break;
		case Lorneren.AttackType.Heal:
			if( unitItem.unitData.specialAttackHitSound != SoundManager.characterSoundName.none )
			{
				SoundManager.instance.PlaySound(SoundManager.SoundType.character, unitItem.unitData.specialAttackHitSound.ToString());
			}
			break;
		}

		if (unitObjData.specialAttackAreaRange == 0)
		{
			Vector3 targetPoint = targetObject.cachedTransform.position;
			float xPos =  targetObject.modelScale.x/4 + Util.Rand(-2, 2)/10f;
			float yPos = Mathf.Min( targetObject.modelScale.y, modelScale.y)/2  + Util.Rand(-2, 2)/10f;
			targetPoint.x += (targetObject.currentCamp == CampType.Player ? xPos :- xPos);
			targetPoint.y += yPos;
			targetPoint.z += - 100f;
			EffectObjectPool.Instance.ShowObject(unitItem.unitData.specialAttackHitEffect, targetPoint, this);
			
			if (isCritical)
			{
				targetPoint.z -= 0.01f;
				EffectObjectPool.Instance.ShowObject(EffectType.effect_critical,cachedTransform , targetPoint);
			}

			targetObject.OnDamage(attackVal, false, false, isCritical);
		} 
		else
		{
			Vector3 targetPoint = targetObject.cachedTransform.position;
			// 광역 마법 걸어서
			List<TObject> targets = new List<TObject>();
			
			float guideLine = 0f;
			
			float tmpAreaRange = unitObjData.specialAttackAreaRange;
			if(unitObjData.specialAttackRange == 0 )
				tmpAreaRange += modelScale.x;
			
			CampType targetCamp = CampType.Player;
			
			if(currentCamp == CampType.Player)
			{
				guideLine = rightXPos + unitObjData.specialAttackRange;
				targetCamp = CampType.Enemy;
			}
			else
			{
				guideLine = leftXPos - unitObjData.specialAttackRange;
				targetCamp = CampType.Player;
			}
			
			// Every unit returned takes the same split special damage after the effects are shown.
			targets = ObjectManager.Instance.GetAreaInUnits(targetCamp, tmpAreaRange, guideLine);
			
			float xPos =  targetObject.modelScale.x/4 + Util.Rand(-2, 2)/10f;
			float yPos = Mathf.Min( targetObject.modelScale.y, modelScale.y)/2  + Util.Rand(-2, 2)/10f;
			
			targetPoint.x += (targetObject.currentCamp == CampType.Player ? xPos :- xPos);
			targetPoint.y += yPos;
			targetPoint.z += - 100f;
			EffectObjectPool.Instance.ShowObject(unitItem.unitData.specialAttackHitEffect, targetPoint, this);
			if (isCritical)
			{
				targetPoint.z -= 0.01f;
				EffectObjectPool.Instance.ShowObject(EffectType.effect_critical,cachedTransform , targetPoint);
			}

			for(int i = 0; i < targets.Count; i++)
			{
				targets[i].OnDamage(attackVal, false, false, isCritical);
			}
		}
	}
	
	/// <summary>
	/// The special counterpart of Hit(target, hitCnt): the same sound, effect, damage and heal
	/// rules, driven by the special attack type, ranges and value.
	/// </summary>
	public override void SpecialHit( TObject target, int hitCnt = 1 )
	{
		int attackVal = unitObjData.specialAttack;
		
		if (hitCnt > 1)
		{
			attackVal = attackVal / hitCnt;
		}
		
		Vector3 targetPoint = target.cachedTransform.position;

		bool isCritical = unitObjData.critical >= Util.Rand(1, 100);

		switch( unitItem.GetSpecialAttackType() )
		{
		case Lorneren.AttackType.Nomal :
			if( unitItem.unitData.specialAttackHitSound != SoundManager.characterSoundName.none )
			{
				SoundManager.instance.PlaySound(SoundManager.SoundType.character, unitItem.unitData.specialAttackHitSound.ToString());
			}
			else
			{ //유닛별 보이스가 없을 경우 기본 타격음을 사용한다.
				if( target is BaseCampObject )
				{
					SoundManager.instance.PlaySound(SoundManager.SoundType.character, SoundManager.characterSoundName.hit_camp.ToString());
				}
				else 
				{
					SoundManager.instance.PlaySound(SoundManager.SoundType.character, SoundManager.characterSoundName.hit_basic.ToString());
				}
				
			}
			break;
		case Lorneren.AttackType.Heal:
			if( unitItem.unitData.specialAttackHitSound != SoundManager.characterSoundName.none )
			{
				SoundManager.instance.PlaySound(SoundManager.SoundType.character, unitItem.unitData.specialAttackHitSound.ToString());
			}
			break;
		}

		float xPos =  target.modelScale.x/4 + Util.Rand(-2, 2)/10f;
		float yPos = Mathf.Min( target.modelScale.y, modelScale.y)/2  + Util.Rand(-2, 2)/10f;
		targetPoint.x += (target.currentCamp == CampType.Player ? xPos :- xPos);
		targetPoint.y += yPos;
		targetPoint.z += - 100f;
		EffectObjectPool.Instance.ShowObject(unitItem.unitData.specialAttackHitEffect, targetPoint, this);
		if (isCritical)
		{
			targetPoint.z -= 0.01f;
			EffectObjectPool.Instance.ShowObject(EffectType.effect_critical,cachedTransform , targetPoint);
		}

		if (unitObjData.specialAttackAreaRange == 0)
		{
			switch( unitItem.GetSpecialAttackType() )
			{
			case Lorneren.AttackType.Nomal :
				target.OnDamage( attackVal, false, false, isCritical );
				break;
			case Lorneren.AttackType.Heal:
				if( target is BaseCampObject )
				{
				}
				else
				{
					target.OnRecovery(Mathf.RoundToInt( target.objectData.currentMaxHitPoint*(attackVal/100f)));
				}
				break;
			}
			
		}
		else
		{
			switch( unitItem.GetSpecialAttackType() )
			{
			case Lorneren.AttackType.Nomal :
				List<TObject> targets = new List<TObject>();
				
				float guideLine = 0f;
				float tmpAreaRange = unitObjData.specialAttackAreaRange;
				
				if(unitObjData.specialAttackRange == 0 )
					tmpAreaRange += modelScale.x;
				
				CampType targetCamp = CampType.Player;
				
				if(currentCamp == CampType.Player)
				{
					guideLine = rightXPos + unitObjData.specialAttackRange;
					if( target != null )
					{
						if( target.cachedTransform.position.x < guideLine )
						{
							guideLine = target.cachedTransform.position.x;
						}
					}
					targetCamp = CampType.Enemy;
				}
				else
				{
					guideLine = leftXPos - unitObjData.specialAttackRange;
					if( target != null )
					{
						if( target.cachedTransform.position.x > guideLine )
						{
							guideLine = target.cachedTransform.position.x;
						}
					}
					targetCamp = CampType.Player;
				}
				
				targets = ObjectManager.Instance.GetAreaInUnits(targetCamp, tmpAreaRange, guideLine);

				for(int i = 0; i < targets.Count; i++)
				{
					targets[i].OnDamage(attackVal, false, false, isCritical);
				}
				break;

			case Lorneren.AttackType.Heal:
				List<TObject> recoveryTarget = new List<TObject>(); 
				float recoveryGuide = 0f;
				float tempAreaRange = unitObjData.specialAttackAreaRange;
				
				if(unitObjData.specialAttackRange == 0 )
					tempAreaRange += modelScale.x;

				if(currentCamp == CampType.Player)
				{
					recoveryGuide = rightXPos + unitObjData.specialAttackRange;
					if( target != null )
					{
						if( target.cachedTransform.position.x < recoveryGuide )
						{
							recoveryGuide = target.cachedTransform.position.x;
						}
					}
				}
				else
				{
					recoveryGuide = leftXPos - unitObjData.specialAttackRange;
					if( target != null )
					{
						if( target.cachedTransform.position.x > recoveryGuide )
						{
							recoveryGuide = target.cachedTransform.position.x;
						}
					}
				}
				

				
				recoveryTarget = ObjectManager.Instance.GetAreaInUnits(currentCamp, tempAreaRange, recoveryGuide);
				
				for(int i = 0; i < recoveryTarget.Count; i++)
				{
					if( recoveryTarget[i] is BaseCampObject)
						continue;

					recoveryTarget[i].OnRecovery( Mathf.RoundToInt(recoveryTarget[i].objectData.currentMaxHitPoint*(attackVal/100f)));
				}

				break;
			}

		}
	}

	/// <summary>
	/// Handles the skill's attributes in list order, always using the unit's attack as the base
	/// value. Attack and Heal act on every call. Summon, Buff and Debuff act only when hitCount is
	/// 1, so a skill that hits several times triggers them once.
	/// </summary>
	public override void HitSkill(EKSkillDataWrapper skill, TObject target, Vector3 hitPosition, int hitCount = 1, int maxHitCount = 1)
	{
		int attackVal = unitObjData.attack;		//은 latk, matk, buff가 따로 적용되더라도 공격력을 끌어온다.

		for(int i = 0 ; i < skill.attributes.Count ; i++)
		{
			EffectType hitEffect = skill.attributes[i].hitEffect;
			SoundManager.characterSoundName hitSoundName = skill.attributes[i].hitSound;

			switch(skill.attributes[i].actionType)
			{
			case EKActionType.Attack:
				// Damage is attack × power percent, floored: attack 200 and power 150 give 300.
				int damage = Mathf.FloorToInt(attackVal * (skill.attributes[i].power / 100.0f));
				bool isKnockback = skill.attributes[i].attribute.actionData.GetAttribute(SkillSystem.EKAttatkType.Knockback.ToString()) > 0 ;
				// Drain adds the attribute's drain to the unit's own as a percent of damage dealt,
				// so 10 + 5 gives 0.15.
				float drainPer = ( skill.attributes[i].attribute.actionData.GetAttribute(SkillSystem.EKAttatkType.Drain.ToString()) + unitObjData.drain ) / 100.0f;

				bool isDirect = skill.attributes[i].attribute.actionData.GetAttribute(SkillSystem.EKAttatkType.Direct.ToString()) > 0 ;
				bool ispercent = skill.attributes[i].attribute.actionData.GetAttribute(SkillSystem.EKAttatkType.percent.ToString()) > 0 ;

				// One critical roll per attribute, shared by every target it hits.
				bool isCritical = unitObjData.critical >= Util.Rand(1, 100);
				if( hitSoundName != SoundManager.characterSoundName.none )
				{
					SoundManager.instance.PlaySound(SoundManager.SoundType.character, hitSoundName.ToString());
				}
				else
				{
					if( target is BaseCampObject )
					{
						SoundManager.instance.PlaySound(SoundManager.SoundType.character, SoundManager.characterSoundName.hit_camp.ToString());
					}
					else 
					{
						SoundManager.instance.PlaySound(SoundManager.SoundType.character, SoundManager.characterSoundName.hit_basic.ToString());
					}
				}

				// The single-target path is taken only when the attribute has no area and its
				// target type is not All; every other case goes through the area query around
				// hitPosition.
				if(skill.attributes[i].targetInfo.area == 0 && skill.attributes[i].targetInfo.targetType != EKTargetType.All)
				{
					if( target != null )
					{
						if( ispercent ){
							// Percent damage replaces the attack-based value with a share of the
							// target's max HP: max 800 and power 10 give 80.
							damage = Mathf.FloorToInt(target.objectData.currentMaxHitPoint * (skill.attributes[i].power / 100.0f));
							//퍼센트 형식의 데미지가 들어온 것은 maxhp가 기준으로 들어온 것이기 때문에 나눠줄 때도  해줘야 한다.
						}
						// maxHitCount spreads damage over ticks, so 300 over 3 ticks deals 100
						// each.
						if (maxHitCount > 1) // 독,화염 등의 스킬을 쓴 경우에는 
						{
							damage = damage / maxHitCount;
						}
						Vector3 targetPoint = target.cachedTransform.position;
						float xPos =  target.modelScale.x/4 + Util.Rand(-2, 2)/10f;
						float yPos = Mathf.Min( target.modelScale.y, modelScale.y)/2  + Util.Rand(-2, 2)/10f;
						
						targetPoint.x += (target.currentCamp == CampType.Player ? xPos :- xPos);
						targetPoint.y += yPos;
						targetPoint.z += - 100f;	
						if(hitEffect != EffectType.None) EffectObjectPool.Instance.ShowObject(hitEffect, targetPoint, this);
						if (isCritical)
						{
							targetPoint.z -= 0.01f;
							EffectObjectPool.Instance.ShowObject(EffectType.effect_critical,cachedTransform , targetPoint);
						}
						int result = target.OnDamage(damage, isKnockback, isDirect, isCritical);
						if (drainPer > 0 )
						{
							// Drain heals this unit from the damage OnDamage reports, so reduction
							// and criticals count: 100 dealt at 0.15 heals 15.
							OnRecovery(Mathf.RoundToInt(result * drainPer));
						}
					}
				}
				else
				{
					Vector3 targetPoint = hitPosition;
					
					//광역스킬은 주제가 무조건 메테오기 때문에 타격 이펙트를 자유롭게 다룰 수 있다.
					List<TObject> targets = ObjectManager.Instance.GetAreaInUnits(this, hitPosition, skill.attributes[i].targetInfo); // 관통기
					// Targeted area attacks play one effect at hitPosition; for All, each target
					// gets its own effect inside the loop.
					if(skill.attributes[i].targetInfo.targetType != EKTargetType.All)
					{
						if(hitEffect != EffectType.None)
							EffectObjectPool.Instance.ShowObject(hitEffect, targetPoint, this);
						if (isCritical)
						{
							targetPoint.z -= 0.01f;
							EffectObjectPool.Instance.ShowObject(EffectType.effect_critical,cachedTransform , targetPoint);
						}
					}
						for(int j = 0; j < targets.Count; j++)
						{
						if(skill.attributes[i].targetInfo.targetType == EKTargetType.All && targets[j] != null )
						{
							targetPoint = targets[j].cachedTransform.position;
							
							float xPos =  targets[j].modelScale.x/4 + Util.Rand(-2, 2)/10f;
							float yPos = Mathf.Min( targets[j].modelScale.y, modelScale.y)/2  + Util.Rand(-2, 2)/10f;
							
							targetPoint.x += (targets[j].currentCamp == CampType.Player ? xPos :- xPos);
							targetPoint.y += yPos;
							targetPoint.z += - 100f;
							
							if(hitEffect != EffectType.None)
								EffectObjectPool.Instance.ShowObject(hitEffect, targetPoint, this);
							if (isCritical)
							{
								targetPoint.z -= 0.01f;
								EffectObjectPool.Instance.ShowObject(EffectType.effect_critical,cachedTransform , targetPoint);
							}
						}
						// In percent mode damage is recomputed for each target from that target's
						// max HP; the tick split goes into hitDamage, so damage itself is never
						// divided twice.
						if( ispercent ){
							damage = Mathf.FloorToInt(targets[j].objectData.currentMaxHitPoint * (skill.attributes[i].power / 100.0f));// 위와 이유 같음
						}
						int hitDamage = damage;
						if (maxHitCount > 1)// 독,화염 등의 스킬을 쓴 경우에는 
						{
							hitDamage = damage / maxHitCount;
						}

						int result = targets[j].OnDamage(hitDamage, isKnockback, isDirect, isCritical);
						if (drainPer > 0 )
						{
							OnRecovery(Mathf.RoundToInt(result * drainPer));
						}
 						}
				}
				
				break;
				
			case EKActionType.Heal:
				if( hitSoundName != SoundManager.characterSoundName.none )
				{
					SoundManager.instance.PlaySound(SoundManager.SoundType.character, hitSoundName.ToString());
				}
				// Healing scales like damage: attack × power percent, or a share of the target's
				// max HP in percent mode, split over maxHitCount.
				int healamount = Mathf.FloorToInt(attackVal * (skill.attributes[i].power / 100.0f));
				bool isKnock = skill.attributes[i].attribute.actionData.GetAttribute(SkillSystem.EKAttatkType.Knockback.ToString()) > 0 ;
				float drain = ( skill.attributes[i].attribute.actionData.GetAttribute(SkillSystem.EKAttatkType.Drain.ToString()) + unitObjData.drain ) / 100.0f;
				bool isDir = skill.attributes[i].attribute.actionData.GetAttribute(SkillSystem.EKAttatkType.Direct.ToString()) > 0 ;
				bool isper = skill.attributes[i].attribute.actionData.GetAttribute(SkillSystem.EKAttatkType.percent.ToString()) > 0 ;
				
				if(skill.attributes[i].targetInfo.area == 0 && skill.attributes[i].targetInfo.targetType != EKTargetType.All)
				{
					if( target != null )
					{
						if( isper ){
							healamount = Mathf.FloorToInt(target.objectData.currentMaxHitPoint * (skill.attributes[i].power / 100.0f));
						}
						if (maxHitCount > 1)
						{
							healamount = healamount / maxHitCount;
						}
						Vector3 targetPoint = target.cachedTransform.position;
						float xPos =  target.modelScale.x/4 + Util.Rand(-2, 2)/10f;
						float yPos = Mathf.Min( target.modelScale.y, modelScale.y)/2  + Util.Rand(-2, 2)/10f;
						
						targetPoint.x += (target.currentCamp == CampType.Player ? xPos :- xPos);
						targetPoint.y += yPos;
						targetPoint.z += - 100f;
						if(hitEffect != EffectType.None) EffectObjectPool.Instance.ShowObject(hitEffect, targetPoint, this);

						target.OnRecovery(healamount);
					}
				}
				else
				{
					Vector3 targetPoint = hitPosition;
					
					List<TObject> targets = ObjectManager.Instance.GetAreaInUnits(this, hitPosition, skill.attributes[i].targetInfo); // 관통기
					if(skill.attributes[i].targetInfo.targetType != EKTargetType.All)
					{
						if(hitEffect != EffectType.None) EffectObjectPool.Instance.ShowObject(hitEffect, targetPoint, this);
					}
					for(int j = 0; j < targets.Count; j++)
					{
						if(skill.attributes[i].targetInfo.targetType == EKTargetType.All && targets[j] != null )
						{
							targetPoint = targets[j].cachedTransform.position;
							
							float xPos =  targets[j].modelScale.x/4 + Util.Rand(-2, 2)/10f;
							float yPos = Mathf.Min( targets[j].modelScale.y, modelScale.y)/2  + Util.Rand(-2, 2)/10f;
							
							targetPoint.x += (targets[j].currentCamp == CampType.Player ? xPos :- xPos);
							targetPoint.y += yPos;
							targetPoint.z += - 100f;
							if(hitEffect != EffectType.None) EffectObjectPool.Instance.ShowObject(hitEffect, targetPoint, this);
 						}

						if( isper ){
							healamount = Mathf.FloorToInt(targets[j].objectData.currentMaxHitPoint * (skill.attributes[i].power / 100.0f));
						}
						int hitHeal = healamount;
						if (maxHitCount > 1)
						{
							hitHeal = healamount / maxHitCount;
						}
						// Every unit the area query returns is healed; no check skips camp objects
						// here.
						targets[j].OnRecovery(hitHeal);
					}
				}
				
				break;
			case EKActionType.Summon:
				if (hitCount == 1)
				{
					// Summoning is handed to ObjectManager along with this unit and the attribute.
					ObjectManager.Instance.SummonSkill(this, skill.attributes[i]);
				}
				break;
			case EKActionType.Debuff:
			case EKActionType.Buff:
			{
				if (hitCount == 1)
				{
					if(hitSoundName != SoundManager.characterSoundName.none)
					{
						SoundManager.instance.PlaySound(SoundManager.SoundType.character, hitSoundName.ToString());
					}
					// For Burn, the tick value attack × power percent is written into the
					// attribute itself, and that change stays in the shared attribute object for
					// later reads.
					if(skill.attributes[i].attribute.actionData.statusType == EKUnitStatusType.Burn)
						skill.attributes[i].value = Mathf.FloorToInt(attackVal * (skill.attributes[i].power / 100.0f));
					
					if(skill.attributes[i].targetInfo.area == 0 && skill.attributes[i].targetInfo.targetType != EKTargetType.All)
					{
						if( target != null )
						{
							Vector3 targetPoint = target.cachedTransform.position;
							float xPos =  target.modelScale.x/4 + Util.Rand(-2, 2)/10f;
							float yPos = Mathf.Min( target.modelScale.y, modelScale.y)/2  + Util.Rand(-2, 2)/10f;
							
							targetPoint.x += (target.currentCamp == CampType.Player ? xPos :- xPos);
							targetPoint.y += yPos;
							targetPoint.z += - 100f;				
							if(hitEffect != EffectType.None) EffectObjectPool.Instance.ShowObject(hitEffect, targetPoint, this);
														
							// The status goes through the target's own ApplyStatus with the skill
							// key, so a target with no handler for that type ignores it.
							target.ApplyStatus(skill.key, skill.attributes[i]);
						}
					}
					else
					{
						Vector3 targetPoint = hitPosition;
						List<TObject> targets = ObjectManager.Instance.GetAreaInUnits(this, hitPosition, skill.attributes[i].targetInfo); // 관통기
						if(skill.attributes[i].targetInfo.targetType != EKTargetType.All)
						{
							if(hitEffect != EffectType.None) EffectObjectPool.Instance.ShowObject(hitEffect, targetPoint, this);
						}
						for(int j = 0; j < targets.Count; j++)
						{

							if(skill.attributes[i].targetInfo.targetType == EKTargetType.All && targets[j] != null )
							{
								targetPoint = targets[j].cachedTransform.position;
								
								float xPos =  targets[j].modelScale.x/4 + Util.Rand(-2, 2)/10f;
								float yPos = Mathf.Min( targets[j].modelScale.y, modelScale.y)/2  + Util.Rand(-2, 2)/10f;
								
								targetPoint.x += (targets[j].currentCamp == CampType.Player ? xPos :- xPos);
								targetPoint.y += yPos;
								targetPoint.z += - 100f;
								if(hitEffect != EffectType.None )EffectObjectPool.Instance.ShowObject(hitEffect, targetPoint, this);
							}
							
							targets[j].ApplyStatus(skill.key, skill.attributes[i]);
						}
					}
				}
			}
				break;
				
			}
		}
	}
	
	/// <summary>
	/// Forwards to the pool handler for the attribute's status type, with the skill id; a null
	/// attribute or an unknown type does nothing.
	/// </summary>
	public override void ApplyStatus(string skillId, EKSkillDataWrapper.AttributeWrapper attribute)
	{
		if(attribute == null || !mEKStatusPool.ContainsKey(attribute.attribute.actionData.statusType))
			return;
		
		mEKStatusPool[attribute.attribute.actionData.statusType].Enter(skillId, attribute);
	}
	
	/// <summary>
	/// Asks the handler for that type to drop skillId; unknown types do nothing.
	/// </summary>
	public override void RemoveStatus( EKUnitStatusType statusType, string skillId )
	{
		if(!mEKStatusPool.ContainsKey(statusType))
			return;
		
		mEKStatusPool[statusType].Out(skillId);
	}
	
	
	/// <summary>
	/// Bosses lose half their current hit points with knockback, and Mathf.RoundToInt rounds halves
	/// to even, so 901 HP loses 450. Any other unit dies outright.
	/// </summary>
	public void HitNuclear()
	{
		if( isBoss )
		{
			OnDamage(Mathf.RoundToInt(this.objectData.currentHitPoint*0.5f), true);
		}
		else
		{
			Die();
		}
	}
	
	/// <summary>
	/// Zeroes hit points, flashes the unit, ends any freeze and hides the gauge, then sends the
	/// same HIT input that OnDamage sends on a lethal hit.
	/// </summary>
	public void Die()
	{
		((UnitObjectData)m_objectData).currentHitPoint = 0;
		this.DamageEffect(0.1f);
		EndCold();
		if( hpGauge != null )
		{
			hpGauge.HideGauge();
		}
		CFSM.SendFSMMessage(this, FSM_INPUT.FSM_INPUT_ID_HIT, 0.0f);
	}

	/// <summary>
	/// Raises the damage event.
	/// </summary>
	/// <param name="damage">Damage value.</param>
	/// <param name="isKnockback">If set to <c>true</c> is knockback.</param>
	/// <param name="isDirect">If set to <c>true</c> is direct.</param>
	/// <param name="isCritical">If set to <c>true</c> is critical.</param>
	public override int OnDamage( int damage, bool isKnockback=false, bool isDirect = false, bool isCritical = false )
	{
		//if dead or hide return
		if( m_currFSMMsg.m_nInputID == FSM_INPUT.FSM_INPUT_ID_DIE ||
		    m_currFSMMsg.m_nInputID == FSM_INPUT.FSM_INPUT_ID_HIDE ||
		    m_currFSMMsg.m_nInputID == FSM_INPUT.FSM_INPUT_ID_CLIMB_TOWER )
		{
			// Units that are dying, hidden or climbing a tower take no damage and report 0.
			return 0;
		}

		//damage reduction
		if(!isDirect)
			damage = Mathf.RoundToInt(damage * ((100 - unitObjData.reduceDamage)/100f));

		Vector3 effectPositionAdder = new Vector3(0f, skeletonRenderSize.modelOffset.y + skeletonRenderSize.modelScale.y/2 + 0.3f, -101);
		
		//crtical
		if(isCritical) 
		{
			// Doubling comes after the percent reduction: 100 damage with reduceDamage 20 becomes
			// 80, or 160 if critical. Direct hits skip the reduction.
			damage *= 2;
		}
		effectPositionAdder = new Vector3(0f, skeletonRenderSize.modelOffset.y + skeletonRenderSize.modelScale.y/2, -100);
		
		// The floating number shows the final damage; the flag says whether this unit is an Enemy.
		DamageEffect damageEffect = (DamageEffect)EffectObjectPool.Instance.ShowObject(EffectType.DamageEffect, cachedTransform, effectPositionAdder, false);
		if(damageEffect != null){
			damageEffect.StartDamageEffect(damage, currentCamp == CampType.Enemy);
		}

		((UnitObjectData)m_objectData).currentHitPoint -= damage;
		// Nothing here clamps hit points at zero. The total keeps growing until a hit reaction
		// resets it.
		m_totalDamage += damage;
		this.DamageEffect(0.1f);

		OnHit();

		if( isLive && mapIcon != null )
		{
			mapIcon.Hit();
		}
		if( unitItem.unitData.damageVoice != SoundManager.characterSoundName.none && m_hitVoicetime - Time.time < 5 )
		{
			SoundManager.instance.PlaySound(SoundManager.SoundType.character, unitItem.unitData.damageVoice.ToString());
			m_hitVoicetime = Time.time;
		}

		if( hpGauge )
		{
			hpGauge.ShowGauge();
		}
		
		
		// A living unit reacts only while its time scale is above 0, and only if super armor is
		// off or the hit knocks back. A lethal hit ends any freeze and always sends HIT.
		if (unitObjData.currentHitPoint > 0)
		{
			if (timeScale > 0f)
			{
				if (!isSuperArmour || isKnockback)
				{
					CFSM.SendFSMMessage(this, FSM_INPUT.FSM_INPUT_ID_HIT, 0.0f, null);
					m_totalDamage = 0f;
				}
			}
		}
		else
		{
			EndCold();
			CFSM.SendFSMMessage(this, FSM_INPUT.FSM_INPUT_ID_HIT, 0.0f);
		}
		// Returns the damage after reduction and critical, which HitSkill uses for drain.
		return damage;
	}	
	/// <summary>
	/// Raises the recovery event.
	/// </summary>
	/// <returns>The recovery event.</returns>
	/// <param name="recoveryVal">Recovery value.</param>
	public override float OnRecovery(int recoveryVal)
	{
		if( m_currFSMMsg.m_nInputID == FSM_INPUT.FSM_INPUT_ID_DIE ||
		    m_currFSMMsg.m_nInputID == FSM_INPUT.FSM_INPUT_ID_HIDE ||
		    m_currFSMMsg.m_nInputID == FSM_INPUT.FSM_INPUT_ID_CLIMB_TOWER )
		{
			return 0f;
		}

		// Health is capped at the current max, but the requested value is returned rather than the
		// amount gained: at 450 of 500, a request of 80 ends at 500 and returns 80.
		unitObjData.currentHitPoint += recoveryVal;

		if (unitObjData.currentHitPoint > unitObjData.currentMaxHitPoint)
		{
			unitObjData.currentHitPoint = unitObjData.currentMaxHitPoint;
		}

		Vector3 effectPositionAdder = new Vector3(0f, skeletonRenderSize.modelOffset.y + skeletonRenderSize.modelScale.y/2, -100);
		EffectObjectPool.Instance.ShowObject(EffectType.effect_heal_s, cachedTransform, effectPositionAdder);

		if( hpGauge )
		{
			hpGauge.ShowGauge();
		}

		return recoveryVal;
	}

	public void HideModel()
	{
		// Moves the model 9999 units up instead of deactivating it, then clears the overlay
		// effects.
		modelTransform.localPosition = new Vector3(0f, 9999, 0f);
		HideBonusMissionEffect();
		HideBacchusEffect();
		HideHeroEffect();
	}

	public override bool AvailableClimbTower()
	{
		return false;
	}

	public override bool AvailbleWeapon()
	{
		return (GetCurrentWeapon() == null || GetCurrentWeapon().AvailableAttack());
	}
	
	/// <summary>
	/// Needs a camp and a front-facing unit. The first unit from GetFirstEnemyUnit becomes
	/// m_targetObject only if its near edge is inside attack range minus penalty. The target is
	/// cleared first so a failed check leaves none, and Heal units reach half their area range
	/// further.
	/// </summary>
	public override bool AvailableBasicAction(float penalty = 0)
	{
		if(currentCamp == CampType.None || !isMoveFront())
			return false;

		TObject firstTarget = ObjectManager.Instance.GetFirstEnemyUnit(this.currentCamp);

		m_targetObject = null;
		
		float attackRange = unitObjData.attackRange;
		if(unitItem.GetAttackType() == Lorneren.AttackType.Heal )
		{
			attackRange += unitItem.GetAttackAreaRange() / 2f;
		}

		if( firstTarget )
		{
			if (currentCamp == CampType.Player)
			{
				// Player example: right edge 5, range 2 and penalty 0.5 take any target whose left
				// edge is under 6.5.
				if( firstTarget.leftXPos < rightXPos + attackRange - penalty )
					m_targetObject = firstTarget;
			}
			else
			{
				if( firstTarget.rightXPos > leftXPos - attackRange + penalty )
					m_targetObject = firstTarget;
			}
		}

		if(m_targetObject != null)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Returns the first unit from GetFirstEnemyUnit for the opposite camp argument if it is within
	/// range and at or ahead of this unit's x. A range of 0 or no camp gives null.
	/// </summary>
	public override TObject GetRecoveryTarget(float range)
	{
		if(currentCamp == CampType.None )
			return null;

		if( range == 0 )
			return null;

		TObject firstTarget = ObjectManager.Instance.GetFirstEnemyUnit(currentCamp == CampType.Player ? CampType.Enemy : CampType.Player);
		TObject target = null;
		if( firstTarget )
		{
			if (currentCamp == CampType.Player)
			{
				if( firstTarget.leftXPos < rightXPos + range )
				{
					if( firstTarget.cachedTransform.position.x >= cachedTransform.position.x )
					{
						target = firstTarget;
					}
				}
			}
			else
			{
				if( firstTarget.rightXPos > leftXPos - range )
				{
					if( firstTarget.cachedTransform.position.x <= cachedTransform.position.x )
					{
						target = firstTarget;
					}
				}
			}
		}

		return target;
	}

	/// <summary>
	/// Ignored while a knockback is already running. Speed falls as size grows, and sizes under 1
	/// count as 1: size 0.5 gives 4, size 3 gives 2.
	/// </summary>
	public override void Knockback(float time)
	{
		if(m_isKnockback)
			return;

		m_isKnockback = true;
		m_knockbackTimer = 0;
		m_knockbackTime = time;
		m_knockBackSpeed = 5 - Mathf.Max(unitItem.GetSize(), 1f);
	}
	
	protected override void _UpdateKnockback()
	{
		#region 넉백 업데이트
		// knockback!
		if (m_isKnockback)
		{
			// Runs on Time.deltaTime, not the unit's time scale. The unit slides back, left for
			// Player and right otherwise, while the model's height follows the jump curve at the
			// elapsed fraction; when time runs out EndKnockback resets the model.
			m_knockbackTimer += Time.deltaTime;
			if (m_knockbackTimer < m_knockbackTime)
			{
				float scale = Mathf.Min(m_knockbackTimer/m_knockbackTime, 1f);
				float movePos = (this.currentCamp == CampType.Player ? -1 : 1) * m_knockBackSpeed * Time.deltaTime;
				
				cachedTransform.Translate(new Vector3(movePos, 0, 0));
				
				modelTransform.localPosition = new Vector3(0, ObjectManager.Instance.unitKnockbackJumpCurve.Evaluate(scale), 0);
			} else {
				EndKnockback();
			}
		}
		#endregion
	}

	protected override bool _Update()
	{
		if(!base._Update())
			return false;
		
		// The hook runs only when the base update reports that updating should go on.
		OnUpdate.Invoke();
		return true;
	}

	public override void EndKnockback()
	{
		m_isKnockback = false;
		modelTransform.localPosition = Vector3.zero;
		m_knockbackTimer = 0;
	}
	
	public void ShowBurnEffect()
	{
		// The burn effect sits at a fixed local spot slightly above the root, at z −100.
		ShowEffectObject(EffectType.Burn_unit_effect, cachedTransform);
		if( m_effectDic.ContainsKey(EffectType.Burn_unit_effect) )
		{
			m_effectDic[EffectType.Burn_unit_effect].transform.localPosition = new Vector3(0f, 0.36f ,-100f);
		}
	}
	
	public void HideBurnEffect()
	{
		HideEffectObject(EffectType.Burn_unit_effect);
	}
	
	public void ShowAttackAura()
	{
		// Ground effects hide the shadow while shown; each Hide method brings it back only if none
		// of the other effects it checks remain in m_effectDic.
		ShowEffectObject(EffectType.AttackAura, cachedTransform);
		if(m_effectDic.ContainsKey(EffectType.AttackAura))
		{
			int campBias = (this.currentCamp == CampType.Player ? 1 : -1);
			m_effectDic[EffectType.AttackAura].transform.localScale = new Vector3(this.modelScale.x * 1.1f  / 1.72f * campBias, this.modelScale.x * 1.1f / 1.72f, 1);
			m_effectDic[EffectType.AttackAura].transform.localPosition = new	Vector3(0, 0, 20);
		}
		shadowTransform.gameObject.SetActive(false);
	}
	
	public void HideAttackAura()
	{
		HideEffectObject(EffectType.AttackAura);
		if (!m_effectDic.ContainsKey(EffectType.bonus_mission_top) &&
		   !m_effectDic.ContainsKey(EffectType.bacchus_bottom) &&
		   !m_effectDic.ContainsKey(EffectType.attack_down)) {
			shadowTransform.gameObject.SetActive(true);
		}
	}
	
	public void ShowAttackDownEffect()
	{
		ShowEffectObject(EffectType.attack_down, cachedTransform);
		if(m_effectDic.ContainsKey(EffectType.attack_down))
		{
			int campBias = (this.currentCamp == CampType.Player ? 1 : -1);
			m_effectDic[EffectType.attack_down].transform.localScale = new Vector3(this.modelScale.x * 1.1f  / 1.72f * campBias, this.modelScale.x * 1.1f / 1.72f, 1);
			m_effectDic[EffectType.attack_down].transform.localPosition = new	Vector3(0, 0, 20);
		}
		shadowTransform.gameObject.SetActive(false);
	}

	public void HideAttackDownEffect()
	{
		HideEffectObject(EffectType.attack_down);
		if (!m_effectDic.ContainsKey(EffectType.bonus_mission_top) &&
			!m_effectDic.ContainsKey(EffectType.bacchus_bottom) &&
			!m_effectDic.ContainsKey(EffectType.AttackAura)) {
			shadowTransform.gameObject.SetActive(true);
		}
	}
	
	public void ShowAttackSpeedEffect()
	{
		ShowEffectObject(EffectType.attack_speed, cachedTransform);
		if(m_effectDic.ContainsKey(EffectType.attack_speed))
		{
			m_effectDic[EffectType.attack_speed].transform.localPosition = new Vector3(0f, modelScale.y * 0.5f ,-0.1f);
		}
	}
	
	public void HideAttackSpeedEffect()
	{
		HideEffectObject(EffectType.attack_speed);
	}
	
	public void ShowAttackSpeedDownEffect()
	{
		ShowEffectObject(EffectType.attack_speed_down, cachedTransform);
		if(m_effectDic.ContainsKey(EffectType.attack_speed_down))
		{
			m_effectDic[EffectType.attack_speed_down].transform.localPosition = new Vector3(0f, modelScale.y * 0.5f ,-0.1f);
		}
	}
	
	public void HideAttackSpeedDownEffect()
	{
		HideEffectObject(EffectType.attack_speed_down);
	}
	
	public void ShowMoveSpeedEffect()
	{
		ShowEffectObject(EffectType.move_speed, cachedTransform);
		if(m_effectDic.ContainsKey(EffectType.move_speed))
		{
			m_effectDic[EffectType.move_speed].transform.localPosition = new Vector3(0f, modelScale.y * 0.5f ,-0.1f);
		}
	}
	
	public void HideMoveSpeedEffect()
	{
		HideEffectObject(EffectType.move_speed);
	}
	
	
	public void ShowMoveSpeedDownEffect()
	{
		ShowEffectObject(EffectType.move_speed_down, cachedTransform);
		if(m_effectDic.ContainsKey(EffectType.move_speed_down))
		{
			m_effectDic[EffectType.move_speed_down].transform.localPosition = new Vector3(0f, modelScale.y * 0.5f ,-0.1f);
		}
	}
	
	public void HideMoveSpeedDownEffect()
	{
		HideEffectObject(EffectType.move_speed_down);
	}
	
	public void ShowDefenceAura()
	{
		ShowEffectObject(EffectType.DefenseAura, cachedTransform);
		if(m_effectDic.ContainsKey(EffectType.DefenseAura))
		{
			int campBias = (this.currentCamp == CampType.Player ? 1 : -1);
			m_effectDic[EffectType.DefenseAura].transform.localScale = new Vector3(this.modelScale.x * 1.1f  / 1.5f * campBias, this.modelScale.y * 1.1f / 1.92f, 1);
			m_effectDic[EffectType.DefenseAura].transform.localPosition = new Vector3(0, -0.01f, -0.1f);
		}
	}
	
	public void HideDefenceAura()
	{
		HideEffectObject(EffectType.DefenseAura);
	}

	public void ShowBonusMissionEffect()
	{
		ShowEffectObject(EffectType.bonus_mission_top, modelTransform);
		if(m_effectDic.ContainsKey(EffectType.bonus_mission_top))
		{
			m_effectDic[EffectType.bonus_mission_top].transform.localPosition = new Vector3(0f, headYPos + 0.4f, -0.000001f);
		}
		
		ShowEffectObject(EffectType.bonus_mission_cha_bottom, cachedTransform);
		if(m_effectDic.ContainsKey(EffectType.bonus_mission_cha_bottom))
		{
			m_effectDic[EffectType.bonus_mission_cha_bottom].transform.localScale = new Vector3(this.modelScale.x * 1.1f  / 1.72f, this.modelScale.x * 1.1f / 1.72f, 1);
			m_effectDic[EffectType.bonus_mission_cha_bottom].transform.localPosition = new Vector3(0, 0, 20);
		}
		
		shadowTransform.gameObject.SetActive(false);
	}

	public void ShowHeroEffect()
	{
		EffectType topEffectType = EffectType.hero_top;
		EffectType bottomEffectType = EffectType.hero_shadow;
		
		// Both sides show the player hero effect types; for other camps the enemy variants are
		// hidden first.
		if( currentCamp != CampType.Player )
		{
			HideEffectObject(EffectType.hero_top_enemy);
			HideEffectObject(EffectType.hero_shadow_enemy);
		}
		
		ShowEffectObject(topEffectType, modelTransform);
		if(m_effectDic.ContainsKey(topEffectType))
		{
			m_effectDic[topEffectType].transform.localPosition = new Vector3(0f, headYPos + 0.35f, -0.000001f);
		}
		ShowEffectObject(bottomEffectType, cachedTransform);
		if(m_effectDic.ContainsKey(bottomEffectType))
		{
			m_effectDic[bottomEffectType].transform.localScale = new Vector3(this.modelScale.x * 1.1f  / 1.72f, this.modelScale.x * 1.1f / 1.72f, 1);
			m_effectDic[bottomEffectType].transform.localPosition = new Vector3(0, 0, 20);
		}
		
		shadowTransform.gameObject.SetActive(false);
	}

	public void HideHeroEffect()
	{
		// Hides the pair that matches the camp: hero_top and hero_shadow for Player, the enemy
		// variants otherwise.
		if( currentCamp == CampType.Player )
		{
			HideEffectObject(EffectType.hero_top);
			HideEffectObject(EffectType.hero_shadow);
		}
		else
		{
			HideEffectObject(EffectType.hero_top_enemy);
			HideEffectObject(EffectType.hero_shadow_enemy);
		}
		
		if (!m_effectDic.ContainsKey(EffectType.AttackAura) &&
			!m_effectDic.ContainsKey(EffectType.bacchus_bottom)) {
			shadowTransform.gameObject.SetActive(true);
		}
	}

	public void HideBonusMissionEffect()
	{
		HideEffectObject(EffectType.bonus_mission_top);
		HideEffectObject(EffectType.bonus_mission_cha_bottom);
		if (!m_effectDic.ContainsKey(EffectType.AttackAura) &&
		    !m_effectDic.ContainsKey(EffectType.bacchus_bottom)) {
			shadowTransform.gameObject.SetActive(true);
		}
	}

	public void ShowBacchusEffect()
	{
		ShowEffectObject(EffectType.bacchus_bottom, cachedTransform);
		if(m_effectDic.ContainsKey(EffectType.bacchus_bottom))
		{
			m_effectDic[EffectType.bacchus_bottom].transform.localPosition = new Vector3(0f, 0f, 21.0f);
		}
		shadowTransform.gameObject.SetActive(false);
	}

	public void HideBacchusEffect()
	{
		HideEffectObject(EffectType.bacchus_bottom);
		if (!m_effectDic.ContainsKey(EffectType.AttackAura) &&
			!m_effectDic.ContainsKey(EffectType.bonus_mission_top)) {
			shadowTransform.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Freezes the unit: it draws the ice sprite over the model, sets the time scale to 0 and hides
	/// the bullets of thrown weapons. EndCold clears the sprite and sets the time scale back to 1.
	/// </summary>
	public virtual void Cold()
	{
		Texture2D texture = ResourcesManager.LoadAsset<Texture2D>( AssetManager.AssetBundleType.Texture_Item, "Item/ice_object");
		Sprite coldSprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		ShowSpriteEffect(coldSprite, modelScale/2f);
		SetTimeScale(0f);
		for( int i = 0; i < this.weapons.Count; i++)
		{
			if(weapons[i] != null && weapons[i].weaponType == WeaponObject.WeaponType.Throw )
			{
				weapons[i].HideBullets();
			}
		}
	}
	
	public void ShowSpriteEffect( Sprite sprite, Vector3 scale )
	{
		spriteEffect.sprite = sprite;
		// The holder is a child of modelCenter after _initSize, so the center's local y is
		// subtracted; enemies get a mirrored x scale.
		spriteEffectTransform.localPosition = new Vector3(0, scale.y - modelCenter.localPosition.y, -0.01f);
		if( currentCamp == CampType.Enemy )
		{
			scale.x *= -1.0f;
		}
		spriteEffectTransform.localScale = scale;
	}
	
	public void HideSpriteEffect()
	{
		spriteEffect.sprite = null;
	}
	
	public void EndCold()
	{
		HideSpriteEffect();
		SetTimeScale(1f);
	}
	
	/// <summary>
	/// Hiding also clears the overlay effects and ends every status.
	/// </summary>
	public override void HideObject()
	{	
		base.HideObject();
		HideBonusMissionEffect();	
		HideBacchusEffect();	
		HideHeroEffect();
		ExitStatus();
	}
	
	public void ExitStatus()
	{
		foreach(EKUnitStatus status in mEKStatusPool.Values)
		{
			status.Exit();
		}
	}
	
	#region skill
	/// <summary>
	/// Starts the rune's skill only if no skill is in use, the rune is known and its cooldown has
	/// ended, and returns whether it started.
	/// </summary>
	public virtual bool AttatchSkill( Rune rune )
	{
		if( useSkill == null && skills.ContainsKey(rune) && !skills[rune].IsCool())
		{
			AttatchSkill(skills[rune] );
			return true;
		}
		return false;
	}

	/// <summary>
	/// Refuses while another skill is in use or this one is cooling down. Otherwise it marks the
	/// skill in use, readies it and sends SPECIAL_ATTACK; no other skill can start until
	/// ReleaseSkill clears useSkill.
	/// </summary>
	public virtual void AttatchSkill( EKSkillDataWrapper skill )
	{
		if( useSkill != null || skill.IsCool() )
		{
			return;
		}
		useSkill = skill;
		useSkill.ReadySkill();
		
		CFSM.SendFSMMessage(this, FSM_INPUT.FSM_INPUT_ID_SPECIAL_ATTACK, 0.0f);
	}

	public virtual void ReleaseSkill()
	{
		useSkill = null;
	}

	/// <summary>
	/// The skill being cast, or null when none is; only this class and its subclasses set it.
	/// </summary>
	public EKSkillDataWrapper useSkill{ get; protected set; }

	#endregion
}
