/*
 * Caches a few device settings kept in Unity PlayerPrefs: language, music and sound toggles, login
 * state and type, a cookie string, a CRM show time, three equip item ids and an asset-unzip flag.
 * Until GetPlayerPrefsData has loaded everything once and set isGetData, each getter reads
 * PlayerPrefs directly; afterwards it returns the cached field. Setters write both the field and
 * PlayerPrefs, storing booleans as 1 or 0. RemovePlayerPrefs deletes most keys and then reloads,
 * so the cache falls back to defaults.
 */
using UnityEngine;
using System;
using System.Globalization;

public class PlayerPrefsManager
{
	static int langType = 0;
	static int musicOn = 0;
	static int sfxOn = 0;
	static int alreadyLogin = 0;
	static int userType = 0;
	static int equipSummonId;
	/// <summary>
	/// Three equip slots; SetEquipItemId always indexes this array, and GetEquipItemId does once
	/// loaded, so slotNumber must be 0 to 2 or the call throws IndexOutOfRangeException.
	/// </summary>
	static int[] equipItemId = new int[3];
	
	static DateTime showTimeForCRM;
	static string cookie = string.Empty;
	static bool isGetData = false;
	static bool isUnzipUnitAsset = false;

	public static bool IsUnzipUnitAsset
	{
		get {
			// Until the bulk load runs, every get rereads the stored flag, so a value written
			// elsewhere into PlayerPrefs is still seen.
			if(isGetData == false) {
				isUnzipUnitAsset = PlayerPrefs.GetInt("isUnzipUnitAsset", 0) == 1;
			}
			return isUnzipUnitAsset;
		}
		set {
			PlayerPrefs.SetInt("isUnzipUnitAsset", value ? 1 : 0);
			isUnzipUnitAsset = value;
		}
	}
	
	public static void GetPlayerPrefsData()
	{
		if(isGetData == false)
		{
			langType = PlayerPrefs.GetInt("LangType", 0);
			musicOn = PlayerPrefs.GetInt("MusicOn", 1);
			sfxOn = PlayerPrefs.GetInt("SFXOn", 1);
			alreadyLogin = PlayerPrefs.GetInt("AlreadyLogin", 0);
			userType = PlayerPrefs.GetInt("userType", 0);
			cookie = PlayerPrefs.GetString("Cookie", string.Empty);
			// The time is stored as a yyyyMMddHHmmss string and parsed with the invariant culture;
			// a stored string in any other shape makes ParseExact throw FormatException.
			showTimeForCRM = DateTime.ParseExact(PlayerPrefs.GetString("showTimeForCRM", "19700101120000"), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
			isUnzipUnitAsset = PlayerPrefs.GetInt("isUnzipUnitAsset", 0) == 1;
			
			for(int i = 0; i < 3; ++i) {
				// Keys are equipItemId0, equipItemId1 and equipItemId2, and an unset slot reads as
				// -1.
				equipItemId[i] = PlayerPrefs.GetInt(string.Format("equipItemId{0}", i), -1);
			}
			
			isGetData = true;
		}
	}
	
	public static DateTime GetShowTimeForCRM()
	{
		if(isGetData == false) {
			return DateTime.ParseExact(PlayerPrefs.GetString("showTimeForCRM", "19700101120000"), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
		} else { 
			return showTimeForCRM;
		}
	}
	
	public static void SetShowTimeForCRM(DateTime showTIme)
	{
		showTimeForCRM = showTIme;
		PlayerPrefs.SetString("showTimeForCRM", showTIme.ToString("yyyyMMddHHmmss"));
	}
	
	public static int GetEquipItemId(int slotNumber)
	{
		if(isGetData == false) {
			return PlayerPrefs.GetInt(string.Format("equipItemId{0}", slotNumber), -1);
		} else {
			return equipItemId[slotNumber];
		}
	}
	
	public static void SetEquipItemId(int slotNumber, int itemId)
	{
		equipItemId[slotNumber] = itemId;
		PlayerPrefs.SetInt(string.Format("equipItemId{0}", slotNumber), itemId);
	}
	
	public static void SetCookieInfo(string s)
	{
		cookie = s;
		PlayerPrefs.SetString("Cookie", cookie);
	}

	public static string GetCookieInfo()
	{
		if(isGetData == false) {
			return PlayerPrefs.GetString("Cookie", string.Empty);
		} else { 
			return cookie;
		}
	}
	
	public static bool isValidCookieInfo()
	{
		// Any non-empty stored cookie counts as valid; the content itself is not checked.
		return (string.Empty != GetCookieInfo());
	}
	
	public static int GetLang()
	{
		if(isGetData == false) {
			return PlayerPrefs.GetInt("LangType", 0);
		} else { 
			return langType;
		}
	}

	public static bool IsLangDefault()
	{
		if(isGetData == false) {
			return PlayerPrefs.GetInt("LangType", 0) == 0;
		} else { 
			return langType == 0;
		}
	}

	public static void SetLangType(int lang)
	{
		PlayerPrefs.SetInt("LangType", lang);
		langType = lang;
	}
	
	public static bool IsOnMusic()
	{
		if(isGetData == false) {
			return PlayerPrefs.GetInt("MusicOn", 1) == 1;
		} else { 
			return musicOn == 1;
		}
	}
	
	public static void SetMusicOn(bool isON)
	{
		musicOn = isON ? 1 : 0;
		PlayerPrefs.SetInt("MusicOn", musicOn);
	}
	
	public static bool IsOnSFX()
	{
		if(isGetData == false) {
			return PlayerPrefs.GetInt("SFXOn", 1) == 1;
		} else { 
			return sfxOn == 1;
		}
	}

	public static void SetSFXOn(bool isON)
	{
		sfxOn = isON ? 1 : 0;
		PlayerPrefs.SetInt("SFXOn", sfxOn);
	}
	
	public static bool IsAlreadyLogin()
	{
		if(isGetData == false) {
			return PlayerPrefs.GetInt("AlreadyLogin", 0) == 1;
		} else {
			return alreadyLogin == 1;
		}
	}

	public static HSPCore.HSPLoginType GetUserType()
	{
		if(isGetData == false) {
			// The stored int is cast straight to the login enum with no range check.
			return (HSPCore.HSPLoginType)PlayerPrefs.GetInt("userType", 0);
		} else {
			return (HSPCore.HSPLoginType)userType;
		}
	}
	
	public static void SetAlreadyLogin()
	{
		PlayerPrefs.SetInt("AlreadyLogin", 1);
		alreadyLogin = 1;
	}

	public static void ResetAlreadyLogin()
	{
		PlayerPrefs.SetInt("AlreadyLogin", 0);
		alreadyLogin = 0;
	}

	public static void SetUserType(HSPCore.HSPLoginType type)
	{
		userType = (int)type;
		PlayerPrefs.SetInt("userType", userType);
	}
	
	/// <summary>
	/// 로그인이 성공했을 시
	/// </summary>
	public static void LoginSuccess(HSPCore.HSPLoginType type)
	{
		userType = (int)type;
		PlayerPrefs.SetInt("userType", userType);
		// Same writes as SetUserType followed by SetAlreadyLogin, leaving both the cache and
		// PlayerPrefs updated.
		SetAlreadyLogin();
	}

	public static string GetUniqueID()
	{
		// Not cached; each call asks Unity for the device identifier.
		return SystemInfo.deviceUniqueIdentifier;
	}
	
	public static void RemovePlayerPrefs()
	{
		// 삭제 전 저장된 값 불러오기
		alreadyLogin = PlayerPrefs.GetInt("AlreadyLogin", 0);
		userType = PlayerPrefs.GetInt("userType", 1);
		cookie = PlayerPrefs.GetString("Cookie", string.Empty);
		showTimeForCRM = DateTime.ParseExact(PlayerPrefs.GetString("showTimeForCRM", "19700101120000"), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
		isUnzipUnitAsset = PlayerPrefs.GetInt("isUnzipUnitAsset", 0) == 1;
		for(int i = 0; i < 3; ++i) {
			equipItemId[i] = PlayerPrefs.GetInt(string.Format("equipItemId{0}", i), -1);
		}

		// Only these keys are removed; isUnzipUnitAsset and the per-user PvP team keys written by
		// PVPSlot stay in PlayerPrefs.
		PlayerPrefs.DeleteKey("LangType");
		PlayerPrefs.DeleteKey("MusicOn");
		PlayerPrefs.DeleteKey("SFXOn");
		PlayerPrefs.DeleteKey("AlreadyLogin");
		PlayerPrefs.DeleteKey("userType");
		PlayerPrefs.DeleteKey("Cookie");
		PlayerPrefs.DeleteKey("showTimeForCRM");
		for(int i = 0; i < 3; ++i) {
			PlayerPrefs.DeleteKey(string.Format("equipItemId{0}", i));
		}

		// 에셋 압축 해제 정보는 유지
		IsUnzipUnitAsset = isUnzipUnitAsset;

		// 다시 불러오기
		isGetData = false;
		// isGetData is cleared first so the load runs again; with the keys gone it resets the
		// cache to defaults: language 0, music and sound on, not logged in, user type 0, empty
		// cookie and equip ids -1.
		GetPlayerPrefsData();
	}
}
