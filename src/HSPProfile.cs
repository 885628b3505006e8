/*
 * Wraps a user's basic profile held on the native side and reads each field through an Android
 * Java object created for the profile's index. Instance getters go through private helpers on the
 * shared jo field. Static loaders instead open a temporary Java class reference for each call.
 * Load and request methods register their callback with HSPCallbackHandler and pass the returned
 * handle to Java, so results arrive later through the nested callback interfaces. Dispose must
 * follow the last use, because it releases the native entry and the Java proxy.
 */
using NE.Hsp;
using System;
using System.Collections.Generic;
using UnityEngine;

public class HSPProfile : IDisposable
{
    /// <summary>
    /// Protected so that HSPMyProfile can pass the same index to its own calls and to native
    /// release.
    /// </summary>
    protected int _index;
    private AndroidJavaObject jo;

    public HSPProfile(int index)
    {
        _index = index;
        jo = new AndroidJavaObject("com.evlerel.hsp.unity.HspProfile", _index);
    }

    public void Dispose()
    {
        HspNativeBridge.ReleaseObject(_index);
        jo.Dispose();
    }

    public long GetMemberNo()
    {
        return hspGetProfileMemberNo(_index);
    }

    public string GetNickname()
    {
        return NativePluginUtil.GetSystemString(hspGetNickname(_index));
    }

    public string GetProfileImageURL(bool isThumbnail)
    {
        return NativePluginUtil.GetSystemString(hspGetProfileImageUrl(_index, isThumbnail));
    }

    public bool IsValid()
    {
        return hspIsValidUser(_index);
    }

    public bool IsOnlineExposed()
    {
        return hspIsOnlineExposed(_index);
    }

    public DateTime GetLastLoginDate()
    {
        // A null or empty string means no date and gives DateTime.MinValue. Otherwise the text
        // must be exactly fourteen digits for year, month, day, hour, minute and second, or
        // ParseExact throws FormatException. The null provider selects the current culture.
        string date = NativePluginUtil.GetSystemString(hspGetLastLoginDate(_index));
        return string.IsNullOrEmpty(date) ? DateTime.MinValue : DateTime.ParseExact(date, "yyyyMMddHHmmss", null);
    }

    public HSPDetailedProfile GetDetailedProfile()
    {
        // A negative index from Java means there is no detailed profile, so null is returned.
        // Otherwise the caller gets a new wrapper and must dispose it to release that index.
        int index = hspGetDetailedProfile(_index);
        if (index < 0)
        {
            return null;
        }

        return new HSPDetailedProfile(index);
    }

    public void LoadDetailedProfile(HSPLoadDetailedProfileCB callback)
    {
        HSPLog.Info("Load detail profile");
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspLoadDetailedProfile(_index, handle);
    }

    public static void RequestProfileImageUrls(List<long> memberNos, bool isThumbnail, HSPRequestProileImageUrlsCB callback)
    {
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        // The list is copied to an array for the Java call. A null list throws on ToArray after
        // the callback has already been registered.
        hspLoadProfileImageUrls(memberNos.ToArray(), memberNos.Count, isThumbnail, handle);
    }

    public static void LoadProfiles(List<long> memberNos, HSPLoadProfilesCB callback)
    {
        HSPLog.Info("Load profiles");
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        // Member numbers go to Java in list order. Matching the results in OnProfilesLoad to those
        // numbers is left to the callback.
        hspLoadProfiles(memberNos.ToArray(), memberNos.Count, handle);
    }

    [Obsolete("QueryCurrentGameNos() is deprecated.")]
    public static void QueryCurrentGameNos(List<long> memberNos, HSPQueryCurrentGameNosCB callback)
    {
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspLoadCurrentGameNos(memberNos.ToArray(), memberNos.Count, handle);
    }

    [Obsolete("GetRecentPlayedGameNo() is deprecated.")]
    public int GetRecentPlayedGameNo()
    {
        return hspGetRecentPlayedGameNo(_index);
    }

    [Obsolete("GetProfileImageURL() is deprecated.")]
    public static string GetProfileImageURL(long memberNo, bool isThumbnail)
    {
        return NativePluginUtil.GetSystemString(hspGetProfileImageUrl2(memberNo, isThumbnail));
    }

    private long hspGetProfileMemberNo(int index)
    {
        return jo.Call<long>("getMemberNo");
    }

    private string hspGetNickname(int index)
    {
        return jo.Call<string>("getNickname");
    }

    private bool hspIsValidUser(int index)
    {
        return jo.Call<bool>("isValid");
    }

    private bool hspIsOnlineExposed(int index)
    {
        return jo.Call<bool>("isOnlineExposed");
    }

    private string hspGetLastLoginDate(int index)
    {
        return jo.Call<string>("getLastLoginDate");
    }

    private int hspGetRecentPlayedGameNo(int index)
    {
        return jo.Call<int>("getRecentPlayedGameNo");
    }

    private int hspGetDetailedProfile(int index)
    {
        return jo.Call<int>("getDetailedProfile");
    }

    private string hspGetProfileImageUrl(int index, bool isThumbnail)
    {
        return jo.Call<string>("getProfileImageURL", isThumbnail);
    }

    private void hspLoadDetailedProfile(int index, int handle)
    {
        jo.Call("loadDetailedProfile", handle);
    }

    /// <summary>
    /// The params array forwards memberNo and isThumbnail, in that order, to the static Java
    /// method.
    /// </summary>
    private static string hspGetProfileImageUrl2(params object[] args)
    {
        using (AndroidJavaClass plugin = new AndroidJavaClass("com.evlerel.hsp.unity.HspProfile"))
        {
            return plugin.CallStatic<string>("hspGetProfileImageUrl2", args);
        }
    }

    private static void hspLoadProfileImageUrls(long[] memberNos, int count, bool isThumbnail, int handle)
    {
        using (AndroidJavaClass plugin = new AndroidJavaClass("com.evlerel.hsp.unity.HspProfile"))
        {
            plugin.CallStatic("hspLoadProfileImageUrls", memberNos, isThumbnail, handle);
        }
    }

    private static void hspLoadProfiles(long[] memberNos, int count, int handle)
    {
        using (AndroidJavaClass plugin = new AndroidJavaClass("com.evlerel.hsp.unity.HspProfile"))
        {
            plugin.CallStatic("hspLoadProfiles", memberNos, handle);
        }
    }

    private static void hspLoadCurrentGameNos(long[] memberNos, int count, int handle)
    {
        using (AndroidJavaClass plugin = new AndroidJavaClass("com.evlerel.hsp.unity.HspProfile"))
        {
            plugin.CallStatic("hspLoadCurrentGameNos", memberNos, handle);
        }
    }

    public interface HSPLoadDetailedProfileCB
    {
        void OnDetailedProfileLoad(HSPDetailedProfile detailedProfile, HSPResult result);
    }

    public interface HSPRequestProileImageUrlsCB
    {
        void OnProfileImageUrlsReceive(List<string> imageUrls, HSPResult result);
    }

    public interface HSPLoadProfilesCB
    {
        void OnProfilesLoad(List<HSPProfile> profiles, HSPResult result);
    }

    public interface HSPQueryCurrentGameNosCB
    {
        void OnCurrentGameNosReceive(Dictionary<long, int> gameNoMap, HSPResult result);
    }
}
