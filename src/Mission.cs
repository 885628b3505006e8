/*
 * Mission record whose server-managed fields sit in CSecureVar wrappers behind typed properties.
 * Init fills every field from JSON with defaults, while Update overwrites only the keys present
 * and resets the clear flag when the id or lastUpdated changes. AsseptReward posts a reward claim
 * for one mission; on success it logs the claim, asks User.myInfo to refresh cleared missions and
 * passes the response to the caller's callback.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class Mission : Entity
{

    public enum MissionType
    {
        playCount,
        winCount,
        loseCount,
        efcPlayCount,
        efcWinCount,
        efcLoseCount,
        captureCount,
        reinfoceCount,
        obtainGold,
        buyItemCount,
        drawCount,
        efcRoundClear,
    }

    // 서버 관리
    protected CytaVan.CSecureVar<int> se_type = new CytaVan.CSecureVar<int>();
    protected CytaVan.CSecureVar<int> se_term = new CytaVan.CSecureVar<int>();
    protected CytaVan.CSecureVar<int> se_target = new CytaVan.CSecureVar<int>();
    protected CytaVan.CSecureVar<int> se_acceptReward = new CytaVan.CSecureVar<int>();
    protected CytaVan.CSecureVar<int> se_clear = new CytaVan.CSecureVar<int>();

    /// <summary>
    /// The enum is stored as its int value, and the cast back does not check that the stored int is
    /// a defined member.
    /// </summary>
    public MissionType type
    {
        get { return (MissionType)se_type.Get(); }
        protected set { se_type.Set((int)value); }
    }

    public int term
    {
        get { return se_term.Get(); }
        protected set { se_term.Set(value); }
    }

    public int target
    {
        get { return se_target.Get(); }
        protected set { se_target.Set(value); }
    }

    /// <summary>
    /// Booleans are stored as 1 or 0, and any other stored value reads as false.
    /// </summary>
    public bool acceptReward
    {
        get { return se_acceptReward.Get() == 1; }
        protected set { se_acceptReward.Set(value ? 1 : 0); }
    }

    /// <summary>
    /// Unlike the other server fields this setter is public; Init always sets it to false, and
    /// Update may reset it.
    /// </summary>
    public bool clear
    {
        get { return se_clear.Get() == 1; }
        set { se_clear.Set(value ? 1 : 0); }
    }

    public TakeType takeType;
    public int takeValue;

    /// <summary>
    /// Parsed from a yyyyMMddHHmmss string, so it holds whole seconds only.
    /// </summary>
    public DateTime lastUpdated;

    public Mission(JSONObject data = null) : base(null)
    {
        if (data != null)
        {
            Init(data);
        }
    }

    /// <summary>
    /// Every field is assigned, so missing keys fall back to defaults: id -1, type playCount,
    /// takeType gold, term, target and takeValue 0, acceptReward false.
    /// </summary>
    public override void Init(JSONObject data)
    {
        id = data.GetInt("id", -1);
        type = Util.Parse<MissionType>(data.GetString("type", "playCount"));
        term = data.GetInt("term", 0);
        target = data.GetInt("target", 0);
        takeType = Util.Parse<TakeType>(data.GetString("takeType", "gold"));
        takeValue = data.GetInt("takeValue", 0);

        acceptReward = data.GetBoolean("acceptReward", false);
        // When lastUpdated is absent, the current Timef.time is formatted and parsed back, which
        // drops sub-second parts; a malformed string makes ParseExact throw.
        lastUpdated = lastUpdated = DateTime.ParseExact(data.GetString("lastUpdated", Timef.time.ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        clear = false;
    }

    /// <summary>
    /// Keys absent from data leave the current values alone; the old id and lastUpdated are saved
    /// first so a change can be detected at the end.
    /// </summary>
    public override void Update(JSONObject data)
    {
        DateTime _time = lastUpdated;
        int _id = id;
        if (data.Get("id") != null) {
            id = data.GetInt("id");
        }
        if (data.Get("type") != null) {
            type = Util.Parse<MissionType>(data.GetString("type", "playCount"));
        }
        if(data.Get("term") != null) {
            term = data.GetInt("term");
        }
        if(data.Get("target") != null) {
            target = data.GetInt("target");
        }
        if(data.Get("takeType") != null) {
            takeType = Util.Parse<TakeType>(data.GetString("takeType"));
        }
        if(data.Get("takeValue") != null) {
            takeValue = data.GetInt("takeValue");
        }
        if(data.Get("acceptReward") != null) {
            acceptReward = data.GetBoolean("acceptReward");
        }
        if (data.Get("lastUpdated") != null)
        {
            lastUpdated = lastUpdated = DateTime.ParseExact(data.GetString("lastUpdated", Timef.time.ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }

        // Example: an update that carries only takeValue keeps clear as it was, while one with a
        // new lastUpdated or id sets clear to false.
        if(_time != lastUpdated || _id != id) {
            clear = false;
        }
    }

    public static void AsseptReward(Mission mission, JSON.CallbackJSON callBack = null)
    {
        List<Dictionary<string, object>> entities = new List<Dictionary<string, object>>();
        // The server is asked to return the user's id, wealth, hasMissions and hasUnit along with
        // the claim result.
        entities.Add(Util.CreateEntityReq("user", -1, new object[] {
            "id", "wealth", "hasMissions", "hasUnit"
        }));

        JSON.post(Config.URL_MISSION_ACCEPT, new Dictionary<string, object>()
        {
            {"missionId", mission.id},
            {"entities", entities}
        }, (HttpManager.HttpStatus httpStatus, JSONObject data) =>
        {
            // A non-Ok HTTP status only shows the connection error popup; the callback is not
            // called on that path.
            if (httpStatus == HttpManager.HttpStatus.Ok)
            {
                bool isSuccess = data.GetBoolean("success");
                int statusCode = data.GetInt("status");
                if (isSuccess)
                {
                    SendLog.Send(SendLog.LogType.MissionRewardAccept, new Dictionary<string, string>()
                    {
                        { "missionType", mission.type.ToString() },
                        { "takeType", mission.takeType.ToString() },
                        { "takeValue", mission.takeValue.ToString() },
                    });

                    if (User.myInfo != null) { User.myInfo.GetClearMissions(); }
                    if (callBack != null) { callBack(httpStatus, data); }
                }
                else
                {
                    string errorMessage = string.Empty;
                    // The message comes from an error object, or from the first element of an
                    // error list; if neither exists the popup gets an empty string.
                    if (data.GetJSONObject("error") != null) { errorMessage = data.GetJSONObject("error").GetString("message"); }
                    else if (data.GetJSONList("error") != null) { List<JSONObject> list = data.GetJSONList("error"); if (list.Count > 0) { errorMessage = list[0].GetString("message"); } }
                    InfoPopup.ShowWarningPopup(errorMessage, true);
                    if (callBack != null) { callBack(httpStatus, data); }
                }
            }
            else
            {
                ConnectErrorPopup.Show();
            }
        });
    }
}
