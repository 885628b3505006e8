using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one pending caller callback per request kind. A second request of the same kind made
/// before its result arrives replaces the first callback.
/// </summary>
public class HSPManager : SA_Singleton<HSPManager>, HSPCore.HSPLoginCB, HSPCore.HSPLogoutCB,
	HSPCore.HSPReMappingAndMemberNoCB, HSPMyProfile.HSPLoadMyProfileCB, HSPUtil.HSPJogaWebViewCB,
	HSPMessage.HSPSetPushNotificationCB
{
	#region field

	//< Member
	public HSPProfile profile;
	//<

	//< Permission
	public List<string> permissions = new List<string>();
	//<

	//< Login
	public HSPCore.HSPLoginType tryLoginType;
	private bool isInit;
	//<

	//< Callback
	private HSPUtil.HSPJogaWebViewCB onJogaWebView;
	private HSPCore.HSPLoginCB onLogin;
	private HSPMyProfile.HSPLoadMyProfileCB onMyProfileLoad;
	private HSPCore.HSPReMappingAndMemberNoCB onIdpIDMap;
	private HSPMessage.HSPSetPushNotificationCB onPushNotificationSet;
	//<

	#endregion

	#region property

	public string id
	{
		// Until a profile is loaded, this is the device's unique ID rather than the member number.
		get
		{
			if (profile != null)
			{
				return profile.GetMemberNo().ToString();
			}
			else
			{
				return PlayerPrefsManager.GetUniqueID();
			}
		}
	}

	public string profileURL
	{
		get 	
		{ 
			if (profile != null)
			{
				return profile.GetProfileImageURL(true);
			}
			else
			{
				return string.Empty;
			}
		}
	}
	public bool hasProfile
	{
		get
		{
			return profile != null;
		}
	}

	public HSPCore.HSPLoginType GetLoginType { get; private set; }
	public string GetUserType
	{
		get
		{
			// Every login type except GUEST counts as member.
			return GetLoginType == HSPCore.HSPLoginType.GUEST ? User.UserType.guest.ToString() : User.UserType.member.ToString();
		}
	}

	public bool isLogin
	{
		get { return HSPCore.IsLoggedIn; }
	}
	#endregion

	#region manager unity_event

	private void Start()
	{
		// isInit takes the result of CreateInstance, so setup is skipped only after it has
		// succeeded.
		if(isInit == false)
		{
			// 앱스플라이어 초기화 및 식별자 설정
			AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
			// 구글 포탈에 등록된 애플리케이션 ID
			AppsFlyer.setAppID ("YOUR_APP_ID");
			//데이터 요청
			AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks");
			
			// HSP Game Config
			GameConfig.Instance.Init();
			
			//// Error Check
			Toast.LogNCrash.LogNCrash.Initialize();
			
			// HSP
			isInit = HSPCore.CreateInstance(null);
		}
	}

	private void OnApplicationPause(bool isPaused)
	{
		
		// Resumes only when the app returns to the foreground and only while logged in.
		if(HSPCore.GetInstance() != null && HSPCore.IsLoggedIn && isPaused == false)
		{
			HSPCore.GetInstance().Resume(null);
		}
	}

	protected override void OnApplicationQuit()
	{
		base.OnApplicationQuit();
	}
	#endregion

	#region User Permission


	/// <summary>
	/// 사용 가능한 권한만 리스트에 담아 확인
	/// </summary>
	public bool CheckPermissions()
	{
		// Uses the permissions field. The overload below takes its own list.
		return HSPUtil.CheckPermissions(permissions);
	}

	/// <summary>
	/// 사용 가능한 권한만 리스트에 담아 확인
	/// </summary>
	public bool CheckPermissions(List<string> permissions)
	{
		return HSPUtil.CheckPermissions(permissions);
	}

	/// <summary>
	/// 사용 가능한 권한만 리스트에 담아 권한을 요청
	/// </summary>
	public void RequestPermissions(HSPCore.ResultDelegate callback)
	{
		HSPUtil.RequestPermissions(permissions, callback);
	}

	/// <summary>
	/// 사용 가능한 권한만 리스트에 담아 권한을 요청
	/// </summary>
	public void RequestPermissions(List<string> permissions, HSPCore.ResultDelegate callback)
	{
		HSPUtil.RequestPermissions(permissions, callback);
	}
	#endregion

	#region HSP API

	/// <summary>
	/// 조가웹뷰를 연다.
	/// </summary>
	/// <param name="callback">콜백 </param>
	public void JogaWebView(HSPUtil.HSPJogaWebViewCB callback)
	{
		// Each Loading key must match the Disable call in its result handler, or the loading state
		// never clears.
		Loading.Enable("JogaWebView");
		this.onJogaWebView = callback;
		HSPUtil.JogaWebView(this);
	}
	
	/// <summary>
	/// 지정된 로그인 타입으로 로그인한다.
	/// </summary>
	/// <param name="loginType">하나의 타입을 선택한다.</param>
	/// <param name="callback">로그인 후 결과를 받는 CB</param>
	public void Login(HSPCore.HSPLoginType loginType, HSPCore.HSPLoginCB callback)
	{	
		Loading.Enable("Login");
		// Any login type other than GOOGLE or FACEBOOK signs in as GUEST.
		HSPCore.HSPOAuthProviderType type = HSPCore.HSPOAuthProviderType.GUEST;
		tryLoginType = loginType;

		Debug.Log("HSP Login : " + loginType);

		switch(loginType)
		{
		case HSPCore.HSPLoginType.GOOGLE :
			type = HSPCore.HSPOAuthProviderType.GOOGLE;
			break;
		case HSPCore.HSPLoginType.FACEBOOK :
			type = HSPCore.HSPOAuthProviderType.FACEBOOK;
			break;
		
		}
		
		// HSP의 구글 로그인 프로세스 성공하더라도 토큰 교환하지 않아 사용하지 않는다.
		if(type == HSPCore.HSPOAuthProviderType.GOOGLE && SA_Singleton<Lorneren.GameService>.HasInstance)
		{
			SA_Singleton<Lorneren.GameService>.Instance.GetServerAuthCode((success, authCode) => {
				if(success)
				{
					Dictionary<string, string> providerProfile = new Dictionary<string, string>();
					providerProfile.Add("code", authCode);
					
					// The result goes straight to the caller with isPlayable true and bypasses
					// OnLogin, so the stored user type is not updated on this path.
					HSPCore.Login("google", (HSPResult result) => {
						Loading.Disable("Login");
						if(callback != null)
						{
							callback.OnLogin(result, true);
						}
					}, providerProfile);
				}
				else
				{
					Loading.Disable("Login");
					if(callback != null)
					{
						// An auth code of "cancel" is reported as a user cancel; any other failure
						// is reported as an error.
						if(authCode != "cancel")
						{
							callback.OnLogin(new HSPResult("LOGINSERVICE", HSPResult.HSPResultCode.HSP_RESULT_CODE_ERROR, 0, null), false);
						}
						else
						{
							callback.OnLogin(new HSPResult("LOGINSERVICE", HSPResult.HSPResultCode.HSP_RESULT_CODE_USER_CANCELED, 0, null), false);
						}
					}	
				}
			});
		}
		else
		{
			// Google also ends up here when no GameService instance exists.
			this.onLogin = callback;
			HSPCore.GetInstance().Login(type, this);
		}
	}
	
	/// <summary>
	/// 로그아웃을 요청한다.
	/// </summary>
	public void Logout()
	{
		Loading.Enable("Logout");
		HSPCore.GetInstance().Logout(this);
	}
	
	/// <summary>
	/// 내 프로필을 로드한다.
	/// </summary>
	/// <param name="callback">로드 후 결과를 받는 CB</param>
	public void LoadProfile(HSPMyProfile.HSPLoadMyProfileCB callback)
	{
		Loading.Enable("LoadProfile");
		this.onMyProfileLoad = callback;
		HSPMyProfile.LoadMyProfile(this);
	}
	
	/// <summary>
	/// 매핑을 시도한다.
	/// </summary>
	/// <param name="type">해당 유저 프로필에 매핑</param>
	/// <param name="overwrite">overwrite 덮어씌우기 여부</param>
	/// <param name="callback">결과를 받는 CB</param>
	public void RequestMappingToAccount(HSPCore.HSPMappingType type, bool overwrite, HSPCore.HSPReMappingAndMemberNoCB callback)
	{
		Loading.Enable("RequestMappingToAccount");
		this.onIdpIDMap = callback;
		
		if(type == HSPCore.HSPMappingType.GOOGLE)
		{
			SA_Singleton<Lorneren.GameService>.Instance.GetServerAuthCode((success, authCode) => {
				if(success)
				{
					Dictionary<string, string> providerProfile = new Dictionary<string, string>();
					providerProfile.Add("code", authCode);
					
					HSPCore.GetInstance().RequestMappingToAccount("google", overwrite, providerProfile, this);
				}
				else
				{
					if(authCode != "cancel")
					{
						// Failures go through OnIdpIDMap, so the loading state clears and the
						// caller receives prevMemberNo -1.
						OnIdpIDMap(new HSPResult("HSPSERVICE", HSPResult.HSPResultCode.HSP_RESULT_CODE_ERROR, 0, null), -1);
					}
					else
					{
						OnIdpIDMap(new HSPResult("HSPSERVICE", HSPResult.HSPResultCode.HSP_RESULT_CODE_USER_CANCELED, 0, null), -1);
					}
				}
			});
		}
		else
		{
			HSPCore.GetInstance().RequestMappingToAccount(type, overwrite, this);
		}
	}
	
	/// <summary>
	/// 푸시 알림의 활성화 및 비활성화
	/// </summary>
	/// <param name="isEnablePushNotification">활성 및 비활성 여부</param>
	/// <param name="callback">결과를 받는 CB</param>
	public void SetPushNotification(bool isEnablePushNotification, HSPMessage.HSPSetPushNotificationCB callback)
	{
		Loading.Enable("SetPushNotification");
		this.onPushNotificationSet = callback;
		HSPMessage.SetPushNotification(isEnablePushNotification, this);
	}
	#endregion


	#region Implementation CB

	/// <summary>
	/// 조가웹뷰 결과
	/// </summary>
	/// <param name="resultStatus">결과값</param>
	public void onResult(HSPUtil.HSPJogaResult resultStatus)
	{
		Loading.Disable("JogaWebView");

		if(onJogaWebView != null)
		{
			// The field is cleared before the call, so a callback that starts a new request keeps
			// its new callback.
			HSPUtil.HSPJogaWebViewCB temp = onJogaWebView;
			onJogaWebView = null;
			temp.onResult(resultStatus);
		}
	}
	
	/// <summary>
	/// 로그인 결과
	/// </summary>
	/// <param name="result">HSPResult 반환값</param>
	public void OnLogin(HSPResult result, bool isPlayable)
	{
		Loading.Disable("Login");

		if(result != null && result.IsSuccess())
		{
			// The user type is stored only on success.
			PlayerPrefsManager.SetUserType(HSPCore.GetInstance().GetLoginType());
		}

		if(onLogin != null)
		{
			HSPCore.HSPLoginCB temp = onLogin;
			onLogin = null;
			temp.OnLogin(result, isPlayable);
		}
	}
	
	/// <summary>
	/// 로그아웃 결과
	/// </summary>
	/// <param name="result">HSPResult 반환값</param>
	public void OnLogout(HSPResult result)
	{
		Loading.Disable("Logout");

		// Logout has no caller callback. The profile is disposed only on success.
		if(result.IsSuccess() && hasProfile)
		{
			profile.Dispose();
			profile = null;
		}
	}
	
	/// <summary>
	/// 내 프로필 로드 결과
	/// </summary>
	/// <param name="myProfile">프로필 모델</param>
	/// <param name="result">HSPResult 반환값</param>
	public void OnMyProfileLoad(HSPMyProfile myProfile, HSPResult result)
	{
		Loading.Disable("LoadProfile");
		// This is assigned whatever the result, so hasProfile follows the profile that was passed
		// in.
		this.profile = myProfile;

		GetLoginType = HSPCore.GetInstance().GetLoginType();
		PlayerPrefsManager.SetUserType(GetLoginType);

		if(onMyProfileLoad != null)
		{
			HSPMyProfile.HSPLoadMyProfileCB temp = onMyProfileLoad;
			onMyProfileLoad = null;
			temp.OnMyProfileLoad(myProfile, result);
		}
	}
	
	/// <summary>
	/// 매핑 결과
	/// </summary>
	/// <param name="hspResult">HSPResult 반환값</param>
	/// <param name="prevMemberNo">이전의 멤버번호</param>
	public void OnIdpIDMap(HSPResult hspResult, long prevMemberNo)
	{
		Loading.Disable("RequestMappingToAccount");

		// Only the exact success code stores the user type.
		if(hspResult != null && hspResult.GetCode() == HSPResult.HSPResultCode.HSP_RESULT_CODE_SUCCESS)
		{
			PlayerPrefsManager.SetUserType(HSPCore.GetInstance().GetLoginType());
		}

		if(onIdpIDMap != null)
		{
			HSPCore.HSPReMappingAndMemberNoCB temp = onIdpIDMap;
			onIdpIDMap = null;
			temp.OnIdpIDMap(hspResult, prevMemberNo);
		}
	}
	
	/// <summary>
	/// 푸시 알림의 활성화 및 비활성화 시도 결과
	/// </summary>
	/// <param name="result">HSPResult 반환값</param>
	public void OnPushNotificationSet(HSPResult result)
	{
		Loading.Disable ("SetPushNotification");
		if(onPushNotificationSet != null)
		{
			HSPMessage.HSPSetPushNotificationCB temp = onPushNotificationSet;
			onPushNotificationSet = null;
			temp.OnPushNotificationSet(result);
		}
	}
	#endregion
}
