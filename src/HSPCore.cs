using System;
using System.Collections.Generic;
using NE.Hsp;

/// <summary>
/// HSP core: initialisation, login, logout, account mapping and the logged-in member.
/// Requests go through HspCoreImpl (a login by provider straight) to the native plug-in; the answer comes back through HSPCallbackManager.
/// </summary>
public class HSPCore
{
	static HSPCore instance;

	public delegate void VoidDelegate();
	public delegate void ResultDelegate(HSPResult result);
	public delegate void DataDelegate(HSPResult result, string data);
	public delegate void DataDelegate<T>(HSPResult result, T data);

	public interface HSPLoginCB
	{
		void OnLogin(HSPResult result, bool isPlayable);
	}

	public interface HSPLogoutCB
	{
		void OnLogout(HSPResult result);
	}

	public interface HSPReMappingAndMemberNoCB
	{
		void OnIdpIDMap(HSPResult result, long prevMemberNo);
	}

	public interface HSPRequestMappingToAccountCB
	{
		void OnIdpIDMap(HSPResult result);
	}

	public interface HSPSuspendCB
	{
		void OnSuspend(HSPResult result);
	}

	public interface HSPResetAccountCB
	{
		void OnAccountReset(HSPResult result);
	}

	public interface HSPWithdrawAccountCB
	{
		void OnAccountWithdraw(HSPResult result);
	}

	public interface HSPRequestServerUTCCB
	{
		void OnServerUTCReceive(DateTime utc, HSPResult result);
	}

	public interface HSPRequestChangeGuestMemberNoCB
	{
		void OnChangeGuestMemberNo(HSPResult result);
	}

	// HSPEventListener 의 리스너 (네이티브의 onAfter*/onBefore* 이벤트)
	public interface HSPAfterLoginListener
	{
		void OnAfterLogin();
	}

	public interface HSPAfterLogoutListener
	{
		void OnAfterLogout();
	}

	public interface HSPAfterResetAccountListener
	{
		void OnAfterResetAccount();
	}

	public interface HSPAfterMappingToAccountListener
	{
		void OnAfterMappingToAccount();
	}

	public interface HSPBeforeLoginListener
	{
		void OnBeforeLogin();
	}

	public interface HSPBeforeLogoutListener
	{
		void OnBeforeLogout();
	}

	public interface HSPBeforeResetAccountListener
	{
		void OnBeforeResetAccount();
	}

	public interface HSPBeforeMappingToAccountListener
	{
		void OnBeforeMappingToAccount();
	}

	// 네이티브가 onLogin/onAccountMapping 에서 int 로 보내는 값. PlayerPrefs "userType" 의 기본값 0 = UNKNOWN.
	public enum HSPLoginType
	{
		UNKNOWN = 0,
		GUEST = 1,
		GOOGLE = 2,
		FACEBOOK = 3,
	}

	// 네이티브에 int 로 전달된다 (GUEST = 0).
	public enum HSPOAuthProviderType
	{
		GUEST = 0,
		GOOGLE,
		FACEBOOK,
		KAKAO2,
		PAYCO,
		NAVER,
		WEIXIN,
		COMICOJP,
		TWITTER,
		HANGAME,
		BAIDU,
		_360,
		XIAOMI,
		UC,
		BILIBILI,
		FLYME,
		_37,
		HUAWEI,
		OPPO,
		WANDOU,
		ANZHI,
		OTAKU,
		OTAKUCHANNEL,
	}

	public enum HSPMappingType
	{
		GOOGLE,
		FACEBOOK,
		KAKAO,
		KAKAO2,
		PAYCO,
		NAVER,
		COMICOJP,
		WEIXIN,
		TWITTER,
	}

	// 네이티브 SDK 의 HSPState 와 같은 값.
	public enum HSPState
	{
		HSP_STATE_INIT = 0,
		HSP_STATE_ONLINE = 1,
		HSP_STATE_OFFLINE = 2,
		HSP_STATE_UNAVAILABLE = 3,
	}

	/// <summary>
	/// Creates the instance and initialises the native SDK with the HSPUnityPluginController settings.
	/// </summary>
	public static bool CreateInstance(string launchingZone = null)
	{
		if (instance == null)
		{
			instance = new HSPCore();
		}

		return HspCoreImpl.Instance.Init(launchingZone);
	}

	/// <summary>
	/// The instance, or null before CreateInstance().
	/// </summary>
	public static HSPCore GetInstance()
	{
		return instance;
	}

	public static bool IsLoggedIn
	{
		get
		{
			return HspCoreImpl.Instance.IsLoggedIn;
		}
	}

	/// <summary>
	/// Login with an IDP name ("google", "facebook", ...) and its access data.
	/// HspCoreImpl.LoginWithAccessToken has no body in this SDK version, so the login goes by the IDP name.
	/// </summary>
	public static void Login(string loginType, ResultDelegate callback, Dictionary<string, string> datas)
	{
		HspCoreImpl.Instance.Login(loginType, callback);
	}

	// HspCoreImpl.Login(string) 은 facebook/google/naver/hangame 외에는 GUEST 로 바꾸므로 제공자 번호를 그대로 보낸다.
	public void Login(HSPOAuthProviderType providerType, HSPLoginCB callback)
	{
		HspNativeBridge.CoreCall(1, ToLoginDelegate(callback), (int)providerType);
	}

	public void Login(bool useManualLogin, HSPLoginCB callback)
	{
		HspCoreImpl.Instance.Login(useManualLogin, ToLoginDelegate(callback));
	}

	public void Logout(HSPLogoutCB callback)
	{
		HspCoreImpl.Instance.Logout(callback == null ? null : new ResultDelegate((result) => callback.OnLogout(result)));
	}

	public void Resume(ResultDelegate callback)
	{
		HspCoreImpl.Instance.Resume(callback);
	}

	public void RequestMappingToAccount(HSPMappingType mappingType, bool overwrite, HSPReMappingAndMemberNoCB callback)
	{
		HspCoreImpl.Instance.AccountMapping(mappingType, overwrite, callback);
	}

	public void RequestMappingToAccount(string mappingType, bool overwrite, Dictionary<string, string> datas, HSPReMappingAndMemberNoCB callback)
	{
		HspCoreImpl.Instance.AccountMapping(mappingType, overwrite, datas, callback);
	}

	public HSPServiceProperties GetServiceProperties()
	{
		return new HSPServiceProperties();
	}

	public void LoadTransferKey(DataDelegate callback)
	{
		HspCoreImpl.Instance.LoadTransferKey(callback);
	}

	public void TransferAccount(string transferKey, ResultDelegate callback)
	{
		HspCoreImpl.Instance.TransferAccount(transferKey, callback);
	}

	public void WithdrawAccount(HSPWithdrawAccountCB callback)
	{
		HspCoreImpl.Instance.WithdrawAccount(callback);
	}

	public HSPState GetState()
	{
		return HspCoreImpl.Instance.State;
	}

	public HSPLoginType GetLoginType()
	{
		return HspCoreImpl.Instance.LoginType;
	}

	public long GetMemberNo()
	{
		return HspCoreImpl.Instance.MemberNo;
	}

	public string GetTicket()
	{
		return HspCoreImpl.Instance.Ticket;
	}

	public int GetGameNo()
	{
		return HSPUnityPlugin.GameNo;
	}

	public string GetGameID()
	{
		return HSPUnityPlugin.GameId;
	}

	public string GetGameVersion()
	{
		return HSPUnityPlugin.GameVersion;
	}

	// onLogin 은 네이티브의 isPlayable 을 버리므로 성공 여부를 넘긴다.
	static ResultDelegate ToLoginDelegate(HSPLoginCB callback)
	{
		if (callback == null)
		{
			return null;
		}

		return (result) => callback.OnLogin(result, result.IsSuccess());
	}
}
