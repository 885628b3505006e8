/*
 * Defines two server-backed entities. Item keeps its item id and count inside CSecureVar wrappers
 * that its properties read and write, and resolves its static data through ItemTable. Message
 * holds mail text in two languages, a sender, creation and expiry dates and a reward type; Init
 * fills it, and Update patches it key by key. Its static methods post accept, accept-all and
 * friend-point requests, then turn each response into a warning popup, a connection error popup, a
 * follow-up entity request or a call to the caller's callback.
 */
using System.Collections.Generic;
using System.Globalization;


public class Item : Entity
{
    /// <summary>
    /// Members after atk take the following values, so def is 2 and money is 3.
    /// </summary>
    public enum ItemType { atk = 1, def, money }

    /// <summary>
    /// Reads and writes go through CSecureVar Get and Set rather than a plain int, reached here
    /// only through the itemId and hasCount properties.
    /// </summary>
    protected CytaVan.CSecureVar<int> se_itemId = new CytaVan.CSecureVar<int>();
    protected CytaVan.CSecureVar<int> se_hasCount = new CytaVan.CSecureVar<int>();

    #region Constructor

    /// <summary>
    /// With no data the item keeps its defaults; otherwise Init reads id, itemId (default 1) and
    /// hasCount.
    /// </summary>
    public Item(JSONObject data = null) : base()
    {
        if (data != null)
            Init(data);
    }

    /// <summary>
    /// Assigns through the protected setters, so the values land in the secure wrappers.
    /// </summary>
    public Item(int id, int itemId, int hasCount) : base()
    {
        this.id = id;
        this.itemId = itemId;
        this.hasCount = hasCount;
    }

    #endregion Constructor

    public int itemId
    {
        get
        {
            return se_itemId.Get();
        }
        protected set
        {
            se_itemId.Set(value);
        }
    }

    /// <summary>
    /// Indexes ItemTable.itemDataList on each read, so it follows any change to itemId.
    /// </summary>
    public ItemData itemData
    {
        get { return ItemTable.itemDataList[itemId]; }
    }

    public int hasCount
    {
        get
        {
            return se_hasCount.Get();
        }
        protected set
        {
            se_hasCount.Set(value);
        }
    }

    public override void Init(JSONObject data)
    {
        this.id = data.GetInt("id");
        this.itemId = data.GetInt("itemId", 1);
        this.hasCount = data.GetInt("hasCount");
    }

    /// <summary>
    /// Only keys present in data change; absent keys keep their current values.
    /// </summary>
    public override void Update(JSONObject data)
    {
        if (data.Get("id") != null)
        {
            this.id = data.GetInt("id");
        }
        if (data.Get("itemId") != null)
        {
            this.itemId = data.GetInt("itemId");
        }
        if (data.Get("hasCount") != null)
        {
            this.hasCount = data.GetInt("hasCount");
        }
    }
}

public class Message : Entity
{
    /// <summary>
    /// Chooses the default-language text or the English text on each read, based on
    /// PlayerPrefsManager.IsLangDefault.
    /// </summary>
    public string text { get { return PlayerPrefsManager.IsLangDefault() ? this.text_default : this.text_en; } }
    string text_default;
    string text_en;
    public int senderId { get; set; }
    public System.DateTime dateCreated { get; set; }
    public System.DateTime dateEnd { get; set; }
    public TakeType rewardType;

    #region Constructor
    public Message(JSONObject data = null) : base()
    {
        if (data != null)
            Init(data);
    }
    #endregion

    /// <summary>
    /// Missing text becomes empty, senderId -1, dateCreated Timef.time, dateEnd seven days after
    /// dateCreated, and takeType is parsed from "none". dateCreated is set first because the
    /// dateEnd default is computed from it.
    /// </summary>
    public override void Init(JSONObject data)
    {
        this.id = data.GetInt("id", -1);
        this.text_default = data.GetString("text", string.Empty);
        this.text_en = data.GetString("textEng", string.Empty);
        this.senderId = data.GetInt("senderId", -1);
        this.dateCreated = System.DateTime.ParseExact(data.GetString("dateCreated", Timef.time.ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        this.dateEnd = System.DateTime.ParseExact(data.GetString("dateEnd", this.dateCreated.AddDays(7).ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);

        this.rewardType = Util.Parse<TakeType>(data.GetString("takeType", "none"));
    }

    /// <summary>
    /// Patches only the keys present; a date string in another format makes ParseExact throw
    /// FormatException.
    /// </summary>
    public override void Update(JSONObject data)
    {
        if (data.Get("id") != null)
        {
            this.id = data.GetInt("id");
        }
        if (data.Get("text") != null)
        {
            this.text_default = data.GetString("text");
        }
        if (data.Get("textEng") != null)
        {
            this.text_en = data.GetString("textEng");
        }
        if (data.Get("senderId") != null)
        {
            this.senderId = data.GetInt("senderId", -1);
        }
        if (data.Get("dateCreated") != null)
        {
            this.dateCreated = System.DateTime.ParseExact(data.GetString("dateCreated", Timef.time.ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        }
        if (data.Get("dateEnd") != null)
        {
            this.dateEnd = System.DateTime.ParseExact(data.GetString("dateEnd", this.dateCreated.AddDays(7).ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        }
        if (data.Get("takeType") != null)
        {
            this.rewardType = Util.Parse<TakeType>(data.GetString("takeType"));
        }
    }

    /// <summary>
    /// Returns milliseconds left until dateEnd measured against Timef.time, which turns negative
    /// once the message has expired. For example, a dateEnd 90 seconds ahead gives 90000.
    /// </summary>
    public long RemainMessageTime()
    {
        return dateEnd.Ticks / System.TimeSpan.TicksPerMillisecond - Timef.time.Ticks / System.TimeSpan.TicksPerMillisecond;
    }
    #region API Method
    /// <summary>
    /// Accepts one message and asks for the user's messages, wealth and missions in the response.
    /// </summary>
    public static void AsseptMessage(int messageId, JSON.CallbackJSON callBack = null)
    {
        List<Dictionary<string, object>> entities = new List<Dictionary<string, object>>();

        entities.Add(Util.CreateEntityReq("user", -1, new object[] { "id", "messages", "wealth", "hasMissions" }));

        JSON.post(Config.URL_MESSAGE_ACCEPT, new Dictionary<string, object>()
        {
            { "messageId",messageId },
            { "entities", entities }
        },
        (HttpManager.HttpStatus httpStatus, JSONObject data) =>
        {
            // A status other than Ok shows the connection error popup and never calls callBack.
            if (httpStatus == HttpManager.HttpStatus.Ok)
            {
                bool success = data.GetBoolean("success");
                int status = data.GetInt("status");
                if (success)
                {
                    TakeType takesType = Util.Parse<TakeType>(data.GetString("takeType"));
                    int takeId = data.GetInt("takeId");
                    int takeNumber = data.GetInt("takeNumber");
                    bool friendPointOver = data.GetBoolean("friendPointOver");

                    // When friendPointOver is set, only the warning shows and callBack is not
                    // called.
                    if(friendPointOver == false)
                    {
                        // For unit, item, gold, rune and hero rewards, a second entity request
                        // refreshes the matching data, and callBack receives that request's result
                        // instead of the accept response. Other types pass the accept response on
                        // directly.
                        switch (takesType)
                        {
                            case TakeType.unit:
                                User.RequestEntity("user", -1, new object[] { "id", "hasUnits", "unitCollects" }, null, (HttpManager.HttpStatus httpStatus2, JSONObject entityReqResult) =>
                                {
                                    if (callBack != null)
                                        callBack(httpStatus2, entityReqResult);
                                });
                                break;
                            case TakeType.item:
                                User.RequestEntity("hasItems", -1, null, null, (HttpManager.HttpStatus httpStatus2, JSONObject entityReqResult) =>
                                {
                                    if (callBack != null)
                                        callBack(httpStatus2, entityReqResult);
                                });
                                break;
                            case TakeType.gold:
                                User.RequestEntity("userRecord", -1, new object[] { "obtainGold" }, null, (HttpManager.HttpStatus httpStatus2, JSONObject entityReqResult) =>
                                {
                                    if (callBack != null)
                                        callBack(httpStatus2, entityReqResult);
                                });
                                break;
                            case TakeType.rune:
                                User.RequestEntity("user", -1, new object[] { "id", "hasRunes", "runeCollects" }, null, (HttpManager.HttpStatus httpStatus2, JSONObject entityReqResult) =>
                                {
                                    if (callBack != null)
                                        callBack(httpStatus2, entityReqResult);
                                });
                                break;
                            case TakeType.hero:
                                User.RequestEntity("user", -1, new object[] { "id", "hasHeros" }, null, (HttpManager.HttpStatus httpStatus2, JSONObject entityReqResult) =>
                                {
                                    if (callBack != null)
                                        callBack(httpStatus2, entityReqResult);
                                });
                                break;
                            default:
                                if (callBack != null)
                                    callBack(httpStatus, data);
                                break;
                        }
                    }
                    else
                    {
                        InfoPopup.ShowWarningPopup(LangPack.Get("friendPointOver"), true);
                    }
                }
                else
                {
                    // The error may be a single object or a list. Only the first list entry's
                    // message is shown, and an empty list leaves the message empty.
                    string errorMessage = string.Empty;
                    if (data.GetJSONObject("error") != null)
                    {
                        errorMessage = data.GetJSONObject("error").GetString("message");
                    }
                    else if (data.GetJSONList("error") != null)
                    {
                        List<JSONObject> errorList = data.GetJSONList("error");
                        if (errorList.Count > 0)
                            errorMessage = errorList[0].GetString("message");
                    }
                    InfoPopup.ShowWarningPopup(errorMessage, true);

                    if (callBack != null)
                        callBack(httpStatus, data);
                }
            }
            else
            {
                //예상치 못한 네트워크 에러
                ConnectErrorPopup.Show(
                    string.Empty,
                    null,
                    null);
            }
        }, Aes.Type.Default, true);
    }

    /// <summary>
    /// Accepts every message at once, so the response asks for every entity a reward could change,
    /// including items, units, collections and the user record.
    /// </summary>
    public static void AsseptAllMessage(JSON.CallbackJSON callBack = null)
    {
        List<Dictionary<string, object>> entities = new List<Dictionary<string, object>>();

        entities.Add(Util.CreateEntityReq("user", -1, new object[] { "id", "messages", "wealth", "hasItems", "hasUnits", "unitCollects", "userRecord", "hasMissions" }));

        JSON.post(Config.URL_MESSAGE_ACCEPT_ALL, new Dictionary<string, object>()
        {
            { "entities", entities }
        },
        (HttpManager.HttpStatus httpStatus, JSONObject data) =>
        {
            if (httpStatus == HttpManager.HttpStatus.Ok)
            {
                bool success = data.GetBoolean("success");
                int status = data.GetInt("status");

                bool friendPointOver = false;
                // Stops at the first take flagged friendPointOver, since one such take is enough
                // to show the warning.
                if(data.Get("takes") != null)
                {
                    List<JSONObject> takes = data.GetJSONList("takes");
                    for(int i=0; i<takes.Count; i++)
                    {
                        friendPointOver = takes[i].GetBoolean("friendPointOver");
                        if(friendPointOver)
                        {
                            break;
                        }
                    }
                }

                // Unlike the single accept, this warning does not stop the flow; callBack still
                // runs on both success and failure.
                if (friendPointOver)
                {
                    InfoPopup.ShowWarningPopup(LangPack.Get("friendPointOver"), true);
                }

                if (success)
                {
                    if (callBack != null)
                        callBack(httpStatus, data);
                }
                else
                {
                    string errorMessage = string.Empty;
                    if (data.GetJSONObject("error") != null)
                    {
                        errorMessage = data.GetJSONObject("error").GetString("message");
                    }
                    else if (data.GetJSONList("error") != null)
                    {
                        List<JSONObject> errorList = data.GetJSONList("error");
                        if (errorList.Count > 0)
                            errorMessage = errorList[0].GetString("message");
                    }
                    InfoPopup.ShowWarningPopup(errorMessage, true);

                    if (callBack != null)
                        callBack(httpStatus, data);
                }
            }
            else
            {
                //예상치 못한 네트워크 에러
                ConnectErrorPopup.Show(
                    string.Empty,
                    null,
                    null);
            }
        }, Aes.Type.Default, true);
    }

    /// <summary>
    /// Sends friend points to one friend and requests the user's messages and wealth, plus that
    /// friend's lastFriendShip, in the response.
    /// </summary>
    public static void SendFP(User.FriendInfo friend, JSON.CallbackJSON callBack = null)
    {
        List<Dictionary<string, object>> entities = new List<Dictionary<string, object>>();

        entities.Add(Util.CreateEntityReq("user", -1, new object[] { "id", "messages", "wealth" }));
        entities.Add(Util.CreateEntityReq("friend", friend.id, new object[] { "id", "lastFriendShip" }));
        JSON.post(Config.URL_MESSAGE_FRIEND, new Dictionary<string, object>()
        {
            { "friendId", friend.id},
            { "entities", entities }
        },
        (HttpManager.HttpStatus httpStatus, JSONObject data) =>
        {
            if (httpStatus == HttpManager.HttpStatus.Ok)
            {
                bool success = data.GetBoolean("success");
                int status = data.GetInt("status");
                // callBack runs only on success without friendPointOver; the over-limit case and
                // failures only show a popup.
                if (success)
                {
                    bool friendPointOver = data.GetBoolean("friendPointOver");
                    if(friendPointOver)
                    {
                        InfoPopup.ShowWarningPopup(LangPack.Get("friendPointOver"), true);
                    }
                    else
                    {
                        if (callBack != null)
                            callBack(httpStatus, data);
                    }
                }
                else
                {
                    string errorMessage = string.Empty;
                    if (data.GetJSONObject("error") != null)
                    {
                        errorMessage = data.GetJSONObject("error").GetString("message");
                    }
                    else if (data.GetJSONList("error") != null)
                    {
                        List<JSONObject> errorList = data.GetJSONList("error");
                        if (errorList.Count > 0)
                            errorMessage = errorList[0].GetString("message");
                    }
                    InfoPopup.ShowWarningPopup(errorMessage, true);
                }
            }
            else
            {
                //예상치 못한 네트워크 에러
                ConnectErrorPopup.Show(
                    string.Empty,
                    null,
                    null);
            }
        }, Aes.Type.Default, true);
    }

    #endregion
}
