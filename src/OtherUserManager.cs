/*
 * Keeps one shared User.FriendInfo per user id with a reference count, and three lists built on
 * that cache: suggested users, social friends and name-search results. Each list is refreshed from
 * a server response by updating the cache with UpdateUserData, taking a reference with GetUserData
 * for entries new to that list, and releasing with RemoveUserData the ids the response no longer
 * includes. The same object can therefore sit in several lists at once, and the cache drops it
 * when the last holder releases it. Suggested users and friends are reused for one minute between
 * fetches; searches always go to the server.
 */
using System;
using System.Collections.Generic;

public class OtherUserManager
{
    /// <summary>
    /// 관리중인 유저 정보. key는 user id
    /// </summary>
    static Dictionary<int, OtherUserData> _otherUserDatas = new Dictionary<int, OtherUserData>();


    /// <summary>
    /// 추천 유저 목록
    /// </summary>
    protected static Dictionary<int, User.FriendInfo> m_randomUsers = new Dictionary<int, User.FriendInfo>(); // 추천유저.
    static DateTime randomRefreshTime;

    /// <summary>
    /// 페이스북 친구 목록
    /// </summary>
    protected static Dictionary<int, User.FriendInfo> m_facebookFriends = new Dictionary<int, User.FriendInfo>();
    static DateTime facebookFriendRefreshTime;

    /// <summary>
    /// 검색된 유저 목록
    /// </summary>
    protected static Dictionary<int, User.FriendInfo> m_findUsers = new Dictionary<int, User.FriendInfo>(); // 찾은유저.

    #region 캐싱 및 참조 처리

    /// <summary>
    /// Cache slot: refCount counts how many holders took userData through GetUserData, and it
    /// starts at 0 when UpdateUserData creates the slot.
    /// </summary>
    public class OtherUserData
    {
        public User.FriendInfo userData;
        public int refCount;
    }

    /// <summary>
    /// Creates the cached object, or updates the existing one in place, without touching refCount,
    /// so every holder keeps seeing the same instance. Returns null when data has no id, so callers
    /// of the Update*User helpers below must pass data that has one.
    /// </summary>
    public static User.FriendInfo UpdateUserData(JSONObject data)
    {
        if (data.Get("id") == null) { return null; }
        int id = data.GetInt("id");
        if (_otherUserDatas.ContainsKey(id))
        {
            _otherUserDatas[id].userData.Update(data);
        }
        else
        {
            OtherUserData newData = new OtherUserData();
            newData.refCount = 0;
            newData.userData = new User.FriendInfo(data);
            _otherUserDatas.Add(id, newData);
        }
        return _otherUserDatas[id].userData;
    }

    /// <summary>
    /// Each successful call adds one reference that must later be matched by one RemoveUserData; an
    /// unknown id returns null and counts nothing.
    /// </summary>
    public static User.FriendInfo GetUserData(int id)
    {
        if (!_otherUserDatas.ContainsKey(id) || _otherUserDatas[id].userData == null) { return null; }
        _otherUserDatas[id].refCount++;
        return _otherUserDatas[id].userData;
    }

    /// <summary>
    /// Example: a user held by the suggested list and a ranking has refCount 2; releasing one
    /// leaves 1 and keeps the entry, releasing the other removes it. Unknown ids are ignored.
    /// </summary>
    public static void RemoveUserData(int id)
    {
        if (!_otherUserDatas.ContainsKey(id)) { return; }
        _otherUserDatas[id].refCount--;
        if (_otherUserDatas[id].refCount < 1)
        {
            _otherUserDatas.Remove(id);
        }
    }

    #endregion


    #region [ 추천 친구 ]

    public static Dictionary<int, User.FriendInfo> randomUsers
    {
        get { return m_randomUsers; }
    }

    /// <summary>
    /// A reference is taken only when the id is new to this list or maps to a different instance,
    /// so refreshing the same user repeatedly keeps one reference per list.
    /// </summary>
    public static void UpdateRandomUser(JSONObject data)
    {
        User.FriendInfo otherUser = UpdateUserData(data);

        if (!m_randomUsers.ContainsKey(otherUser.id))
        {
            m_randomUsers.Add(otherUser.id, GetUserData(otherUser.id));
        }
        else if (m_randomUsers[otherUser.id] != otherUser)
        {
            m_randomUsers[otherUser.id] = GetUserData(otherUser.id);
        }
    }

    /// <summary>
    /// removeKeys starts as every current id, and each id in the response is struck off; the ids
    /// left over are removed and released. Example: list {1,2,3} with response ids {2,4} ends as
    /// {2,4}, releasing 1 and 3. Entries without an id are skipped.
    /// </summary>
    public static void UpdateRandomUsers(List<JSONObject> datas) {
        List<int> removeKeys = new List<int>(m_randomUsers.Keys);
        foreach (JSONObject data in datas)
        {
            if (data.Get("id") == null) { continue; }
            int id = data.GetInt("id");
            removeKeys.Remove(id);
            if (data != null) { UpdateRandomUser(data); }
        }
        foreach (int id in removeKeys)
        {
            m_randomUsers.Remove(id);
            RemoveUserData(id);
        }
    }

    public static void GetRandomUser(Action callBack)
    {
        // With a non-empty list fetched at most 60000 ms ago, the callback runs at once on the
        // cached data. Only successful responses move randomRefreshTime.
        if (m_randomUsers.Count >= 1 && (Timef.time.Ticks / TimeSpan.TicksPerMillisecond) - (randomRefreshTime.Ticks / TimeSpan.TicksPerMillisecond) <= 60000)
        {
            if (callBack != null) { callBack(); }
            return;
        }

        List<Dictionary<string, object>> entities = new List<Dictionary<string, object>>();
        // Asks for the user's id and all fields of their friendRequests along with the
        // suggestions.
        entities.Add(Util.CreateEntityReq("user", -1, new object[] {
            "id", Util.CreateEntityReq("friendRequests", -1, new object[] {
                "*"
            })
        }));

        JSON.post(Config.URL_FRIEND_SUGGEST, new Dictionary<string, object>()
        {
            {"entities", entities}
        }, (HttpManager.HttpStatus httpStatus, JSONObject data) =>
        {
            if (httpStatus == HttpManager.HttpStatus.Ok)
            {
                bool isSuccess = data.GetBoolean("success");
                int statusCode = data.GetInt("status");
                if (isSuccess)
                {
                    // Stamped before the list update, so any call within the next minute skips the
                    // server.
                    randomRefreshTime = Timef.time;
                    if (data.Get("users") != null) { UpdateRandomUsers(data.GetJSONList("users")); }
                    if (callBack != null) { callBack(); }
                }
                else
                {
                    // When the server reports failure only a warning is shown; the callback is not
                    // called on this path.
                    string errorMessage = string.Empty;
                    if (data.GetJSONObject("error") != null) { errorMessage = data.GetJSONObject("error").GetString("message"); }
                    else if (data.GetJSONList("error") != null) { List<JSONObject> list = data.GetJSONList("error"); if (list.Count > 0) { errorMessage = list[0].GetString("message"); } }
                    InfoPopup.ShowWarningPopup(errorMessage, true);
                }
            }
            else
            {
                // On an HTTP failure a retry popup is offered only when nothing is cached;
                // retrying calls this method again, and the other choice runs the callback with
                // the empty list. With cached entries the callback runs on that older data.
                if (m_randomUsers.Count < 1) {
                    ConnectErrorPopup.ShowRetryPopup(() =>
                    {
                        GetRandomUser(callBack);
                    }, () =>
                    {
                        if (callBack != null) { callBack(); }
                    });
                }
                else {
                    if (callBack != null) { callBack(); }
                }
            }
        });
    }
    #endregion

    #region [ 페이스북 친구 탐색 ]
    public static Dictionary<int, User.FriendInfo> facebookFriends
    {
        get { return m_facebookFriends; }
    }

    /// <summary>
    /// Same reference rule as UpdateRandomUser, applied to the friends list.
    /// </summary>
    public static void UpdateFacebookFriend(JSONObject data)
    {
        User.FriendInfo otherUser = UpdateUserData(data);

        if (!m_facebookFriends.ContainsKey(otherUser.id))
        {
            m_facebookFriends.Add(otherUser.id, GetUserData(otherUser.id));
        }
        else if (m_facebookFriends[otherUser.id] != otherUser)
        {
            m_facebookFriends[otherUser.id] = GetUserData(otherUser.id);
        }
    }

    /// <summary>
    /// Same reconciliation as UpdateRandomUsers: friends missing from the response are dropped and
    /// their cache references released.
    /// </summary>
    public static void UpdateFacebookFriends(List<JSONObject> datas)
    {
        List<int> removeKeys = new List<int>(m_facebookFriends.Keys);
        foreach (JSONObject data in datas)
        {
            if (data.Get("id") == null) { continue; }
            int id = data.GetInt("id");
            removeKeys.Remove(id);
            if (data != null) { UpdateFacebookFriend(data); }
        }
        foreach (int id in removeKeys)
        {
            m_facebookFriends.Remove(id);
            RemoveUserData(id);
        }
    }

    public static void GetFacebookFriendUser(List<string> fbIds, Action callBack)
    {
        // Reuses cached friends for 60000 ms after a successful fetch, like the suggested users.
        if (m_facebookFriends.Count >= 1 && (Timef.time.Ticks / TimeSpan.TicksPerMillisecond) - (facebookFriendRefreshTime.Ticks / TimeSpan.TicksPerMillisecond) <= 60000)
        {
            if (callBack != null) { callBack(); }
            return;
        }

        // fbIds is sent as an array together with userType vk; the retry lambda captures the same
        // list, so a retry posts whatever it holds at that time.
        JSON.post(Config.URL_FRIEND_SOCIAL, new Dictionary<string, object>()
        {
            { "userType", "vk" },
            { "friends", fbIds.ToArray() }
        }, (HttpManager.HttpStatus httpStatus, JSONObject data) =>
        {
            if (httpStatus == HttpManager.HttpStatus.Ok)
            {
                bool isSuccess = data.GetBoolean("success");
                int statusCode = data.GetInt("status");
                if (isSuccess)
                {
                    facebookFriendRefreshTime = Timef.time;
                    if (data.Get("users") != null) { UpdateFacebookFriends(data.GetJSONList("users")); }
                    if (callBack != null) { callBack(); }
                }
                else
                {
                    string errorMessage = string.Empty;
                    if (data.GetJSONObject("error") != null) { errorMessage = data.GetJSONObject("error").GetString("message"); }
                    else if (data.GetJSONList("error") != null) { List<JSONObject> list = data.GetJSONList("error"); if (list.Count > 0) { errorMessage = list[0].GetString("message"); } }
                    InfoPopup.ShowWarningPopup(errorMessage, true);
                }
            }
            else
            {
                if (m_facebookFriends.Count < 1)
                {
                    ConnectErrorPopup.ShowRetryPopup(() =>
                    {
                        GetFacebookFriendUser(fbIds, callBack);
                    }, () =>
                    {
                        if (callBack != null) { callBack(); }
                    });
                }
                else
                {
                    if (callBack != null) { callBack(); }
                }
            }
        });
    }
    
    #endregion

    #region [ 유저 검색 ]
    public static Dictionary<int, User.FriendInfo> findUsers
    {
        get { return m_findUsers; }
    }

    public static void UpdateFindUser(JSONObject data)
    {
        // Same reference rule as the other lists, applied to search results.
        User.FriendInfo otherUser = UpdateUserData(data);

        if (!m_findUsers.ContainsKey(otherUser.id))
        {
            m_findUsers.Add(otherUser.id, GetUserData(otherUser.id));
        }
        else if (m_findUsers[otherUser.id] != otherUser)
        {
            m_findUsers[otherUser.id] = GetUserData(otherUser.id);
        }
    }

    /// <summary>
    /// Each search result set replaces the previous one: users missing from the new response are
    /// dropped and released.
    /// </summary>
    public static void UpdateFindUsers(List<JSONObject> datas)
    {
        List<int> removeKeys = new List<int>(m_findUsers.Keys);
        foreach (JSONObject data in datas)
        {
            if (data.Get("id") == null) { continue; }
            int id = data.GetInt("id");
            removeKeys.Remove(id);
            if (data != null) { UpdateFindUser(data); }
        }
        foreach (int id in removeKeys)
        {
            m_findUsers.Remove(id);
            RemoveUserData(id);
        }
    }

    /// <summary>
    /// No cache check here, so every call posts the nickname. Any HTTP failure offers a retry
    /// popup, whether or not earlier results exist.
    /// </summary>
    public static void GetSearchUser(string nickName, Action callBack)
    {
        JSON.post(Config.URL_FRIEND_FIND, new Dictionary<string, object>()
        {
            {"name", nickName}
        }, (HttpManager.HttpStatus httpStatus, JSONObject data) =>
        {
            if (httpStatus == HttpManager.HttpStatus.Ok) {
                bool isSuccess = data.GetBoolean("success");
                int statusCode = data.GetInt("status");
                if (isSuccess) {
                    // If the response has no users key, the previous results stay unchanged.
                    if (data.Get("users") != null) { UpdateFindUsers(data.GetJSONList("users")); }
                    if (callBack != null) { callBack(); }
                } else {
                    string errorMessage = string.Empty;
                    if (data.GetJSONObject("error") != null) { errorMessage = data.GetJSONObject("error").GetString("message"); }
                    else if (data.GetJSONList("error") != null) { List<JSONObject> list = data.GetJSONList("error"); if (list.Count > 0) { errorMessage = list[0].GetString("message"); } }
                    InfoPopup.ShowWarningPopup(errorMessage, true);
                }
            }
            else {
                ConnectErrorPopup.ShowRetryPopup(() =>
                {
                    GetSearchUser(nickName, callBack);
                }, () =>
                {
                    if (callBack != null) { callBack(); }
                });
            }
        });
    }
    #endregion
}
