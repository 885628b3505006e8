/*
 * Keeps static state for one ranked event: population, reset count, the start and end times,
 * reward tiers by rank range, and a map from user id to FriendInfo. UpdateEFCData reads the nested
 * "efc" object and also top-level rewards and ranking. UpdateRankings reconciles the map. The
 * current user's entry is the User.myInfo object itself, other entries come from OtherUserManager,
 * and ids absent from the new list are removed from both. EFCReset posts a reset that requests
 * user, efc, ranking and rewards entities, and only forwards the response to the callback.
 */
using System.Collections.Generic;
using System.Globalization;

public class EFC
{
    public class Reward
    {
        public int startRank;
        public int endRank;
        public TakeType takeType;
        public int takeValue;

        public Reward(JSONObject data = null)
        {
            if (data != null)
            {
                Init(data);
            }
        }

        public void Init(JSONObject data)
        {
            // A value of -1 marks a missing rank bound, and takeType falls back to stone.
            startRank = data.GetInt("startRank", -1);
            endRank = data.GetInt("endRank", -1);
            takeType = Util.Parse<TakeType>(data.GetString("takeType", "stone"));
            takeValue = data.GetInt("takeValue", 0);
        }
    }

    public static int population;
    public static int resetCount;

    public static System.DateTime startTime;
    public static System.DateTime endTime;

    public static List<Reward> rewards = null;
    public static Dictionary<int, User.FriendInfo> ranking = null;

    public static bool isInited { get; private set; }

    /// <summary>
    /// True when the current time is before startTime or after endTime, that is, outside the event
    /// window.
    /// </summary>
    public static bool isCalc
    {
        get
        {
            return ((startTime > Timef.time) || (endTime < Timef.time));
        }
    }

    public static void UpdateRewards(List<JSONObject> rewardDatas)
    {
        if (rewards == null)
        {
            rewards = new List<Reward>();
        }

        // Replaces the list contents while keeping the same list instance.
        rewards.Clear();

        foreach (JSONObject rewardData in rewardDatas)
        {
            rewards.Add(new Reward(rewardData));
        }
    }

    public static void UpdateRankings(List<JSONObject> rankingDatas)
    {
        if (ranking == null)
        {
            ranking = new Dictionary<int, User.FriendInfo>();
        }

        // Every existing id starts out as a candidate for removal, and each id found in the new
        // data is struck off. The ids left over are deleted after the loop.
        List<int> removeIds = new List<int>(ranking.Keys);

        foreach (JSONObject rankData in rankingDatas)
        {
            if (rankData.Get("id") == null)
            {
                continue;
            }

            int userId = rankData.GetInt("id");
            removeIds.Remove(userId);

            // When User.myInfo is null, the listed ids stay in the map unchanged and nothing new
            // is added.
            if (User.myInfo != null)
            {
                if (User.myInfo.id == userId)
                {
                    User.myInfo.Update(rankData);

                    if (!ranking.ContainsKey(userId))
                    {
                        ranking.Add(userId, User.myInfo);
                    }
                    else if (ranking[userId] != User.myInfo)
                    {
                        ranking[userId] = User.myInfo;
                    }
                }
                else
                {
                    User.FriendInfo otherInfo = OtherUserManager.UpdateUserData(rankData);

                    if (!ranking.ContainsKey(otherInfo.id))
                    {
                        // Stores the object held by OtherUserManager, not the returned otherInfo.
                        ranking.Add(otherInfo.id, OtherUserManager.GetUserData(otherInfo.id));
                    }
                    else if (ranking[otherInfo.id] != otherInfo)
                    {
                        ranking[otherInfo.id] = OtherUserManager.GetUserData(otherInfo.id);
                    }
                }
            }
        }

        foreach (int removeId in removeIds)
        {
            ranking.Remove(removeId);
            OtherUserManager.RemoveUserData(removeId);
        }
    }

    public static void UpdateEFCData(JSONObject data)
    {
        if (data.Get("efc") != null)
        {
            JSONObject efcData = data.GetJSONObject("efc");

            population = efcData.GetInt("population");
            resetCount = efcData.GetInt("resetCount");
            // Missing times default to now and to now plus 7 hours, in the yyyyMMddHHmmss format;
            // ParseExact throws a FormatException on any other format.
            startTime = System.DateTime.ParseExact(efcData.GetString("startTime", Timef.time.ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            endTime = System.DateTime.ParseExact(efcData.GetString("endTime", Timef.time.AddHours(7d).ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);

            if (efcData.Get("rewards") != null)
            {
                UpdateRewards(efcData.GetJSONList("rewards"));
            }

            if (efcData.Get("ranking") != null)
            {
                UpdateRankings(efcData.GetJSONList("ranking"));
            }

            // isInited becomes true only when an "efc" object arrives; ResetInited clears it.
            isInited = true;
        }

        // Top-level lists are applied after the efc ones, so they take precedence when both are
        // present.
        if (data.Get("rewards") != null)
        {
            UpdateRewards(data.GetJSONList("rewards"));
        }

        if (data.Get("ranking") != null)
        {
            UpdateRankings(data.GetJSONList("ranking"));
        }
    }

    public static void EFCReset(JSON.CallbackJSON callBack)
    {
        List<Dictionary<string, object>> reqs = new List<Dictionary<string, object>>();
        reqs.Add(Util.CreateEntityReq("user", -1, new object[] { "*", "wealth" }));
        reqs.Add(Util.CreateEntityReq("efc", -1, new object[] { "*" }));
        reqs.Add(Util.CreateEntityReq("ranking", -1, new object[] { "*" }));
        reqs.Add(Util.CreateEntityReq("rewards", -1, new object[] { "*" }));


        JSON.post(Config.URL_EFC_RESET, new Dictionary<string, object>
        {
            { "entities", reqs },
        },
        (HttpManager.HttpStatus httpStatus, JSONObject data) =>
        {
            if (callBack != null)
            {
                callBack.Invoke(httpStatus, data);
            }
        },
        Aes.Type.Default);
    }

    public static void ResetInited()
    {
        isInited = false;
    }
}
