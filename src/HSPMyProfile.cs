/*
 * Extends the base profile with actions that change the signed-in user's own profile. These
 * actions run on a second Android Java object created for the same index as the base class's
 * object. Most actions register their callback with HSPCallbackHandler, receive an int handle and
 * hand that handle to a Java method, so the result comes back later through one of the nested
 * callback interfaces rather than as a return value. The static LoadMyProfile calls a static Java
 * method instead, since no instance exists yet. LoadMyProfileImage downloads the full-size image
 * itself in a Unity coroutine.
 */
using NE.Hsp;
using System.Collections;
using UnityEngine;

public class HSPMyProfile : HSPProfile {
    /// <summary>
    /// This field is separate from the private jo in HSPProfile. Base getters go through that
    /// object, while every call in this class goes through this one.
    /// </summary>
    private AndroidJavaObject jo;
    /// <summary>
    /// base(index) builds the base Java object first. This constructor then builds a second Java
    /// object for the same index.
    /// </summary>
    public HSPMyProfile(int index) : base(index) {
        jo = new AndroidJavaObject("com.evlerel.hsp.unity.HspMyProfile", index);
    }

    public static void LoadMyProfile(HSPLoadMyProfileCB callback)
    {
        // The callback is registered before the Java call, so its handle already exists when the
        // result is reported. The temporary class reference is disposed by using once the call has
        // been issued.
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        using (AndroidJavaClass plugin = new AndroidJavaClass("com.evlerel.hsp.unity.HspMyProfile"))
        {
            plugin.CallStatic("loadMyProfile", handle);
        }
    }

    public void ReportNickname(string nickname, HSPReportNicknameCB callback)
    {
        HSPLog.Info("Report nickname");
        // Each Report, Upload and Delete method follows the same two steps: register the callback,
        // then pass its handle to a Java method that returns without a result.
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspReportNickname(_index, nickname, handle);
    }

    public void ReportTodayWords(string todayWords, HSPReportTodayWordsCB callback)
    {
        HSPLog.Info("Report today words");
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspReportTodayWords(_index, todayWords, handle);
    }

    public void ReportBirthDate(int year, int month, int day, HSPReportBirthDateCB callback)
    {
        HSPLog.Info("Report birth date");
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        // No range check is done here on year, month or day; they go to Java as given.
        hspReportMyBirthDate(_index, year, month, day, handle);
    }

    public void ReportGender(HSPDetailedProfile.HSPGender gender, HSPReportGenderCB callback)
    {
        HSPLog.Info("Report gender");
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        // The enum travels as its int value, so HSP_GENDER_FEMALE is sent as 2.
        hspReportMyGender(_index, (int)gender, handle);
    }

    public void UploadProfileImage(HSPUploadProfileImageCB callback)
    {
        HSPLog.Info("Upload profile image");
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspUploadMyProfileImage(_index, handle);
    }

    public void DeleteProfileImage(HSPDeleteProfileImageCB callback)
    {
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspDeleteMyProfileImage(_index, handle);
    }

    public void LoadMyProfileImage(System.Action<HSPResult, Texture2D> callback)
    {
        HSPLog.Info("Load own profile image");
        // The coroutine is run by the controller instance, so that object must stay active until
        // the download finishes, or the callback never fires.
        HSPUnityPluginController.Instance.StartCoroutine(RequestProfileImage(callback));
    }

    /// <summary>
    /// Passing false asks for the full-size URL. A call with only a bool resolves to the instance
    /// GetProfileImageURL(bool), not to the static overload. The yield waits for the download to
    /// finish before the result is built.
    /// </summary>
    IEnumerator RequestProfileImage(System.Action<HSPResult, Texture2D> callback)
    {
        WWW imageRequest = new WWW(GetProfileImageURL(false));
        yield return imageRequest;

        HSPResult result = null;
        // Success needs a finished request with no error text. The success result carries empty
        // text and zero codes. The failure result carries the WWW error, -1 codes and a fixed
        // message.
        if (imageRequest.isDone && string.IsNullOrEmpty(imageRequest.error))
        {
            result = new HSPResult(string.Empty, 0, 0);
        }
        else
        {
            result = new HSPResult(imageRequest.error, -1, -1, "Failed to response profile image");
        }

        // The request's texture is passed in both branches, so callers should check the result
        // before using the texture.
        callback(result, imageRequest.texture);
    }

    [System.Obsolete("ConfirmToExposeOnline is deprecated.")]
    public void ConfirmToExposeOnline(bool confirm, HSPConfirmToExposeOnlineCB callback)
    {
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspConfirmToExposeOnline(_index, confirm, handle);
    }

    [System.Obsolete("ConfirmToExposeAge is deprecated.")]
    public void ConfirmToExposeAge(bool confirm, HSPConfirmToExposeAgeCB callback)
    {
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspConfirmToExposeAge(_index, confirm, handle);
    }

    [System.Obsolete("ConfirmToExposeGender is deprecated.")]
    public void ConfirmToExposeGender(bool confirm, HSPConfirmToExposeGenderCB callback)
    {
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspConfirmToExposeGender(_index, confirm, handle);
    }

    [System.Obsolete("ConfirmToUseAddressbook is deprecated.")]
    public void ConfirmToUseAddressbook(bool confirm, HSPConfirmToUseAddressbookCB callback)
    {
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspConfirmToUseAddressbook(_index, confirm, handle);
    }

    [System.Obsolete("AddMyProfileChangeListener is deprecated.")]
    public static void AddMyProfileChangeListener(HSPChangeMyProfileListener listener)
    {
        // Listeners are kept in a static collection of HSPEventListener, so they outlive any
        // HSPMyProfile instance.
        HSPEventListener.sChangeMyProfileListenerSet.Add(listener);
    }

    [System.Obsolete("UseAddressBook is deprecated.")]
    public bool UseAddressBook()
    {
        return hspUseMyAddressBook(_index);
    }

    [System.Obsolete("RequestCertificationNo is deprecated.")]
    public void RequestCertificationNo(string phoneNo, HSPRequestCertificationNoCB callback)
    {
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspLoadMyCertificationNo(_index, phoneNo, handle);
    }

    [System.Obsolete("ReportPhoneNo is deprecated.")]
    public void ReportPhoneNo(int certificationNo, HSPReportPhoneNoCB callback)
    {
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspReportMyPhoneNo(_index, certificationNo, handle);
    }

    [System.Obsolete("GetDrametorID is deprecated.")]
    public string GetDrametorID()
    {
        return NativePluginUtil.GetSystemString(hspGetMyDrametorId(_index));
    }

    [System.Obsolete("GetPhoneNo is deprecated.")]
    public string GetPhoneNo()
    {
        return NativePluginUtil.GetSystemString(hspGetMyPhoneNo(_index));
    }

    [System.Obsolete("ReportGameUserData is deprecated.")]
    public void ReportGameUserData(string gameUserData, HSPReportGameUserDataCB callback)
    {
        int handle = HSPCallbackHandler.RegisterCallback(callback);
        hspReportGameUserData(_index, gameUserData, handle);
    }

    private string hspGetMyDrametorId(int index)
    {
        return jo.Call<string>("getDrametorID");
    }

    private bool hspUseMyAddressBook(int index)
    {
        return jo.Call<bool>("useAddressBook");
    }

    private string hspGetMyPhoneNo(int index)
    {
        return jo.Call<string>("getPhoneNo");
    }

    /// <summary>
    /// jo was created for _index, so these helpers pass Java only the call's own arguments and the
    /// callback handle.
    /// </summary>
    private void hspReportNickname(int index, string nickname, int handle)
    {
        jo.Call("reportNickname", nickname, handle);
    }

    private void hspReportTodayWords(int index, string todayWords, int handle)
    {
        jo.Call("reportTodayWords", todayWords, handle);
    }

    private void hspUploadMyProfileImage(int index, int handle)
    {
        jo.Call("uploadProfileImage", handle);
    }

    private void hspDeleteMyProfileImage(int index, int handle)
    {
        jo.Call("deleteProfileImage", handle);
    }

    private void hspLoadMyCertificationNo(int index, string phoneNo, int handle)
    {
        jo.Call("loadCertificationNo", phoneNo, handle);
    }

    private void hspReportMyPhoneNo(int index, int certificationNo, int handle)
    {
        jo.Call("reportPhoneNo", certificationNo, handle);
    }

    private void hspReportMyBirthDate(int index, int year, int month, int day, int handle)
    {
        jo.Call("reportBirthDate", year, month, day, handle);
    }

    private void hspReportMyGender(int index, int gender, int handle)
    {
        jo.Call("reportGender", gender, handle);
    }

    private void hspReportGameUserData(int index, string gameUserData, int handle)
    {
        jo.Call("reportGameUserData", gameUserData, handle);
    }

    private void hspConfirmToExposeOnline(int index, bool confirm, int handle)
    {
        jo.Call("confirmToExposeOnline", confirm, handle);
    }

    private void hspConfirmToExposeAge(int index, bool confirm, int handle)
    {
        jo.Call("confirmToExposeAge", confirm, handle);
    }

    private void hspConfirmToExposeGender(int index, bool confirm, int handle)
    {
        jo.Call("confirmToExposeGender", confirm, handle);
    }

    private void hspConfirmToUseAddressbook(int index, bool confirm, int handle)
    {
        jo.Call("confirmToUseAddressbook", confirm, handle);
    }

    /// <summary>
    /// Receives the loaded profile together with the result of LoadMyProfile.
    /// </summary>
    public interface HSPLoadMyProfileCB
    {
        void OnMyProfileLoad(HSPMyProfile myProfile, HSPResult result);
    }

    public interface HSPReportNicknameCB
    {
        void OnReport(HSPResult result);
    }
    public interface HSPReportTodayWordsCB
    {
        void OnReport(HSPResult result);
    }

    public interface HSPReportBirthDateCB
    {
        void OnReport(HSPResult result);
    }

    public interface HSPUploadProfileImageCB
    {
        void OnUpload(HSPResult result);
    }

    public interface HSPDeleteProfileImageCB
    {
        void OnDelete(HSPResult result);
    }

    public interface HSPRequestCertificationNoCB
    {
        void OnReport(HSPResult result);
    }

    public interface HSPReportPhoneNoCB
    {
        void OnReport(HSPResult result);
    }

    public interface HSPReportGenderCB
    {
        void OnReport(HSPResult result);
    }

    public interface HSPReportGameUserDataCB
    {
        void OnReport(HSPResult result);
    }

    public interface HSPReportIdpIDCB
    {
        void OnReport(HSPResult result);
    }

    public interface HSPConfirmToExposeOnlineCB
    {
        void OnConfirm(HSPResult result);
    }

    public interface HSPConfirmToExposeAgeCB
    {
        void OnConfirm(HSPResult result);
    }

    public interface HSPConfirmToExposeGenderCB
    {
        void OnConfirm(HSPResult result);
    }

    public interface HSPConfirmToExposeIdpIDCB
    {
        void OnConfirm(HSPResult result);
    }

    public interface HSPConfirmToUseAddressbookCB
    {
        void OnConfirm(HSPResult result);
    }

    /// <summary>
    /// Implementations are added through AddMyProfileChangeListener. OnMyProfileBirthDateChange
    /// reports an age, not a date.
    /// </summary>
    public interface HSPChangeMyProfileListener
    {
        void OnMyProfileAllPropertiesChange();

        void OnMyProfileNicknameChange(string nickname);

        void OnMyProfileTodayWordsChange(string todayWords);

        void OnMyProfileImageChange();

        void OnMyProfilePhoneNoChange(string phoneNo);

        void OnMyProfileBirthDateChange(int age);

        void OnMyProfileGenderChange(HSPDetailedProfile.HSPGender gender);

        void OnMyProfileIdpIDChange();

        void OnMyProfileGameUserDataChange(string gameUserData);

        void OnMyProfileExposeOnlineChange(bool expose);

        void OnMyProfileExposeAgeChange(bool expose);

        void OnMyProfileExposeGenderChange(bool expose);

        void OnMyProfileExposeIdpIDChange();

        void OnMyProfileUseAddressBookChange(bool use);
    }
}
