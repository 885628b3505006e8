/*
 * Represents one rune the player owns: a server id, a runeId that keys its definition in
 * EKRuneTable, a reinforcement level and a creation time. Name, icons, grade and skills all go
 * through runeData, and most of these return an empty string, null, 0 or None when runeId has no
 * table entry. mRrefList records which units hold the rune and drives isEquip and ValidEquip. The
 * static methods post reinforce, combine, sell and draw requests and pass the raw response to the
 * caller's callback, without changing any Rune object themselves.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public class Rune : Entity
{
    /// <summary>
    /// The ids and the level are read and written only through the userId, runeId and reinforcement
    /// properties below.
    /// </summary>
    protected CytaVan.CSecureVar<int> se_userId = new CytaVan.CSecureVar<int>();
    protected CytaVan.CSecureVar<int> se_runeId = new CytaVan.CSecureVar<int>();
    protected CytaVan.CSecureVar<int> se_reinforcement = new CytaVan.CSecureVar<int>();

    /// <summary>
    /// Lists the units that hold this rune. AddRef keeps duplicates out, and an empty list means
    /// the rune is unequipped.
    /// </summary>
    public List<Unit> mRrefList = new List<Unit>();
    public string[] m_desc;

    protected bool m_isNew = false;
    

    /// <summary>
    /// Fills every field through Init. jsonData is not null-checked, so passing null throws in
    /// Init.
    /// </summary>
    public Rune(JSONObject jsonData)
        : base(null)
    {
        Init(jsonData);
    }

    /// <summary>
    /// Builds a local rune from a table definition. id and userId get -1, the same values Init uses
    /// for missing keys, and the creation time is the local clock. If runeData is null, nothing is
    /// assigned and dateCreated stays default(DateTime).
    /// </summary>
    public Rune(EKRuneData runeData, int reinforcement = 0)
        : base(null)
    {
        if (runeData != null)
        {
            id = -1;
            userId = -1;
            runeId = runeData.id;
            this.reinforcement = reinforcement;
            dateCreated = DateTime.Now;
        }
    }

    public string name
    {
        get
        {
            if (runeData != null)
            {
                return runeData.name;
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// The skill text is built for the current reinforcement level, so it changes when
    /// reinforcement does.
    /// </summary>
    public string descript
    {
        get
        {
            if (runeData != null)
            {
                return runeData.GetSkills().GetDescript(reinforcement);
            }

            return string.Empty;
        }
    }
    
    public int userId
    {
        get { return se_userId.Get(); }
        protected set { se_userId.Set(value); }
    }

    public int runeId
    {
        get { return se_runeId.Get(); }
        protected set { se_runeId.Set(value); }
    }

    /// <summary>
    /// Unlike the ids, this setter is public, so callers can change the level directly.
    /// </summary>
    public int reinforcement 
    {
        get { return se_reinforcement.Get(); }
        set { se_reinforcement.Set(value); }
    }

    /// <summary>
    /// Returns the percentage for using other as material. Material with the same runeId always
    /// gives 100. Otherwise it is 25 plus 10 per material reinforcement, clamped to 0..100:
    /// reinforcement 3 gives 55, and 8 would give 105, clamped to 100.
    /// </summary>
    public int GetReinForcementRatio(Rune other)
    {
        if (runeId == other.runeId)
        {
            return 100;
        }
        
        return Mathf.Clamp(25 + 10 * other.reinforcement, 0, 100);
    }

    public int GetGrade()
    {
        if (runeData == null)
        {
            return 0;
        }
        
        return runeData.grade;
    }

	/// <summary>
	/// One-based display level, so reinforcement 0 is level 1.
	/// </summary>
	public int level
	{
		get { return reinforcement + 1; }
	}

    /// <summary>
    /// Reinforcement 4 (level 5) or higher counts as maxed.
    /// </summary>
    public bool isMaxReinforcement
    {
        get { return (reinforcement >= 4); }
    }

    /// <summary>
    /// Not cached: each use calls EKRuneTable.GetData(runeId) again, and the getters below treat a
    /// null result as a missing definition.
    /// </summary>
    public EKRuneData runeData
    {
        get 
        {
            return EKRuneTable.GetData(runeId);
        }
    }

    public DateTime dateCreated { get; protected set; }

    public EKRuneType runeType
    {
        get
        {
            if (runeData == null)
            {
                return EKRuneType.None;
            }

            return runeData.runeType;
        }
    }

    /// <summary>
    /// A rune no unit holds can go to any unit. Once held, it is valid only for units already in
    /// mRrefList, so a different second unit is refused.
    /// </summary>
    public bool ValidEquip(Unit hero)
    {
        if (mRrefList.Count == 0)
            return true;

        return mRrefList.Contains(hero);
    }
    

    /// <summary>
    /// Returns null instead of throwing when the definition is missing, so callers must handle a
    /// null texture.
    /// </summary>
    public Texture2D GetIcon()
    {
        if (runeData == null)
        {
            return null;
        }

        return runeData.GetIcon();
    }
    
    /// <summary>
    /// When the definition is missing, default(Color) is all zeros, which is transparent black.
    /// </summary>
    public Color iconColor
    {
        get
        {
            if (runeData == null)
            {
                return default(Color);
            }

            return runeData.iconColor;
        }
    }
    
    public string icon_balck
    {
        get
        {
            if (runeData == null)
            {
                return string.Empty;
            }

            return runeData.icon_balck;
        }
    }

    public string icon_front {
        get
        {
            if (runeData == null)
            {
                return string.Empty;
            }
            
            return runeData.icon_front;
        }
    }

    public string runeTypeIcon
    {
        get {
            if (runeData == null)
            {
                return string.Empty;
            }
            
            return runeData.runeTypeIcon;
        }
    }

    public string runeTypeDesc {
        get {
            if (runeData == null)
            {
                return string.Empty;
            }
            
            return runeData.runeTypeDesc;
        }
    }

    public string icon_back
    {
        get
        {
            if (runeData == null)
            {
                return string.Empty;
            }
            
            return runeData.icon_back;
        }
    }

    public string icon_lobby {
        get
        {
            if (runeData == null)
            {
                return string.Empty;
            }
            
            return runeData.icon_lobby;
        }
    }

    public EKSkillData GetSkills()
    {
        if (runeData == null)
        {
            return null;
        }

        return runeData.GetSkills();
    }

    /// <summary>
    /// Maps reinforcement to a target level of reinforcement * 5 + 1. Reinforcement 2 prices level
    /// 11: floor(100 + 150 * 10) = 1600. Reinforcement 0 gives 100.
    /// </summary>
    public int GetLevelUpPrice()
    {
        return GetLevelUpPrice(reinforcement * 5 + 1);
    }

    /// <summary>
    /// Linear price: 100 at level 1 plus 150 for each level above it. The method is virtual, so a
    /// subclass may override the curve.
    /// </summary>
    public virtual int GetLevelUpPrice(int targetLevel)
    {
        float step = 100f;
        float up = 150f;
        
        return Mathf.FloorToInt(step + up * (targetLevel - 1));
    }

    /// <summary>
    /// Uses level, reinforcement + 1, as the target, unlike GetLevelUpPrice, which uses
    /// reinforcement * 5 + 1.
    /// </summary>
    public int GetSellPrice()
    {
        return GetSellPrice(reinforcement + 1);
    }

    /// <summary>
    /// Price is floor(step + up * step * (targetLevel - 1)), with step and up picked by grade.
    /// Grade 3 at level 3 gives 200 + 1.1 * 200 * 2 = 640. Any grade outside 1 to 6, including 0
    /// for a missing definition, keeps step 100 and up 1, so level 3 gives 300.
    /// </summary>
    public virtual int GetSellPrice(int targetLevel)
    {
        float step = 100f;
        float up = 1f;
        
        //1 100 
        //2 150 
        //3 200 
        //4 300 
        //5 400 
        //6 500
        switch (GetGrade())
        {
        case 1:
            up = 1.1f;
            step = 100f;
            break;
        case 2:
            up = 1.1f;
            step = 150f;
            break;
        case 3:
            up = 1.1f;
            step = 200f;
            break;
        case 4: 
            up = 1.1f;
            step = 300f;
            break;
        case 5:
            up = 1.1f;
            step = 400f;
            break;
        case 6:
            up = 1.2f;
            step = 500f;
            break;
        }
        
        return Mathf.FloorToInt(step + up * step * (targetLevel - 1));
    }

    /// <summary>
    /// True while any unit holds the rune. This is the same list count ValidEquip tests before
    /// allowing any unit.
    /// </summary>
    public bool isEquip
    {
        get
        {
            return mRrefList.Count > 0;
        }
    }
    
    public bool isNew
    {
        get { return m_isNew; }
        set { m_isNew = value; }
    }
    
    /// <summary>
    /// The Contains check keeps a unit from being listed twice, so repeating AddRef has no further
    /// effect.
    /// </summary>
    public void AddRef(Unit unit)
    {
        if (mRrefList.Contains(unit) == false)
            mRrefList.Add(unit);
    }

    /// <summary>
    /// Removing a unit that is not in the list does nothing.
    /// </summary>
    public void RemoveRef(Unit unit)
    {
        if (mRrefList.Contains(unit))
            mRrefList.Remove(unit);
    }

    public void ClearRef()
    {
        mRrefList.Clear();
    }

    /// <summary>
    /// Missing keys fall back to -1 for the ids and 0 for reinforcement, which the server sends as
    /// "reinforce". A missing dateCreated falls back to Timef.time written as yyyyMMddHHmmss and
    /// parsed straight back, i.e. that time cut to whole seconds. A present value in any other
    /// shape makes ParseExact throw FormatException.
    /// </summary>
    public override void Init(JSONObject jsonData)
    {
        id = jsonData.GetInt("id", -1);
        userId = jsonData.GetInt("userId", -1);
        runeId = jsonData.GetInt("runeId", -1);
        reinforcement = jsonData.GetInt("reinforce", 0);
        dateCreated = DateTime.ParseExact(jsonData.GetString("dateCreated", Timef.time.ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Overwrites only the fields whose keys are present, so a partial payload keeps the rest.
    /// dateCreated must match yyyyMMddHHmmss exactly, as in Init.
    /// </summary>
    public override void Update(JSONObject jsonData)
    {
        if (jsonData.Get("id") != null)
        {
            id = jsonData.GetInt("id");
        }
        
        if (jsonData.Get("userId") != null)
        {
            userId = jsonData.GetInt("userId");
        }
        
        if (jsonData.Get("runeId") != null)
        {
            runeId = jsonData.GetInt("runeId", -1);
        }
        
        if (jsonData.Get("reinforce") != null)
        {
            reinforcement = jsonData.GetInt("reinforce");
        }

        if (jsonData.Get("dateCreated") != null)
        {
            dateCreated = DateTime.ParseExact(jsonData.GetString("dateCreated", Timef.time.ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }
    }
    
    //룬강화
    public static void Reinforcement(Rune baseRune, Rune materialRune, JSON.CallbackJSON callBack)
    {
        // The entities list is built with Util.CreateEntityReq from user field names plus a nested
        // userRecord entry. It is posted together with the two rune ids.
        var reqEntities = new List<Dictionary<string, object>>();
        reqEntities.Add(Util.CreateEntityReq("user", -1
            , "id", "wealth", "hasRunes"
            , Util.CreateEntityReq("userRecord", -1, "reinfoceCount")));

        string urlPart = Config.URL_RUNE_REINFOCE;
        var param = new Dictionary<string, object>
        {
            { "targetHasRuneId", baseRune.id },
            { "useHasRuneId", materialRune.id },
            { "entities", reqEntities },
        };

        // The callback runs whatever the HTTP status and receives the raw response. Nothing here
        // applies the result to baseRune or materialRune.
        JSON.post(urlPart, param, (HttpManager.HttpStatus httpStatus, JSONObject data) =>
                  {
                      if (httpStatus == HttpManager.HttpStatus.Ok)
                      {
                          var success = data.GetBoolean("success");
                          var status = data.GetInt("status");
                      }

                      if (callBack != null)
                          callBack(httpStatus, data);
                  });
    }
    
    //룬합성
    public static void Mix(Rune baseRune, Rune materialRune, JSON.CallbackJSON callBack)
    {
        // Same shape as Reinforcement, but both runes go as hasRuneId1 and hasRuneId2 to the
        // combine URL. The entities list names runeCollects instead of a userRecord entry.
        var reqEntities = new List<Dictionary<string, object>>();
        reqEntities.Add(Util.CreateEntityReq("user", -1
                                             , "id", "wealth", "hasRunes", "runeCollects"));
        
        string urlPart = Config.URL_RUNE_COMBINE;
        var param = new Dictionary<string, object>
        {
            { "hasRuneId1", baseRune.id },
            { "hasRuneId2", materialRune.id },
            { "entities", reqEntities },
        };
        
        JSON.post(urlPart, param, (HttpManager.HttpStatus httpStatus, JSONObject data) =>
                  {
                      if (httpStatus == HttpManager.HttpStatus.Ok)
                      {
                          var success = data.GetBoolean("success");
                          var status = data.GetInt("status");
                      }
                      
                      if (callBack != null)
                          callBack(httpStatus, data);
                  });
    }

    //룬판매
    public static void SellRune(Rune rune, JSON.CallbackJSON callBack)
    {
        var reqEntities = new List<Dictionary<string, object>>();
        reqEntities.Add(Util.CreateEntityReq("user", -1
                                             , "id", "wealth", "hasRunes", "hasMissions"
                                             , Util.CreateEntityReq("userRecord", -1, "obtainGold")));
        
        string urlPart = Config.URL_RUNE_SELL;
        var param = new Dictionary<string, object>
        {
            { "hasRuneId", rune.id },
            { "entities", reqEntities },
        };
        
        // A Rune_Sell log is sent only when the status is Ok and success is true. It carries the
        // rune id under unitID and the response's rewardGold. The callback still runs in every
        // case.
        JSON.post(urlPart, param, (HttpManager.HttpStatus httpStatus, JSONObject data) =>
                  {
                      if (httpStatus == HttpManager.HttpStatus.Ok)
                      {
                          var success = data.GetBoolean("success");
                          var status = data.GetInt("status");
                          var rewardGold = data.GetInt("rewardGold");

                          if (success)
                          {
                              SendLog.LogType logType = SendLog.LogType.Rune_Sell;
                              Dictionary<string, string> logdata = new Dictionary<string, string>();
                              logdata.Add("unitID", rune.id.ToString());
                              logdata.Add("rewardGold", rewardGold.ToString());
                              SendLog.Send(logType, logdata);
                          }
                      }

                      if (callBack != null)
                          callBack(httpStatus, data);
                  });
    }

    //룬판매
    public static void SellRunes(List<Rune> sellRunes, JSON.CallbackJSON callBack)
    {
        // Collects the server ids in list order. The response handler reuses the same list to
        // build the log.
        var sellRuneIds = new List<int>();
        for(int i = 0; i < sellRunes.Count; i++)
        {
            sellRuneIds.Add(sellRunes[i].id);
        }

        var reqEntities = new List<Dictionary<string, object>>();
        reqEntities.Add(Util.CreateEntityReq("user", -1
            , "id", "wealth", "hasRunes", "hasMissions"
            , Util.CreateEntityReq("userRecord", -1, "obtainGold")));
        
        string urlPart = Config.URL_RUNE_SELL;
        // Posts to the same sell URL as SellRune, but hasRuneId carries an int array instead of a
        // single id.
        var param = new Dictionary<string, object> {
            { "hasRuneId", sellRuneIds.ToArray() },
            { "entities", reqEntities },
        };
        
        JSON.post(urlPart, param, (HttpManager.HttpStatus httpStatus, JSONObject data) =>
                  {
                      if (httpStatus == HttpManager.HttpStatus.Ok)
                      {
                          var success = data.GetBoolean("success");
                          var status = data.GetInt("status");
                          var rewardGold = data.GetInt("rewardGold");
                          
                          if (success)
                          {
                              // 서버에서 플레이어 이용 로그.
                              System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
                              // Joins the ids with commas and no spaces: ids 12, 15 and 20 become
                              // "12,15,20", and an empty list gives an empty string.
                              for (int i = 0; i < sellRuneIds.Count; i++)
                              {
                                  if (i != 0) strBuilder.Append(",");
                                  strBuilder.Append(sellRuneIds[i]);
                              }
                              
                              SendLog.LogType logType = SendLog.LogType.Rune_Sell;
                              Dictionary<string, string> logdata = new Dictionary<string, string>();
                              logdata.Add("unitID", strBuilder.ToString());
                              logdata.Add("rewardGold", rewardGold.ToString());
                              SendLog.Send(logType, logdata);
                          }
                      }

                      if (callBack != null)
                          callBack(httpStatus, data);
                  });
    }
    
    public static void DrawRune(int slotMachineId, bool isEvent, JSON.CallbackJSON callBack)
    {
        var reqEntities = new List<Dictionary<string, object>>();
        reqEntities.Add(Util.CreateEntityReq("user", -1
                                             , "id", "wealth", "hasRunes", "runeCollects", "purchaseHistory", "slotMachineSales", "slotMachineMileages", "events"
                                             , Util.CreateEntityReq("userRecord", -1, "drawCount")));

        string urlPart = Config.URL_RUNE_DRAW;
        var param = new Dictionary<string, object>
        {
            { "slotMachineId", slotMachineId },
            { "isEvent", isEvent },
            { "entities", reqEntities }
        };

        // Unlike the other requests, the callback runs only on Ok. Any other status shows a retry
        // popup: retry calls DrawRune again with the same arguments and cancel does nothing, so
        // the callback is never called for a failed attempt.
        JSON.post (urlPart, param, (HttpManager.HttpStatus httpStatus, JSONObject data) =>
        {
           if (httpStatus == HttpManager.HttpStatus.Ok)
           {                
               if (callBack != null)
                   callBack(httpStatus, data);
           }
           else
           { //에러처리
               ConnectErrorPopup.ShowRetryPopup(
                   () => { DrawRune(slotMachineId, isEvent, callBack); },
                   () => { return; });
           }
        });
    }
}
