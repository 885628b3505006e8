/*
 * Spawns a lineup over time for the base camp on the same GameObject. SetAppearEntityInfo loads
 * the slot list sorted by appear time and appends the hero slot. After that, StageManager's state
 * update drives OnUpdateReapawn. While the camp is active and alive in Play, it advances a running
 * timer and, whenever the current slot's appear time is reached, summons a hero, respawns a unit
 * or fires an item effect for that camp. Each spawned slot is reported through onRespawnObj and
 * moves appearIndex forward, which also feeds remainRespawnCount.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using BestHTTP;
using CytaVan;

public class PVPRespawnController : MonoBehaviour
{
    /// <summary>
    /// Raised for each slot whose type is handled, with the owning camp, the slot and the spawned
    /// object; the object is null for item slots. The empty default delegate lets Invoke run with
    /// no subscribers.
    /// </summary>
    public event System.Action<TObject.CampType, PVPSlotInfo, TObject> onRespawnObj = delegate { };
    
    public BaseCampObject ownerBaseCampObject { get; private set; }
    public User.FriendInfo userInfo { get; private set; }
    /// <summary>
    /// Ordered by appear time and null until SetAppearEntityInfo runs. That call must come before
    /// the stage reaches Play with an active, live camp, or the update handler dereferences null.
    /// </summary>
    public List<PVPSlotInfo> respawnInfos { get; private set; }

    private CSecureVar<int> se_appearIndex = new CSecureVar<int>();
    /// <summary>
    /// Index of the next slot to spawn, read and written through the CSecureVar wrapper rather than
    /// a plain field.
    /// </summary>
    public int appearIndex
    {
        get { return se_appearIndex.Get(); }
        set { se_appearIndex.Set(value); }
    }

    /// <summary>
    /// Seconds accumulated only on qualifying Play updates and never reset here, so each appear
    /// time is measured from the first such update, not from the previous spawn.
    /// </summary>
    private float m_appearTimer = 0f;

    void Start()
    {
        // BaseCampObject is looked up on this GameObject; if it is absent, the update handler does
        // nothing.
        ownerBaseCampObject = GetComponent<BaseCampObject>();

        StageManager.Instance.onUpdateState += OnUpdateReapawn;
    }

    void OnDestory()
    {
        StageManager.Instance.onUpdateState -= OnUpdateReapawn;
    }

    public int remainRespawnCount()
    {
        // Counts the appended hero slot too. Example: 6 entries with appearIndex 4 gives 2; Max
        // keeps the result at 0 once the index passes the end.
        return Mathf.Max(respawnInfos.Count - appearIndex, 0);
    }

    public void OnUpdateReapawn(StageManager.StageState state)
    {
        if (ownerBaseCampObject != null && ownerBaseCampObject.isActive == true && ownerBaseCampObject.isLive == true &&
            state == StageManager.StageState.Play)
        {
            // At most one slot is consumed per update, so two slots with the same appear time
            // spawn on consecutive updates.
            if (respawnInfos.Count > appearIndex)
            {
                m_appearTimer += Time.deltaTime;
                if (respawnInfos[appearIndex].appearTime <= m_appearTimer)
                {
                    // Slots are matched by runtime type; a slot that is none of Hero, Unit or Item
                    // still advances appearIndex, but no event is raised.
                    if (respawnInfos[appearIndex].slot is Hero)
                    {
                        UnitObject heroObj = null;

                        if (ownerBaseCampObject.currentCamp == TObject.CampType.Player)
                        {
                            // Hero summoning takes no slot data; the camp alone picks the player
                            // or the enemy summon.
                            heroObj = ObjectManager.Instance.SummonPlayerHero(false);
                        }
                        else
                        {
                            heroObj = ObjectManager.Instance.SummonEnemyHero();
                        }

                        onRespawnObj.Invoke(ownerBaseCampObject.currentCamp, respawnInfos[appearIndex], heroObj);
                    }
                    else if (respawnInfos[appearIndex].slot is Unit)
                    {
                        Unit unit = respawnInfos[appearIndex].slot as Unit;

                        UnitObject spawnObj = ObjectManager.Instance.RespawnUnit(ownerBaseCampObject, unit, true);

                        onRespawnObj.Invoke(ownerBaseCampObject.currentCamp, respawnInfos[appearIndex], spawnObj);
                    }
                    else if (respawnInfos[appearIndex].slot is Item)
                    {
                        Item item = respawnInfos[appearIndex].slot as Item;

                        // The event is raised before the item effect runs, and it carries no
                        // spawned object.
                        onRespawnObj.Invoke(ownerBaseCampObject.currentCamp, respawnInfos[appearIndex], null);

                        // Effects are mirrored by camp. FireBall targets the user's own camp type
                        // and WindStorm the opposite one; stop time and auras switch to the
                        // camp-specific sub-state with the item table's value; Nuclear is the same
                        // for both. Item IDs outside these cases only raise the event.
                        if (ownerBaseCampObject.currentCamp == TObject.CampType.Player)
                        {
                            switch ((ItemObject.ItemType)item.itemId)
                            {
                                case ItemObject.ItemType.FireBall:
                                    SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.item_fireball_1.ToString());
                                    ObjectManager.Instance.ShowFireBall(TObject.CampType.Player);
                                    break;
                                case ItemObject.ItemType.StopTime:
                                    SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.item_stoptime.ToString());
                                    StageManager.Instance.ChangeSubState(StageManager.StageSubState.PlayerBlizzard, ItemTable.itemDataList[item.itemId].value);
                                    break;
                                case ItemObject.ItemType.Nuclear:
                                    SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.item_nuclear_1.ToString());
                                    ObjectManager.Instance.ShowNuclear();
                                    break;
                                case ItemObject.ItemType.AttackAura:
                                    StageManager.Instance.ChangeSubState(StageManager.StageSubState.PlayerAttackAura, ItemTable.itemDataList[item.itemId].value);
                                    break;
                                case ItemObject.ItemType.DefenseAura:
                                    StageManager.Instance.ChangeSubState(StageManager.StageSubState.PlayerDefenceAura, ItemTable.itemDataList[item.itemId].value);
                                    break;
                                case ItemObject.ItemType.WindStorm:
                                    SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.item_windstorm.ToString());
                                    ObjectManager.Instance.ShowWindStorm(TObject.CampType.Enemy);
                                    break;
                            }
                        }
                        else
                        {
                            switch ((ItemObject.ItemType)item.itemId)
                            {
                                case ItemObject.ItemType.FireBall:
                                    SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.item_fireball_1.ToString());
                                    ObjectManager.Instance.ShowFireBall(TObject.CampType.Enemy);
                                    break;
                                case ItemObject.ItemType.StopTime:
                                    SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.item_stoptime.ToString());
                                    StageManager.Instance.ChangeSubState(StageManager.StageSubState.EnemyBlizzard, ItemTable.itemDataList[item.itemId].value);
                                    break;
                                case ItemObject.ItemType.Nuclear:
                                    SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.item_nuclear_1.ToString());
                                    ObjectManager.Instance.ShowNuclear();
                                    break;
                                case ItemObject.ItemType.AttackAura:
                                    StageManager.Instance.ChangeSubState(StageManager.StageSubState.EnemyAttackAura, ItemTable.itemDataList[item.itemId].value);
                                    break;
                                case ItemObject.ItemType.DefenseAura:
                                    StageManager.Instance.ChangeSubState(StageManager.StageSubState.EnemyDefenceAura, ItemTable.itemDataList[item.itemId].value);
                                    break;
                                case ItemObject.ItemType.WindStorm:
                                    SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.item_windstorm.ToString());
                                    ObjectManager.Instance.ShowWindStorm(TObject.CampType.Player);
                                    break;
                            }
                        }
                    }

                    // Advanced after every due slot whatever its type, so a slot is never handled
                    // twice.
                    ++appearIndex;
                }
            }
        }
    }

    public void SetAppearEntityInfo(User.FriendInfo userInfo)
    {
        this.userInfo = userInfo;
        // Replaces any earlier list and restarts from index 0; m_appearTimer is not reset.
        this.respawnInfos = userInfo.pvpSlot.GetSlotList(PVPSlot.SortType.AppearTime);

        if (respawnInfos.Count > 0)
        {
            if (userInfo.heroSlot != null)
            {
                // The hero is queued 2 seconds after the last slot; for example, a last slot at 30
                // s puts the hero at 32 s. With no slots, the hero is not added at all.
                respawnInfos.Add(new PVPSlotInfo(-1, respawnInfos[respawnInfos.Count - 1].appearTime + 2f, userInfo.heroSlot));
            }
        }

        appearIndex = 0;
    }
}
