using UnityEngine;
using NE.Hsp;

/// <summary>
/// Holds no state; every method delegates to the core singleton or the native bridge, so any
/// instance behaves the same.
/// </summary>
public class HSPServiceProperties
{
	/// <summary>
	/// Members take implicit values by position, from 0 for HSP_SERVERNAME_NOTICE to 14 for
	/// HSP_SERVERNAME_LCS; add new names only at the end.
	/// </summary>
	public enum HSPServerName
	{
		HSP_SERVERNAME_NOTICE,
		HSP_SERVERNAME_GAME_INDICATOR_BIP,
		HSP_SERVERNAME_MFS,
		HSP_SERVERNAME_CS,
		HSP_SERVERNAME_IMAGE,
		HSP_SERVERNAME_IMAGE_RESIZE,
		HSP_SERVERNAME_GAME_PLUS,
		HSP_SERVERNAME_STABILITY_BIP,
		HSP_SERVERNAME_SILOS,
		HSP_SERVERNAME_LOGIN,
		HSP_SERVERNAME_GAMESVR,
		HSP_SERVERNAME_NOMAD,
		HSP_SERVERNAME_RTA_BIP,
		HSP_SERVERNAME_PHOTO,
		HSP_SERVERNAME_LCS,
	}

	/// <summary>
	/// GetWebURL sends (int)webName, so each member's position is the value sent:
	/// HSP_WEBNAME_PRIVACY_URL is 0 and HSP_WEBNAME_TERMS_URL is 1. Add new names only at the end.
	/// </summary>
	public enum HSPWebName
	{
		HSP_WEBNAME_PRIVACY_URL,
		HSP_WEBNAME_TERMS_URL,
		HSP_WEBNAME_SMART_TERMS_URL,
		HSP_WEBNAME_DOWNLOAD_URL,
		HSP_WEBNAME_SMS_CERT_HELP_URL,
		HSP_WEBNAME_FAQ_URL,
		HSP_WEBNAME_PUNISH_INFO_URL,
		HSP_WEBNAME_MINI_BANNER_URL,
		HSP_WEBNAME_WEB_CS_URL,
		HSP_WEBNAME_GAME_REDIRECTION,
		HSP_WEBNAME_WEBUIBASE,
		HSP_WEBNAME_TOAST_EVENT_URL,
		HSP_WEBNAME_PERSONAL_INFO_COLLECTION_URL,
	}

	/// <summary>
	/// Values are explicit and not contiguous, so a state is matched by its number, not its
	/// position; casting an unlisted number gives an unnamed value.
	/// </summary>
	public enum HSPLaunchingState
	{
		HSP_LAUNCHINGSTATE_OK								= 0,
		HSP_LAUNCHINGSTATE_GAME_INFO_FAIL		            = 1,
		HSP_LAUNCHINGSTATE_CLIENT_VERSION_FAIL 	            = 2,
		HSP_LAUNCHINGSTATE_CLIENT_LATESET_VERSION_EXIST 	= 3,
		HSP_LAUNCHINGSTATE_HANGAME_INSPECTION 	            = 4,
		HSP_LAUNCHINGSTATE_GAME_INSPECTION 		            = 8,
		HSP_LAUNCHINGSTATE_PLATFORM_INSPECTION 	            = 10,
		HSP_LAUNCHINGSTATE_RESOURCE_UPDATE_FAIL 		    = 20,
		HSP_LAUNCHINGSTATE_BLOCKED_DEVICE 		            = 91,
		HSP_LAUNCHINGSTATE_NOT_USABLE_DEVICE 	            = 92,	
		HSP_LAUNCHINGSTATE_SERVICE_CLOSED 		            = 98,
		HSP_LAUNCHINGSTATE_INTERNAL_ERROR 		            = 99,
		HSP_LAUNCHINGSTATE_ACCESS_DENIED 		            = 255,
	}

	/// <summary>
	/// Hsp service properties load callback.
	/// </summary>
	public interface HSPLoadServicePropertiesCB
	{
		/// <summary>
		/// Raises the service properties load event.
		/// </summary>
		void OnServicePropertiesLoad (HSPResult result);
	}

	/// <summary>
	/// Load the service properties. <see cref="HSPServiceProperties"/> class.
	/// </summary>
	public void LoadServiceProperties (HSPLoadServicePropertiesCB callback)
	{
		// The outcome is delivered through the callback, not returned.
		HspCoreImpl.Instance.LoadServiceProperties(callback);
	}

	/// <summary>
	/// Gets the web URL. <see cref="HSPServiceProperties"/> class.
	/// </summary>
	public string GetWebURL (HSPServiceProperties.HSPWebName webName)
	{
		// The cast to int ties each URL lookup to the member's position in HSPWebName.
		return HspNativeBridge.CoreGet<string>(3, (int)webName);
	}

	/// <summary>
	/// Gets the server address. <see cref="HSPServiceProperties"/> class.
	/// </summary>
	public string GetServerAddress (HSPServiceProperties.HSPServerName serverName)
	{
		return HspCoreImpl.Instance.GetServerAddress(serverName);
	}

	/// <summary>
	/// Gets the state of the launching. <see cref="HSPServiceProperties"/> class.
	/// </summary>
	public HSPServiceProperties.HSPLaunchingState GetLaunchingState ()
	{
		return HspCoreImpl.Instance.GetLaunchingState();
	}

	/// <summary>
	/// Maximum ranking data size
	/// </summary>
	public int GetMaxRankingSize ()
	{
		// This and HasHSPServiceProperties read their value directly from the bridge, with no
		// callback.
		return HspNativeBridge.CoreGet<int>(6);
	}
	
	/// <summary>
	/// Determines whether this instance has HSP service properties.
	/// </summary>
	/// <returns><c>true</c> if this instance has hsp service properties; otherwise, <c>false</c>.</returns>
	public bool HasHSPServiceProperties ()
	{
		return HspNativeBridge.CoreGet<bool>(7);
	}
}
