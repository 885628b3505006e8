/*
 * A lazily created singleton that sets up logging, the launching zone and store codes, initializes
 * the native core through HspNativeBridge.CoreGet, and forwards account operations such as login,
 * logout, mapping, transfer and withdrawal to HspNativeBridge.CoreCall with an integer operation
 * code. Both Init overloads require HSPUnityPlugin.ObjectName to be set. State, GetServerAddress
 * and GetLaunchingState query the native side on every call. MemberNo, Ticket, LoginType and
 * IsLoggedIn are plain stored properties that nothing in this class writes.
 */
namespace NE.Hsp
{
	using UnityEngine;
	using System;
	using System.Collections.Generic;

	public class HspCoreImpl
	{
		/// <summary>
		/// Created on first access to Instance and then kept for the rest of the process; nothing
		/// resets it.
		/// </summary>
		static HspCoreImpl _instance;
		public static HspCoreImpl Instance
		{
			get {
				if (_instance == null)
				{
					_instance = new HspCoreImpl();
				}

				return _instance;
			}
		}
		
		/*
		 * api
		 */
		public long MemberNo {
			get;
			set;
		}
		public string Ticket {
			get;
			set;
		}
		public HSPCore.HSPLoginType LoginType{
			get;
			set;
		}
		public bool IsLoggedIn {
			get;
			set;
		}
		public HSPCore.HSPState State {
			// Read from the native layer on each access and cast to the enum; the setter stores
			// nothing, so an assignment leaves State unchanged.
			get {
				return (HSPCore.HSPState)HspNativeBridge.CoreGet<int>(1);
			}
			set {

			}

		}
		public string GameInfoString {
			get {
				return null;
			}
		}
		
		/*
		 * api
		 */
		public bool Init (string launchingZone = null)
		{
			// Checked before any configuration is written, so a missing object name returns false
			// with logging, zone and store settings untouched and without calling the native core.
			if (!HasObjectNameOfUnityPlugin ()) {
				return false;
			}
			
			//unity 로깅.
			HSPLog.LogLevel = HSPUnityPlugin.LogLevel;
			
			// native, unity 로깅 브릿지.
			if(HSPUnityPlugin.LogLevel == LogLevelType.DEBUG)
			{
				// Maps the Unity level onto the native one: DEBUG becomes HIGH, NONE stays NONE,
				// and any other level, for example INFO, becomes LOW, so this overload never sets
				// MIDDLE.
				HSPConfiguration.LogLevel = HSPLogLevelType.HIGH;
			}
			else if(HSPUnityPlugin.LogLevel == LogLevelType.NONE)
			{
				HSPConfiguration.LogLevel = HSPLogLevelType.NONE;
			}
			else
			{
				HSPConfiguration.LogLevel = HSPLogLevelType.LOW;
			}
			
			// A null or empty zone falls back to the plugin's ServiceZone; any other text goes
			// through ConvertUnityLaunchingZone.
			if (string.IsNullOrEmpty (launchingZone)) {
				HSPConfiguration.LaunchingZone = HSPUnityPlugin.ServiceZone;
			} else {
				HSPConfiguration.LaunchingZone = HSPConfiguration.ConvertUnityLaunchingZone (launchingZone);
			}
			
			bool ret = true;
			
			// Store codes and the launching zone are written before the native init call below, so
			// they are already set when it runs; the iOS call writes nothing because every value
			// takes its default branch.
			SetAndroidMarketAndStore (HSPUnityPlugin.AndroidMarket);
			SetIOSMarketAndStore (HSPUnityPlugin.IOSMarket);

			ret = HspNativeBridge.CoreGet<bool>(0, HSPUnityPlugin.GameNo, HSPUnityPlugin.GameId, HSPUnityPlugin.GameVersion, HSPUnityPlugin.ObjectName);
			// The init log is written whether or not the native init succeeded, and ret carries
			// that result back to the caller.
			WriteInitLog();
			
			return ret;
		}
		
		public bool Init (int gameNo, string gameId, string gameVersion) {
			if (!HasObjectNameOfUnityPlugin ()) {
				return false;
			}
			
			//unity 로깅.
			if (HSPConfiguration.LogLevel == HSPLogLevelType.HIGH) {
				// This is the reverse of the other overload's mapping: HIGH gives DEBUG, MIDDLE
				// gives INFO, LOW gives ERROR, and anything else gives NONE.
				HSPLog.LogLevel = LogLevelType.DEBUG;
			} else if (HSPConfiguration.LogLevel == HSPLogLevelType.MIDDLE) {
				HSPLog.LogLevel = LogLevelType.INFO;
			} else if (HSPConfiguration.LogLevel == HSPLogLevelType.LOW) {
				HSPLog.LogLevel = LogLevelType.ERROR;
			} else {
				HSPLog.LogLevel = LogLevelType.NONE;
			}
			
			// The values are stored into HSPUnityPlugin before the init call, so both the native
			// init and WriteInitLog see them; this overload sets neither the launching zone nor
			// the store codes.
			HSPUnityPlugin.GameNo = gameNo;
			HSPUnityPlugin.GameId = gameId;
			HSPUnityPlugin.GameVersion = gameVersion;
			
			bool ret = true;
			ret = HspNativeBridge.CoreGet<bool>(0, HSPUnityPlugin.GameNo, HSPUnityPlugin.GameId, HSPUnityPlugin.GameVersion, HSPUnityPlugin.ObjectName);
			WriteInitLog();
			
			return ret;
		}
		
		private bool HasObjectNameOfUnityPlugin () {
			if (string.IsNullOrEmpty (HSPUnityPlugin.ObjectName)) {
				HSPLog.Error ("The game object for HSP Unity SDK is empty.", null, null);
				return false;
			}
			// Setting the component name here means both Init overloads have it in place before
			// any later log lines.
			HSPLog.ComponentName = "HSPUnitySDK";
			return true;
		}

		public void TestLogin (string uuid, HSPCore.ResultDelegate callback) {
			
		}

		public void Login(bool useManualLogin, HSPCore.ResultDelegate callback)
		{
			HspNativeBridge.CoreCall(0, callback, useManualLogin);
		}

		public void Resume(HSPCore.ResultDelegate callback) {
			HspNativeBridge.CoreCall(17, callback);
		}
		
		public void Login (string loginType, HSPCore.ResultDelegate callback) {
			HSPCore.HSPOAuthProviderType oauthProviderType = HSPCore.HSPOAuthProviderType.GUEST;
            // Matching is case-insensitive, so "Google" selects GOOGLE. Any unlisted text,
            // including an empty string, falls back to GUEST, and a null loginType throws on
            // ToLower.
            switch (loginType.ToLower()){
				case "facebook":
					oauthProviderType = HSPCore.HSPOAuthProviderType.FACEBOOK;
					break;
				
				case "google":
					oauthProviderType = HSPCore.HSPOAuthProviderType.GOOGLE;
					break;

				case "naver":
					oauthProviderType = HSPCore.HSPOAuthProviderType.NAVER;
					break;
				
				case "hangame":
					oauthProviderType = HSPCore.HSPOAuthProviderType.HANGAME;
					break;

				default:
					break;
			}
			HspNativeBridge.CoreCall(1, callback, (int)oauthProviderType);
		}
		
		public void LoginWithAccessToken (string loginType, IDictionary<string, string> datas, HSPCore.ResultDelegate callback) {
		}
		
		public void Logout (HSPCore.ResultDelegate callback) {
			HspNativeBridge.CoreCall(2, callback);
		}

		/// <summary>
		/// This overload sends the mapping type as an enum integer under one operation code. The
		/// string overload below uses a different code and also forwards the data dictionary.
		/// </summary>
		public void AccountMapping(HSPCore.HSPMappingType type, bool overwrite, HSPCore.HSPReMappingAndMemberNoCB callback) {
			HspNativeBridge.CoreCall(8, callback, (int)type, overwrite);
		}

		public void AccountMapping(string mappingType, bool overwrite, IDictionary<string, string> datas, HSPCore.HSPReMappingAndMemberNoCB callback) {
			HspNativeBridge.CoreCall(16, callback, mappingType, overwrite, datas);
		}

		public void LoadShortTermTicket(HSPCore.DataDelegate callback) {
			HspNativeBridge.CoreCall(11, callback);
		}

		public void LoadTransferKey(HSPCore.DataDelegate callback) {
			HspNativeBridge.CoreCall(12, callback);
		}

		public void TransferAccount(string transferKey, HSPCore.ResultDelegate callback) {
			HspNativeBridge.CoreCall(13, callback, transferKey);
		}

		public void WithdrawAccount(HSPCore.HSPWithdrawAccountCB callback) {
			HspNativeBridge.CoreCall(5, callback);
		}


		public void LoadServiceProperties (HSPServiceProperties.HSPLoadServicePropertiesCB callback) {
			HspNativeBridge.CoreCall(14, callback);
		}
		
		public string GetServerAddress (HSPServiceProperties.HSPServerName name) {
			return HspNativeBridge.CoreGet<string>(4, (int)name);
		}
		
		public HSPServiceProperties.HSPLaunchingState GetLaunchingState () {
			return (HSPServiceProperties.HSPLaunchingState)HspNativeBridge.CoreGet<int>(5);
		}
		
		private void WriteInitLog () {
			string log = string.Empty;
			
			// Builds three newline-terminated lines, first the game number, id and version, then
			// the native and Unity SDK versions, and logs them as one info message.
			log += string.Format ("Game No : {0} | ID : {1} | Version : {2}\n",
			                      HSPUnityPlugin.GameNo,
			                      HSPUnityPlugin.GameId,
			                      HSPUnityPlugin.GameVersion);
			log += string.Format ("HSP Native SDK Version : {0}\n", HSPUtil.HSPNativeSdkVersion);
			log += string.Format ("HSP unity sdk version:{0}\n", HSPUtil.HSPUnitySdkVersion);
			
			HSPLog.Info (log, null, null);
		}
		
		private void SetAndroidMarketAndStore (HSPAndroidMarkets type) {
			// Each listed market writes both a market code and a store id; an unlisted value hits
			// default and leaves whatever codes were already configured.
			switch (type) {
			case HSPAndroidMarkets.GOOGLE:
				HSPConfiguration.MarketCode = "KG";
				HSPConfiguration.StoreId = "GG";
				break;
				
			case HSPAndroidMarkets.TSTORE:
				HSPConfiguration.MarketCode = "KS";
				HSPConfiguration.StoreId = "TS";
				break;
				
			case HSPAndroidMarkets._360:
				HSPConfiguration.MarketCode = "C3";
				HSPConfiguration.StoreId = "A1";
				break;
				
			case HSPAndroidMarkets.BAIDU:
				HSPConfiguration.MarketCode = "CB";
				HSPConfiguration.StoreId = "A3";
				break;
				
			case HSPAndroidMarkets.XIAOMI:
				HSPConfiguration.MarketCode = "CX";
				HSPConfiguration.StoreId = "A4";
				break;
				
			case HSPAndroidMarkets.UC:
				HSPConfiguration.MarketCode = "CU";
				HSPConfiguration.StoreId = "A2";
				break;
				
			case HSPAndroidMarkets.BILIBILI:
				HSPConfiguration.MarketCode = "CI";
				HSPConfiguration.StoreId = "A7";
				break;
				
			case HSPAndroidMarkets.FLYME:
				HSPConfiguration.MarketCode = "CF";
				HSPConfiguration.StoreId = "A8";
				break;

			case HSPAndroidMarkets._37:
				HSPConfiguration.MarketCode = "CA";
				HSPConfiguration.StoreId = "A9";
				break;

			case HSPAndroidMarkets.RAKUTEN:
				HSPConfiguration.MarketCode = "JR";
				HSPConfiguration.StoreId = "RK";
				break;
				
			case HSPAndroidMarkets.HUAWEI:
				HSPConfiguration.MarketCode = "CH";
				HSPConfiguration.StoreId = "AA";
				break;
				
			case HSPAndroidMarkets.OPPO:
				HSPConfiguration.MarketCode = "CP";
				HSPConfiguration.StoreId = "AB";
				break;
				
			case HSPAndroidMarkets.WANDOU:
				HSPConfiguration.MarketCode = "CN";
				HSPConfiguration.StoreId = "AC";
				break;

			case HSPAndroidMarkets.ANZHI:
				HSPConfiguration.MarketCode = "CZ";
				HSPConfiguration.StoreId = "AG";
				break;

			case HSPAndroidMarkets.OTAKU:
				HSPConfiguration.MarketCode = "CK";
				HSPConfiguration.StoreId = "AH";
				break;

			case HSPAndroidMarkets.OTAKUCHANNEL:
				HSPConfiguration.MarketCode = "CC";
				HSPConfiguration.StoreId = "AI";
				break;
				
			default:
				break;
			}
		}
		
		private void SetIOSMarketAndStore (HSPIOSMarkets type) {
			switch (type) {
				default:
				break;
			}
		}
	}
}
