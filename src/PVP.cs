/*
 * Holds PvP season times, two rankings, the enemies the player can pick from and the PvP shop
 * products, all as static state. UpdateData applies each section a server payload contains;
 * ranking and enemy entries take their user objects from OtherUserManager's shared cache, except
 * the player's own entry, which is User.myInfo itself. GetEnemyUser, GetTotalRank and
 * GetPVPShopProduct call the server only when their cached data is empty or stale, and offer retry
 * popups when a request fails with nothing cached.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class PVP
{
    public static Dictionary<int, User.FriendInfo> ranking = new Dictionary<int, User.FriendInfo>();
    public static DateTime startTime;
    public static DateTime endTime;
    /// <summary>
    /// True when the current time is before startTime or after endTime; both stay DateTime.MinValue
    /// until UpdateData sets them, so it reads true until then.
    /// </summary>
    public static bool isCalc { get { return startTime > Timef.time || endTime < Timef.time; } }

    /// <summary>
    /// 전체 유저 랭킹
    /// </summary>
    public static Dictionary<int, User.FriendInfo> totalRanking = new Dictionary<int, User.FriendInfo>();

    /// <summary>
    /// 적으로 등록 가능한 유저
    /// </summary>
    protected static Dictionary<int, User.FriendInfo> mEnemyUsers = new Dictionary<int, User.FriendInfo>(); // 적으로 등록된 유저.
    static DateTime refreshEnemyTime;
    static DateTime refreshTotalRankTime;

    public static DateTime shopProductUpdated;
    public static List<ProductData> shopProducts = new List<ProductData>();

    /// <summary>
    /// Reconciles ranking with the response the same way OtherUserManager's list updates do. The
    /// player's own row updates User.myInfo and stores that object without taking a cache
    /// reference. If User.myInfo is null nothing is added, yet the response ids are still struck
    /// from removeKeys, so existing entries with those ids stay as they were.
    /// </summary>
    public static void UpdateRankings(List<JSONObject> rankingDatas)
    {
        if (ranking == null) { ranking = new Dictionary<int, User.FriendInfo>(); }
        List<int> removeKeys = new List<int>(ranking.Keys);
        User.FriendInfo otherUser;
        foreach (JSONObject data in rankingDatas)
        {
            if (data.Get("id") == null) { continue; }
            int id = data.GetInt("id");
            removeKeys.Remove(id);
            if (User.myInfo != null)
            {
                if (User.myInfo.id == id)
                {
                    User.myInfo.Update(data);
                    if (!ranking.ContainsKey(id))
                    {
                        ranking.Add(id, User.myInfo);
                    }
                    else if (ranking[id] != User.myInfo)
                    {
                        ranking[id] = User.myInfo;
                    }
                }
                else
                {
                    otherUser = OtherUserManager.UpdateUserData(data);

                    if (!ranking.ContainsKey(otherUser.id))
                    {
                        ranking.Add(otherUser.id, OtherUserManager.GetUserData(otherUser.id));
                    }
                    else if (ranking[otherUser.id] != otherUser)
                    {
                        ranking[otherUser.id] = OtherUserManager.GetUserData(otherUser.id);
                    }
                }
            }
        }
        // Dropped ids are released in the cache; for the player's own id RemoveUserData does
        // nothing unless that id is also cached there.
        foreach (int id in removeKeys)
        {
            ranking.Remove(id);
            OtherUserManager.RemoveUserData(id);
        }
    }

    /// <summary>
    /// Same logic as UpdateRankings, applied to totalRanking.
    /// </summary>
    public static void UpdateTotalRankings(List<JSONObject> rankingDatas)
    {
        if (totalRanking == null) { totalRanking = new Dictionary<int, User.FriendInfo>(); }
        List<int> removeKeys = new List<int>(totalRanking.Keys);
        User.FriendInfo otherUser;
        foreach (JSONObject data in rankingDatas)
        {
            if (data.Get("id") == null) { continue; }
            int id = data.GetInt("id");
            removeKeys.Remove(id);
            if (User.myInfo != null)
            {
                if (User.myInfo.id == id)
                {
                    User.myInfo.Update(data);
                    if (!totalRanking.ContainsKey(id))
                    {
                        totalRanking.Add(id, User.myInfo);
                    }
                    else if (totalRanking[id] != User.myInfo)
                    {
                        totalRanking[id] = User.myInfo;
                    }
                }
                else
                {
                    otherUser = OtherUserManager.UpdateUserData(data);

                    if (!totalRanking.ContainsKey(otherUser.id))
                    {
                        totalRanking.Add(otherUser.id, OtherUserManager.GetUserData(otherUser.id));
                    }
                    else if (totalRanking[otherUser.id] != otherUser)
                    {
                        totalRanking[otherUser.id] = OtherUserManager.GetUserData(otherUser.id);
                    }
                }
            }
        }
        foreach (int id in removeKeys)
        {
            totalRanking.Remove(id);
            OtherUserManager.RemoveUserData(id);
        }
    }

    // upate
    public static void UpdateData(JSONObject data)
    {
        // Each section is applied only when its key is present, so a partial payload leaves the
        // other parts untouched.
        if (data.Get("pvp") != null)
        {
            JSONObject pvpData = data.GetJSONObject("pvp");

            // A missing startTime defaults to now and a missing endTime to seven hours from now;
            // both pass through the yyyyMMddHHmmss format, and a malformed string throws.
            startTime = DateTime.ParseExact(pvpData.GetString("startTime", Timef.time.ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            endTime = DateTime.ParseExact(pvpData.GetString("endTime", Timef.time.AddHours(7).ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }

        if (data.Get("pvpRanking") != null)
        {
            UpdateRankings(data.GetJSONList("pvpRanking"));
        }

        if (data.Get("pvpTotalRanking") != null)
        {
            UpdateTotalRankings(data.GetJSONList("pvpTotalRanking"));
        }

        if (data.Get("pvpProducts") != null)
        {
            UpdateShopProducts(data.GetJSONList("pvpProducts"));
        }
    }

    /// <summary>
    /// Clears the three dictionaries without calling OtherUserManager.RemoveUserData, unlike
    /// ClearEnemyInfo; selectEnemy, the season times and the shop products are left as they are.
    /// </summary>
    public static void Reset()
    {
        if (ranking != null) { ranking.Clear(); }
        if (totalRanking != null) { totalRanking.Clear(); }
        if (enemyUsers != null) { enemyUsers.Clear(); }
    }

    public static Dictionary<int, User.FriendInfo> enemyUsers
    {
        get { return mEnemyUsers; }
    }

    public static User.FriendInfo selectEnemy { get; private set; } // 선택한 대상.

    /// <summary>
    /// Stores the reference as given, without checking it against enemyUsers.
    /// </summary>
    public static void SelectEnemy(User.FriendInfo enemy)
    {
        selectEnemy = enemy;
    }

    /// <summary>
    /// Data must carry an id because UpdateUserData returns null otherwise; UpdateEnemys skips such
    /// entries before calling this.
    /// </summary>
    public static void UpdateEnemy(JSONObject data)
    {
        User.FriendInfo otherUser = OtherUserManager.UpdateUserData(data);

        if (!mEnemyUsers.ContainsKey(otherUser.id))
        {
            mEnemyUsers.Add(otherUser.id, OtherUserManager.GetUserData(otherUser.id));
        }
        else if (mEnemyUsers[otherUser.id] != otherUser)
        {
            mEnemyUsers[otherUser.id] = OtherUserManager.GetUserData(otherUser.id);
        }
    }

    /// <summary>
    /// Enemies missing from the new response are dropped and their cache references released, as in
    /// the other list updates.
    /// </summary>
    public static void UpdateEnemys(List<JSONObject> datas)
    {
        List<int> removeKeys = new List<int>(mEnemyUsers.Keys);
        foreach (JSONObject data in datas)
        {
            if (data.Get("id") == null) { continue; }
            int id = data.GetInt("id");
            removeKeys.Remove(id);
            if (data != null) { UpdateEnemy(data); }
        }
        foreach (int id in removeKeys)
        {
            mEnemyUsers.Remove(id);
            OtherUserManager.RemoveUserData(id);
        }
    }

    public static void ClearEnemyInfo()
    {
        // Keys are copied before Clear so each enemy's cache reference can still be released
        // afterwards.
        List<int> removeKeys = new List<int>(mEnemyUsers.Keys);
        mEnemyUsers.Clear();
        foreach (int id in removeKeys)
        {
            OtherUserManager.RemoveUserData(id);
        }
    }

    public static float RefreshEnemyRemainTime()
    {
        // Seconds left in the 10000 ms refresh window. Example: a refresh 4000 ms ago gives (10000
        // - 4000) / 1000 = 6.0; once the window has passed the result is negative.
        return (refreshEnemyTime.Ticks / TimeSpan.TicksPerMillisecond + 10000 - Timef.time.Ticks / TimeSpan.TicksPerMillisecond) / 1000f;
    }

    /// <summary>
    /// Always returns true. callBack gets true when cached enemies are reused or a fetch succeeds,
    /// and false when the server reports failure or the request fails.
    /// </summary>
    public static bool GetEnemyUser(Action<bool> callBack)
    {
        // 적 대상을 갱신하는 조건: (1) 적유저가 1명도 없을 때, (2) 10초가 지났을 때.
        if (mEnemyUsers.Count < 1 || (Timef.time.Ticks / TimeSpan.TicksPerMillisecond - refreshEnemyTime.Ticks / TimeSpan.TicksPerMillisecond) > 10000)
        {
            JSON.post(Config.URL_PVP_ENEMY, new Dictionary<string, object>() { }, (HttpManager.HttpStatus httpStatus, JSONObject data) =>
            {
                if (httpStatus == HttpManager.HttpStatus.Ok)
                {
                    bool isSuccess = data.GetBoolean("success");
                    int statusCode = data.GetInt("status");
                    if (isSuccess)
                    {
                        // Stamped only on success, so after a failed request the next call fetches
                        // again.
                        refreshEnemyTime = Timef.time;
                        if (data.Get("enemies") != null) { UpdateEnemys(data.GetJSONList("enemies")); }
                        if (callBack != null) { callBack(true); }
                    }
                    else
                    {
                        string errorMessage = string.Empty;
                        if (data.GetJSONObject("error") != null) { errorMessage = data.GetJSONObject("error").GetString("message"); }
                        else if (data.GetJSONList("error") != null) { List<JSONObject> list = data.GetJSONList("error"); if (list.Count > 0) { errorMessage = list[0].GetString("message"); } }
                        // The callback runs before the warning popup is shown.
                        if (callBack != null) { callBack(false); }
                        InfoPopup.ShowWarningPopup(errorMessage, true);
                    }
                    
                }
                else
                {
                    // A retry popup appears only when no enemies are cached; declining it reports
                    // false, and with cached enemies false is reported without a popup.
                    if (enemyUsers.Count < 1)
                    {
                        ConnectErrorPopup.ShowRetryPopup(() =>
                        {
                            GetEnemyUser(callBack);
                        }, () =>
                        {
                            if (callBack != null) { callBack(false); }
                        });
                    }
                    else
                    {
                        if (callBack != null) { callBack(false); }
                    }
                }
            });

            return true;
        }
        else
        {
            callBack(true);
            return true;
        }
    }
     
    public static void GetTotalRank(JSON.CallbackJSON callBack = null)
    {
        // With entries cached and a successful fetch at most 60000 ms ago, the callback gets Ok
        // and null data instead of a response.
        if (totalRanking.Count >= 1 && (Timef.time.Ticks / TimeSpan.TicksPerMillisecond) - (refreshTotalRankTime.Ticks / TimeSpan.TicksPerMillisecond) <= 60000)
        {
            if (callBack != null) { callBack(totalRanking.Count > 0 ? HttpManager.HttpStatus.Ok : HttpManager.HttpStatus.BadRequest, null); }
            return;
        }

        List<Dictionary<string, object>> entities = new List<Dictionary<string, object>>();
        entities.Add(Util.CreateEntityReq("pvpTotalRanking", -1, new object[] {
            "*"
        }));

        // This method does not call UpdateTotalRankings; it passes the response on to the
        // callback.
        JSON.post(Config.URL_ENTITY, new Dictionary<string, object>() { { "entities", entities } }, (HttpManager.HttpStatus httpStatus, JSONObject data) =>
        {
            // Success is judged from the response body: any response with a success key is handled
            // here whatever the HTTP status, and anything else counts as a connection failure.
            if (data != null && data.Get("success") != null)
            {
                bool isSuccess = data.GetBoolean("success");
                int statusCode = data.GetInt("status");
                if (isSuccess)
                {
                    refreshTotalRankTime = Timef.time;
                    if (callBack != null) { callBack(httpStatus, data); }
                }
                else
                {
                    string errorMessage = string.Empty;
                    if (data.GetJSONObject("error") != null) { errorMessage = data.GetJSONObject("error").GetString("message"); }
                    else if (data.GetJSONList("error") != null) { List<JSONObject> list = data.GetJSONList("error"); if (list.Count > 0) { errorMessage = list[0].GetString("message"); } }
                    InfoPopup.ShowWarningPopup(errorMessage, true);
                    // The callback gets BadRequest here regardless of the HTTP status that came
                    // back.
                    if (callBack != null) { callBack(HttpManager.HttpStatus.BadRequest, data); }
                }
            }
            else
            {
                if (totalRanking.Count < 1)
                {
                    // Only a retry action is passed here, unlike the other retry popups in this
                    // file, and it is offered only while totalRanking is empty.
                    ConnectErrorPopup.ShowRetryPopup(() =>
                    {
                        GetTotalRank(callBack);
                    });
                }
                else
                {
                    if (callBack != null) { callBack(httpStatus, data); }
                }
            }
        });
    }

    /// <summary>
    /// Linear search by id; returns null when no product matches.
    /// </summary>
    public static ProductData GetShopProductData(int productId)
    {
        for (int i = 0; i < shopProducts.Count; i++)
        {
            if (shopProducts[i].id == productId) { return shopProducts[i]; }
        }
        return null;
    }

    /// <summary>
    /// Replaces the whole list and stamps shopProductUpdated, which GetPVPShopProduct uses to
    /// decide whether the list is stale.
    /// </summary>
    public static void UpdateShopProducts(List<JSONObject> shopProductsData)
    {
        if (shopProducts == null) { shopProducts = new List<ProductData>(); }
        shopProducts.Clear();
        foreach (JSONObject ProductDataJSON in shopProductsData)
        {
            shopProducts.Add(new ProductData(ProductDataJSON));
        }

        shopProductUpdated = Timef.time;
    }

    public static void GetPVPShopProduct(Action<bool> callBack)
    {
        // Cached products count as fresh while today's day-of-year equals that of the last update.
        // Example: stamped at 23:59 on day 45, a call at 00:01 on day 46 fetches again.
        if (shopProducts.Count >= 1 && Timef.time.DayOfYear == shopProductUpdated.DayOfYear)
        {
            if (callBack != null) { callBack(shopProducts.Count > 0); }
            return;
        }

        List<Dictionary<string, object>> entities = new List<Dictionary<string, object>>();
        entities.Add(Util.CreateEntityReq("pvpProducts", -1, new object[] {
            "*"
        }));

        JSON.post(Config.URL_ENTITY, new Dictionary<string, object>() { { "entities", entities } }, (HttpManager.HttpStatus httpStatus, JSONObject data) =>
        {
            if (data != null && data.Get("success") != null)
            {
                bool isSuccess = data.GetBoolean("success");
                int statusCode = data.GetInt("status");
                if (isSuccess)
                {
                    // On success the callback gets true; this method does not read products from
                    // the response itself.
                    if (callBack != null) { callBack(isSuccess); }
                }
                else
                {
                    string errorMessage = string.Empty;
                    if (data.GetJSONObject("error") != null) { errorMessage = data.GetJSONObject("error").GetString("message"); }
                    else if (data.GetJSONList("error") != null) { List<JSONObject> list = data.GetJSONList("error"); if (list.Count > 0) { errorMessage = list[0].GetString("message"); } }
                    InfoPopup.ShowWarningPopup(errorMessage, true);

                    if (callBack != null) { callBack(false); }
                }
            }
            else
            {
                // A retry popup appears only when no products are cached; declining it reports
                // false, and with cached products false is reported without a popup.
                if (shopProducts.Count < 1)
                {
                    ConnectErrorPopup.ShowRetryPopup(() =>
                    {
                        GetPVPShopProduct(callBack);
                    }, () =>
                    {
                        if (callBack != null) { callBack(false); }
                    });
                }
                else
                {
                    if (callBack != null) { callBack(false); }
                }
            }
        });
    }

}
