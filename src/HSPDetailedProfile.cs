/*
 * Gives read access to one user's extended profile fields through an Android Java object that
 * Unity creates for the given index. Each public getter calls a private hsp-prefixed helper, and
 * that helper invokes one Java method on the shared jo field. Int results are then cast to the
 * nested enums, and strings pass through NativePluginUtil.GetSystemString. Dispose releases the
 * native entry for the index and disposes jo, so no getter may run after it.
 */
using NE.Hsp;
using System.Collections.Generic;
using UnityEngine;

public class HSPDetailedProfile : System.IDisposable {
    /// <summary>
    /// Key of the native profile entry. It is handed to the Java constructor and later to
    /// HspNativeBridge.ReleaseObject in Dispose.
    /// </summary>
    private int _index;
    private AndroidJavaObject jo;

    public HSPDetailedProfile(int index) {
        _index = index;
        jo = new AndroidJavaObject("com.evlerel.hsp.unity.HspDetailedProfile", _index);
    }

    /// <summary>
    /// The native entry is released before the Java proxy is freed. Both steps use state set in the
    /// constructor.
    /// </summary>
    public void Dispose()
    {
        HspNativeBridge.ReleaseObject(_index);
        jo.Dispose();
    }

    public bool IsAdmin()
    {
        return hspIsAdmin(_index);
    }

    public bool IsNicknameChanged()
    {
        return hspIsNicknameChanged(_index);
    }

    public int GetAge()
    {
        return hspGetAge(_index);
    }

    public HSPGender GetGender()
    {
        // The int is cast by declaration order: 0 is unknown, 1 male and 2 female. Any other
        // number still casts, to an unnamed enum value.
        return (HSPGender)hspGetGender(_index);
    }

    public string GetTodayWords()
    {
        return NativePluginUtil.GetSystemString(hspGetTodayWords(_index));
    }

    public bool IsAgeExposed()
    {
        return hspIsAgeExposed(_index);
    }

    public bool IsGenderExposed()
    {
        return hspIsGenderExposed(_index);
    }

    [System.Obsolete("GetPunishmentCount is deprecated.")]
    public int GetPunishmentCount(HSPPunishmentType type)
    {
        return 0;
    }

    [System.Obsolete("GetPunishmentEndDate is deprecated.")]
    public System.DateTime GetPunishmentEndDate(HSPPunishmentType type)
    {
        return System.DateTime.MinValue;
    }

    [System.Obsolete("GetRelationTypeFromMe is deprecated.")]
    public HSPRelationType GetRelationTypeFromMe()
    {
        return (HSPRelationType)hspGetRelationTypeFromMe(_index);
    }

    [System.Obsolete("GetRelationTypeToMe is deprecated.")]
    public HSPRelationType GetRelationTypeToMe()
    {
        return (HSPRelationType)hspGetRelationTypeToMe(_index);
    }

    [System.Obsolete("GetPlayedGameNoList is deprecated.")]
    public List<int> GetPlayedGameNoList()
    {
        List<int> list = new List<int>();
        string strValue = NativePluginUtil.GetSystemString(hspGetPlayedGameNoList(_index));

        // The Java string holds a count followed by that many numbers. The loop relies on
        // GetIntValue advancing strValue through its ref argument, so a string encoding 2, then 7
        // and 9, yields the list [7, 9].
        int count = NativePluginUtil.StringBuilder.GetIntValue(ref strValue);
        for (int i = 0; i < count; i++)
        {
            int value = NativePluginUtil.StringBuilder.GetIntValue(ref strValue);
            list.Add(value);
        }

        return list;
    }

    [System.Obsolete("GetGameUserData() is deprecated.")]
    public string GetGameUserData()
    {
        return NativePluginUtil.GetSystemString(hspGetGameUserData(_index));
    }

    public enum HSPPunishmentType
    {
        HSP_PUNISHTYPE_TODAYWORDS,
        HSP_PUNISHTYPE_PROFILEIMAGE,
    }

    public enum HSPGender
    {
        HSP_GENDER_UNKNOWN,
        HSP_GENDER_MALE,
        HSP_GENDER_FEMALE,
    }

    public enum HSPRelationType
    {
        HSP_RELATIONTYPE_NONE,
        HSP_RELATIONTYPE_FOLLOW,
        HSP_RELATIONTYPE_BLOCK,
    }

    /// <summary>
    /// Each helper reaches the profile through jo, which was constructed with this same index, so
    /// the Java methods are called without an index argument.
    /// </summary>
    private bool hspIsAdmin(int index)
    {
        return jo.Call<bool>("isAdmin");
    }

    private int hspGetRelationTypeFromMe(int index)
    {
        return jo.Call<int>("getRelationTypeFromMe");
    }

    private int hspGetRelationTypeToMe(int index)
    {
        return jo.Call<int>("getRelationTypeToMe");
    }

    private bool hspIsNicknameChanged(int index)
    {
        return jo.Call<bool>("isNicknameChanged");
    }

    private int hspGetAge(int index)
    {
        return jo.Call<int>("getAge");
    }

    private int hspGetGender(int index)
    {
        return jo.Call<int>("getGender");
    }

    private string hspGetTodayWords(int index)
    {
        return jo.Call<string>("getTodayWords");
    }

    private bool hspIsAgeExposed(int index)
    {
        return jo.Call<bool>("isAgeExposed");
    }

    private bool hspIsGenderExposed(int index)
    {
        return jo.Call<bool>("isGenderExposed");
    }

    private string hspGetPlayedGameNoList(int index)
    {
        return jo.Call<string>("getPlayedGameNoList");
    }

    private string hspGetGameUserData(int index)
    {
        return jo.Call<string>("getGameUserData");
    }
}
