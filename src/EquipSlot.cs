/*
 * Holds one loadout: six unit slots, three item slots, a summon and a helper, filled from JSON and
 * queried by position, by instance or by id. Init and Update rebuild the unit array from a "slots"
 * list, either by building new Unit objects or by reusing the ones in the caller's hasUnits
 * dictionary so that slots share those instances. Item choices are written through to
 * PlayerPrefsManager, while unit changes are posted to the server by EquipUnit. When
 * Synopsys.showSynopsys is set, the item, summon and helper getters return placeholder values
 * instead of the stored ones. The static purchase methods buy a Slot product with store money or
 * in-game wealth, log the purchase and refresh the lobby.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EquipSlot : global::Entity
{
    /// <summary>
    /// Set only by Init and Update, which fall back to 5 when the JSON has no slotNumber; an
    /// instance made without data keeps 0.
    /// </summary>
    public int slotNumber
    {
        get;
        protected set;
    }

    /// <summary>
    /// Six unit positions indexed by each slot entry's orderNumber; null means empty. The unitSlots
    /// getter hands out this same array, so callers can write into it directly.
    /// </summary>
    protected Unit[] m_unitSlots = new Unit[6];

    public Unit[] unitSlots
    {
        get
        {
            return m_unitSlots;
        }
    }

    /// <summary>
    /// Counts null entries across all six positions; for example, units at 0 and 3 give 4.
    /// </summary>
    public int GetEmptyUnitSlotCnt()
    {
        int cnt = 0;

        for (int j = 0; j < m_unitSlots.Length; j++)
        {
            if (m_unitSlots[j] == null)
                ++cnt;
        }

        return cnt;
    }

    /// <summary>
    /// True only when all six positions are null, that is, when the empty count equals the array
    /// length.
    /// </summary>
    public bool isUnitSlotEmpty()
    {
        return GetEmptyUnitSlotCnt() == m_unitSlots.Length;
    }

    /// <summary>
    /// Matches by reference, so a different Unit object built from the same data is not found;
    /// CheckSameUnitEquip matches on unitID instead.
    /// </summary>
    public bool CheckUnitEquip(Unit unit)
    {
        for (int j = 0; j < m_unitSlots.Length; j++)
        {
            if (m_unitSlots[j] == unit)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the occupant of the lowest-index filled slot. With 0 and 1 empty and 2 filled, it
    /// returns slot 2's unit. It returns null when all are empty.
    /// </summary>
    public Unit GetProfilUnit()
    {
        for (int j = 0; j < m_unitSlots.Length; j++)
        {
            if (m_unitSlots[j] != null)
                return m_unitSlots[j];
        }
        return null;
    }

    /// <summary>
    /// Matches on unitID rather than by reference, so any equipped unit sharing the given unit's
    /// unitID counts; a null argument returns false before the loop.
    /// </summary>
    public bool CheckSameUnitEquip(Unit unit)
    {
        if (unit == null) return false;
        for (int j = 0; j < m_unitSlots.Length; j++)
        {
            if (m_unitSlots[j] && m_unitSlots[j].unitID == unit.unitID)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Reference match giving the first matching position, or -1 when this exact object is not
    /// placed.
    /// </summary>
    public int GetUnitEquipSlotIndex(Unit unit)
    {
        for (int j = 0; j < m_unitSlots.Length; j++)
        {
            if (m_unitSlots[j] == unit)
                return j;
        }

        return -1;
    }

    /// <summary>
    /// Looks up by the unit's id field, not unitID, skipping empty slots; returns -1 when none
    /// matches.
    /// </summary>
    public int GetUnitEquipSlotIndex(int id)
    {
        for (int j = 0; j < m_unitSlots.Length; j++)
        {
            if (m_unitSlots[j] && m_unitSlots[j].id == id)
                return j;
        }

        return -1;
    }

    /// <summary>
    /// Bounds-checked read: an index outside 0–5 gives null instead of throwing, the same result as
    /// an empty slot.
    /// </summary>
    public Unit GetEquipUnit(int slotIndex)
    {
        if (m_unitSlots.Length <= slotIndex || slotIndex < 0)
            return null;

        return m_unitSlots[slotIndex];
    }

    /// <summary>
    /// Returns the occupant's unitID; -1 covers both an out-of-range index and an empty slot, so
    /// callers cannot tell those apart.
    /// </summary>
    public int GetEquipUnitId(int slotIndex)
    {
        if (m_unitSlots.Length <= slotIndex || slotIndex < 0)
            return -1;

        if (m_unitSlots[slotIndex] == null)
            return -1;
        return m_unitSlots[slotIndex].unitID;
    }


    /// <summary>
    /// Three item positions, null meaning empty; EquipItem is the only method here that writes
    /// them.
    /// </summary>
    protected Item[] m_itemSlots = new Item[3];
    /// <summary>
    /// Fixed placeholder items, one per item slot, returned by itemSlots while
    /// Synopsys.showSynopsys is set; each is built with -1 as its first constructor argument.
    /// </summary>
    protected Item[] m_dummyItemSlots = new Item[] { new Item(-1, (int)Item.ItemType.atk, 1), new Item(-1, (int)Item.ItemType.def, 1), new Item(-1, (int)Item.ItemType.money, 1) };
    /// <summary>
    /// The flag is checked on every access, so a caller that keeps the returned array keeps
    /// whichever array it got, even after the flag changes.
    /// </summary>
    public Item[] itemSlots
    {
        get
        {
            if (!Synopsys.showSynopsys)
            {
                return m_itemSlots;
            }
            else
            {
                return m_dummyItemSlots;
            }
        }
    }

    /// <summary>
    /// An out-of-range slot is ignored with no storage write. Otherwise the slot is set and its
    /// itemId saved through PlayerPrefsManager, with -1 stored for a cleared slot, so memory and
    /// stored prefs stay in step.
    /// </summary>
    public void EquipItem(int slotNum, Item item)
    {
        if (slotNum < 0 || slotNum >= m_itemSlots.Length) return;

        m_itemSlots[slotNum] = item;
        if (item != null)
        {
            PlayerPrefsManager.SetEquipItemId(slotNum, item.itemId);
        }
        else
        {
            PlayerPrefsManager.SetEquipItemId(slotNum, -1);
        }
    }


    /// <summary>
    /// First null item position scanning from 0, or -1 when all three are filled.
    /// </summary>
    public int GetEmptyItemSlotIndex()
    {
        for (int j = 0; j < m_itemSlots.Length; j++)
        {
            if (m_itemSlots[j] == null)
                return j;
        }

        return -1;
    }

    /// <summary>
    /// True on either a reference match or an equal itemId in an occupied slot, so a separate Item
    /// object with the same itemId also counts.
    /// </summary>
    public bool CheckItemEquip(Item item)
    {
        for (int j = 0; j < m_itemSlots.Length; j++)
        {
            if (m_itemSlots[j] == item)
                return true;
            if (m_itemSlots[j] != null && m_itemSlots[j].itemId == item.itemId)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Matches by itemId only, skipping empty slots; returns -1 when no slot holds that itemId.
    /// </summary>
    public int GetItemEquipSlotIndex(Item item)
    {
        for (int j = 0; j < m_itemSlots.Length; j++)
        {
            if (m_itemSlots[j] != null && m_itemSlots[j].itemId == item.itemId)
                return j;
        }

        return -1;
    }

    /// <summary>
    /// Same itemId test as the Item overload, taking the id directly.
    /// </summary>
    public bool CheckItemEquip(int itemId)
    {
        for (int j = 0; j < m_itemSlots.Length; j++)
        {
            if (m_itemSlots[j] && m_itemSlots[j].itemId == itemId)
                return true;
        }
        return false;
    }


    protected Unit m_summonSlot;
    /// <summary>
    /// While Synopsys.showSynopsys is set this builds a new Unit on every read, so two reads give
    /// different objects and reference comparisons against the result never match.
    /// </summary>
    public Unit summonSlot
    {
        get
        {
            if (!Synopsys.showSynopsys)
            {
                return m_summonSlot;
            }
            else
            {
                return new Unit(-1, (int)Unit.UnitClass.Support, 50, 0, 0);
            }
        }
    }

    public void EquipSummon(Unit unit)
    {
        m_summonSlot = unit;
    }

    /// <summary>
    /// Stored helper; the getter hides it and returns null while Synopsys.showSynopsys is set.
    /// </summary>
    protected Entity m_helperSlot;
    public Entity helperSlot
    {
        get
        {
            if (!Synopsys.showSynopsys)
            {
                return m_helperSlot;
            }
            return null;
        }
    }

    public void EquipHelper(Entity entity)
    {
        m_helperSlot = entity;
    }

    /// <summary>
    /// With null data nothing is read, so id and slotNumber keep their defaults and every slot
    /// stays empty.
    /// </summary>
    public EquipSlot(JSONObject data = null)
    {
        if (data != null)
        {
            Init(data);
        }
    }

    /// <summary>
    /// Same as the other constructor, but Init places the Unit objects found in hasUnits instead of
    /// building new ones.
    /// </summary>
    public EquipSlot(JSONObject data, Dictionary<int, Unit> hasUnits)
    {
        if (data != null)
        {
            Init(data, hasUnits);
        }
    }

    // Init instance
    public override void Init(JSONObject data)
    {
        // A missing id becomes -1 and a missing slotNumber becomes 5.
        id = data.GetInt("id", -1);
        slotNumber = data.GetInt("slotNumber", 5);
        // When a slots list is present, all six positions are cleared first so that positions
        // absent from the list end up empty. Then a fresh Unit is built from each entry's hasUnit
        // and placed at that entry's orderNumber, which must fall within 0–5, the array size. An
        // entry without hasUnit leaves its position empty.
        if (data.Get("slots") != null)
        {
            for (int i = 0; i < unitSlots.Length; i++)
                unitSlots[i] = null;
            List<JSONObject> datas = data.GetJSONList("slots");
            for (int i = 0; i < datas.Count; i++)
            {
                if (i < datas.Count)
                {
                    JSONObject hasUnitData = datas[i].GetJSONObject("hasUnit");
                    if (hasUnitData != null)
                    {
                        unitSlots[datas[i].GetInt("orderNumber")] = new Unit(hasUnitData);
                    }
                }
            }
        }
        else
        {
            // Unlike Update, a missing slots list empties every position.
            for (int i = 0; i < unitSlots.Length; i++)
                unitSlots[i] = null;
        }
    }

    // Update instance
    public override void Update(JSONObject data)
    {
        // Only keys present in data are applied, so a partial payload keeps the other fields as
        // they were.
        if (data.Get("id") != null)
            id = data.GetInt("id");
        if (data.Get("slotNumber") != null)
            slotNumber = data.GetInt("slotNumber", 5);
        // Same rebuild as Init; without a slots key the current units are kept.
        if (data.Get("slots") != null)
        {
            for (int i = 0; i < unitSlots.Length; i++)
                unitSlots[i] = null;
            List<JSONObject> datas = data.GetJSONList("slots");
            for (int i = 0; i < datas.Count; i++)
            {
                if (i < datas.Count)
                {
                    JSONObject hasUnitData = datas[i].GetJSONObject("hasUnit");
                    if (hasUnitData != null)
                        unitSlots[datas[i].GetInt("orderNumber")] = new Unit(hasUnitData);
                }
            }
        }
    }

    // Init instance
    public void Init(JSONObject data, Dictionary<int, Unit> hasUnits)
    {
        id = data.GetInt("id", -1);
        slotNumber = data.GetInt("slotNumber", 5);
        if (data.Get("slots") != null)
        {
            for (int i = 0; i < unitSlots.Length; i++)
                unitSlots[i] = null;
            List<JSONObject> datas = data.GetJSONList("slots");
            // The loop runs over the six positions, so at most six list entries are read and any
            // entries beyond that are skipped.
            for (int i = 0; i < unitSlots.Length; i++)
            {
                if (i < datas.Count)
                {
                    JSONObject hasUnitData = datas[i].GetJSONObject("hasUnit");
                    // Only units whose hasUnit id is a key in hasUnits are placed; other entries
                    // leave the slot empty. The slot then holds the very object from the
                    // dictionary, so CheckUnitEquip and GetUnitEquipSlotIndex(Unit) match the
                    // instances the caller keeps.
                    if (hasUnitData != null && hasUnits.ContainsKey(hasUnitData.GetInt("id")))
                    {
                        unitSlots[datas[i].GetInt("orderNumber")] = hasUnits[hasUnitData.GetInt("id")];
                    }
                }
            }
        }
    }

    // Update instance
    public void Update(JSONObject data, Dictionary<int, Unit> hasUnits)
    {
        // Partial update as in the other Update; a missing slots key keeps the current units.
        if (data.Get("id") != null)
            id = data.GetInt("id");
        if (data.Get("slotNumber") != null)
            slotNumber = data.GetInt("slotNumber", 5);
        if (data.Get("slots") != null)
        {
            for (int i = 0; i < unitSlots.Length; i++)
                unitSlots[i] = null;
            List<JSONObject> datas = data.GetJSONList("slots");
            for (int i = 0; i < unitSlots.Length; i++)
            {
                if (i < datas.Count)
                {
                    JSONObject hasUnitData = datas[i].GetJSONObject("hasUnit");
                    if (hasUnitData != null && hasUnits.ContainsKey(hasUnitData.GetInt("id")))
                    {
                        // Refreshes the shared Unit from the slot's hasUnit payload before placing
                        // it, so the change shows wherever that instance is referenced.
                        hasUnits[hasUnitData.GetInt("id")].Update(hasUnitData);
                        unitSlots[datas[i].GetInt("orderNumber")] = hasUnits[hasUnitData.GetInt("id")];
                    }
                }
            }
        }
    }

    private static JSON.CallbackJSON ws;
    /// <summary>
    /// Pairs slotIds[i] with units[i], so units must have at least as many entries as slotIds. A
    /// null unit sends an entry with orderNumber but no hasUnitId. Nothing in this object changes
    /// locally. The entities list names the user's id and unitSlot fields, and the callback, if
    /// given, receives every status and body unchanged.
    /// </summary>
    public static void EquipUnit(List<int> slotIds, List<Unit> units, JSON.CallbackJSON callBack)
    {
        var slots = new List<Dictionary<string, object>>();

        for (int i = 0; i < slotIds.Count; i++)
        {
            var dic = new Dictionary<string, object>();
            dic.Add("orderNumber", slotIds[i]);
            if (units[i] != null)
                dic.Add("hasUnitId", units[i].id);
            slots.Add(dic);
        }

        var entities = new List<Dictionary<string, object>>();
        entities.Add(Util.CreateEntityReq("user", -1, new object[] { "id", "unitSlot" }, null));

        JSON.post(Config.URL_SLOT_CHANGE, new Dictionary<string, object>() {
            { "slots",   slots },
            { "entities",   entities }
        }, (HttpManager.HttpStatus httpStatus, JSONObject data) =>
        {
            if (callBack != null) callBack(httpStatus, data);
        }, Aes.Type.Default, true);
    }

    /// <summary>
    /// Picks the first product whose productType is Slot, then branches on its price type. A market
    /// price goes through BillingManager and, after a successful store purchase, through
    /// DeliveryProduct. Any other price is checked against the user's wealth and then bought
    /// through BuyProduct. Both paths play the lever sound and refresh the lobby on success, and
    /// show the server's error message otherwise.
    /// </summary>
    public static void BuySlot()
    {
        ProductData productData = null;
        for (int i = 0; i < ProductTable.itemDataList.Count; i++)
        {
            productData = ProductTable.itemDataList[i];
            if (productData.productType == ProductData.ProductType.Slot)
                break;
        }

        if (productData.priceType == Wealth.WealthType.market)
        {
            SA_Singleton<BillingManager>.Instance.BuyItem(productData.data, (bool buySuccess, string buyMessage) =>
            {
                if (buySuccess)
                {
                    DeliveryProduct(productData.id, (HttpManager.HttpStatus httpStatus, JSONObject result) =>
                    {
                        if (httpStatus == HttpManager.HttpStatus.Ok)
                        {
                            bool success = result.GetBoolean("success");
                            int status = result.GetInt("status");

                            if (success == true)
                            {
                                SoundManager.instance.PlayUISound(SoundManager.SoundType.effect, SoundManager.effectSoundName.slotmachine_lever.ToString(), false);
                                LobbyUIManager.Instance.Refresh();
                            }
                            else
                            {
                                // The error may arrive as a single object or as a list; for a list
                                // the first entry's message is used, and if neither is present the
                                // popup gets an empty string.
                                string message = string.Empty;
                                JSONObject error = result.GetJSONObject("error");
                                if (error != null)
                                {
                                    message = error.GetString("message");
                                }
                                else
                                {
                                    List<JSONObject> errors = result.GetJSONList("error");
                                    if (errors != null && errors.Count > 0)
                                        message = errors[0].GetString("message");
                                }
                               InfoPopup.ShowWarningPopup( message, true );
                            }
                        }
                    });
                }
            });
        }
        else
        {
            // Stone is the starting value, so a price type other than gold, stone or friendPoint
            // is compared against stone.
            int myPrice = User.myInfo.wealth.stone;
            switch (productData.priceType)
            {
                case Wealth.WealthType.gold: myPrice = User.myInfo.wealth.gold; break;
                case Wealth.WealthType.stone: myPrice = User.myInfo.wealth.stone; break;
                case Wealth.WealthType.friendPoint: myPrice = User.myInfo.wealth.friendPoint; break;
            }

            // Not enough wealth: the fail sound plays and a popup asks whether to open the shop.
            // The text key is built from the enum name; for example, gold gives
            // Shortagegold_GotoShop.
            if (myPrice < productData.price)
            {
                SoundManager.instance.PlayUISound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_fail.ToString(), false);
                EarthKeeperPopupUI.ShowYesNoPopup(LangPack.Get(string.Format("Shortage{0}_GotoShop", productData.priceType.ToString())), () =>
                {
                    // Opens the product popup for the ProductType that has the same integer value
                    // as the price type.
                    EarthKeeperPopupUI.ShowProductPopup(LobbyUIManager.Instance.uiCamera.transform, (ProductData.ProductType)productData.priceType);
                }, null, LobbyUIManager.Instance.uiCamera.transform.transform);
            }
            else
            {
                SoundManager.instance.PlayUISound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString(), false);
                BuyProduct(productData.id, (HttpManager.HttpStatus httpStatus, JSONObject result) =>
                {
                    if (httpStatus == HttpManager.HttpStatus.Ok)
                    {
                        bool success = result.GetBoolean("success");
                        int status = result.GetInt("status");

                        if (success == true)
                        {
                            SoundManager.instance.PlayUISound(SoundManager.SoundType.effect, SoundManager.effectSoundName.slotmachine_lever.ToString(), false);
                            LobbyUIManager.Instance.Refresh();
                        }
                        else
                        {
                            string message = string.Empty;
                            JSONObject error = result.GetJSONObject("error");
                            if (error != null)
                            {
                                message = error.GetString("message");
                            }
                            else
                            {
                                List<JSONObject> errors = result.GetJSONList("error");
                                if (errors != null && errors.Count > 0)
                                    message = errors[0].GetString("message");
                            }
                           InfoPopup.ShowWarningPopup(message, true);
                        }
                    }
                });
            }
        }
    }

    /// <summary>
    /// Posts the purchase with an entities list naming the user's id, wealth and unitSlot. On an Ok
    /// status it logs the product's id, type, takePrice, price type and price, then calls the
    /// callback. On any other status it shows a retry popup: retry repeats the whole call with the
    /// same arguments, and closing drops it, so the callback is never called for a failed request.
    /// </summary>
    public static void BuyProduct(int productId, JSON.CallbackJSON callBack)
    {
        var entities = new List<Dictionary<string, object>>();
        entities.Add(Util.CreateEntityReq("user", -1, new object[] { "id", "wealth", "unitSlot" }, null));

        JSON.post(Config.URL_PRODUCT_BUY, new Dictionary<string, object>() {
            { "productId",   productId },
            { "entities",   entities }
        }, (HttpManager.HttpStatus httpStatus, JSONObject data) =>
        {
            if (httpStatus == HttpManager.HttpStatus.Ok)
            {
                bool success = data.GetBoolean("success");
                int status = data.GetInt("status");
                ProductData productData = ProductTable.GetProductData(productId);

                SendLog.Send(SendLog.LogType.Event_Lobby_BuyProduct, new Dictionary<string, string>()
                {
                    { "productID", productData.id.ToString() },
                    { "productType", productData.productType.ToString() },
                    { "productTake", productData.takePrice.ToString() },
                    { "priceType", productData.priceType.ToString() },
                    { "price", productData.price.ToString() }
                });

                if (callBack != null) callBack(httpStatus, data);
            }
            else
            {
                // 서버 통신 실패 시.            
                ConnectErrorPopup.ShowRetryPopup(() => // 재접속.
                    {
                        BuyProduct(productId, callBack);
                    },
                    () => // 끔.
                    {
                    });
            }
        }, Aes.Type.Default, true);
    }


    public static void DeliveryProduct(int productId, JSON.CallbackJSON callBack)
    {
        var entities = new List<Dictionary<string, object>>();
        entities.Add(Util.CreateEntityReq("user", -1, new object[] { "id", "wealth", "unitSlot" }, null));

        ProductData productData = ProductTable.GetProductData(productId);
        // The product's data string, the same value BuySlot passes to BillingManager.BuyItem, is
        // sent as itemId. Failure handling matches BuyProduct, with a retry popup and no callback.
        string itemId = productData.data;

        JSON.post(Config.URL_PRODUCT_DELIVERY, new Dictionary<string, object>() {
            { "itemId",   itemId },
            { "entities",   entities }
        }, (HttpManager.HttpStatus httpStatus, JSONObject data) =>
        {
            if (httpStatus == HttpManager.HttpStatus.Ok)
            {
                bool success = data.GetBoolean("success");
                int status = data.GetInt("status");

                // Market purchases log a revenue event whose price comes from the billing product
                // details for the same data string, with currency fixed to JPY and quantity 1.
                // Other price types log the same lobby event as BuyProduct.
                if (productData.priceType == Wealth.WealthType.market)
                {
                    HSPPaymentProductInfo hspInfo = SA_Singleton<BillingManager>.Instance.GetProductDetailInfo(productData.data);

                    SendLog.Send(SendLog.LogType.Event_Revenue_Purchase_Result, new Dictionary<string, string>()
                    {
                        { "productID", productData.id.ToString() },
                        { "productType", productData.productType.ToString() },
                        { "productTake", productData.takePrice.ToString() },
                        { "currencyCode", "JPY" },
                        { "price", hspInfo.GetPrice().ToString() },
                        { "af_content_id", productData.id.ToString() },
                        { "af_currency", "JPY" },
                        { "af_price", hspInfo.GetPrice().ToString() },
                        { "af_quantity", "1" },
                        { "af_revenue", hspInfo.GetPrice().ToString() }
                    });
                }
                else
                {
                    SendLog.Send(SendLog.LogType.Event_Lobby_BuyProduct, new Dictionary<string, string>()
                    {
                        { "productID", productData.id.ToString() },
                        { "productType", productData.productType.ToString() },
                        { "productTake", productData.takePrice.ToString() },
                        { "priceType", productData.priceType.ToString() },
                        { "price", productData.price.ToString() }
                    });
                }

                if (callBack != null) callBack(httpStatus, data);
            }
            else
            {
                // 서버 통신 실패 시.            
                ConnectErrorPopup.ShowRetryPopup(() => // 재접속.
                {
                    DeliveryProduct(productId, callBack);
                },
                    () => // 끔.
                {
                });
            }
        }, Aes.Type.Default, true);
    }
}
