/*
 * Static Twitter entry points that pass each request to HspNativeBridge.TwitterCall with a
 * distinct integer code, the caller's callback object and the method's own arguments in order.
 * Nothing is returned directly; results arrive later through the nested callback interfaces. Those
 * callbacks carry an HSPResult and, for the lookup requests, the received name, ids or info lists.
 * The two screenshot variants first ask Unity to capture the screen to a fixed file name and only
 * then forward the request.
 */
using System;

[Obsolete("HSPTwitter is deprecated")]
public class HSPTwitter
{
	public static void Login (bool force, HSPTwitter.HSPTwitterLoginCB callback)
	{
		// The force flag is the only argument forwarded with the callback; this class keeps no
		// login state, so each call goes straight to the native bridge.
		NE.Hsp.HspNativeBridge.TwitterCall(0, callback, force);
	}
	

	public static void Logout (HSPTwitter.HSPTwitterLogoutCB callback)
	{
		NE.Hsp.HspNativeBridge.TwitterCall(1, callback, new object[0]);
	}
	

	public static void VerifyAuthentication (HSPTwitter.HSPTwitterVerifyAuthenticationCB callback)
	{
		NE.Hsp.HspNativeBridge.TwitterCall(2, callback, new object[0]);
	}
	

	public static void Feed(bool doAuthentication, string message, HSPTwitter.HSPTwitterFeedCB callback)
	{
		NE.Hsp.HspNativeBridge.TwitterCall(3, callback, doAuthentication, message);
	}
	

	public static void FeedScreenShot(bool doAuthentication, string message, HSPTwitter.HSPTwitterFeedScreenShotCB callback)
	{
		// The capture is requested before the native call, and both screenshot methods use this
		// same file name, so a capture from one overwrites the file left by the other.
		UnityEngine.Application.CaptureScreenshot("twitterScreenShot.png");
		NE.Hsp.HspNativeBridge.TwitterCall(4, callback, doAuthentication, message);

	}


	public static void FeedImage(bool doAuthentication, string message, string imagePath, HSPTwitter.HSPTwitterFeedScreenShotCB callback)
	{
		// Unlike FeedScreenShot, nothing is captured here; the caller supplies the image path,
		// which is forwarded unchanged after the message.
		NE.Hsp.HspNativeBridge.TwitterCall(5, callback, doAuthentication, message, imagePath);
	}


	public static void FeedByUI(bool doAuthentication, string message, HSPTwitter.HSPTwitterFeedByUICB callback)
	{
		NE.Hsp.HspNativeBridge.TwitterCall(6, callback, doAuthentication, message);
	}


	public static void FeedScreenShotByUI(bool doAuthentication, string message, HSPTwitter.HSPTwitterFeedScreenShotByUICB callback)
	{
		UnityEngine.Application.CaptureScreenshot("twitterScreenShot.png");
		NE.Hsp.HspNativeBridge.TwitterCall(7, callback, doAuthentication, message);
	}


	public static void FeedImageByUI(bool doAuthentication, string message, string imagePath, HSPTwitter.HSPTwitterFeedScreenShotByUICB callback)
	{
		NE.Hsp.HspNativeBridge.TwitterCall(8, callback, doAuthentication, message, imagePath);
	}


	public static void RequestUserName(string idCode, HSPTwitter.HSPTwitterRequestUserNameCB callback)
	{
		NE.Hsp.HspNativeBridge.TwitterCall(9, callback, idCode);
	}
	

	public static void RequestFriendList(string idCode, HSPTwitter.HSPTwitterRequestFriendListCB callback)
	{
		NE.Hsp.HspNativeBridge.TwitterCall(10, callback, idCode);
	}
	

	public static void RequestFriendInfos(System.Collections.Generic.List<long> idCodes, HSPTwitter.HSPTwitterRequestFriendInfosCB callback)
	{
		// The whole list of numeric ids is forwarded as one argument, while the single-user
		// lookups above take one string id.
		NE.Hsp.HspNativeBridge.TwitterCall(11, callback, idCodes);
	}

	#region delegate

	public interface HSPTwitterLoginCB {
		void OnLogin(HSPResult result);
	}

	public interface HSPTwitterLogoutCB {
		void OnLogout(HSPResult result);
	}

	public interface HSPTwitterVerifyAuthenticationCB {
		void OnAuthenticationVerify(HSPResult result);
	}

	public interface HSPTwitterFeedCB {
		void OnFeed(HSPResult result);
	}

	public interface HSPTwitterFeedScreenShotCB {
		void OnFeed(HSPResult result);
	}

	public interface HSPTwitterFeedImageCB {
		void OnFeed(HSPResult result);
	}

	public interface HSPTwitterFeedByUICB {
		void OnFeed(HSPResult result);
	}

	public interface HSPTwitterFeedScreenShotByUICB {
		void OnFeed(HSPResult result);
	}

	public interface HSPTwitterFeedImageByUICB {
		void OnFeed(HSPResult result);
	}

	public interface HSPTwitterRequestUserNameCB {
		void OnUserNameReceive(string name, HSPResult result);
	}

	public interface HSPTwitterRequestFriendListCB {
		void OnFriendListReceive(System.Collections.Generic.List<long> friendIds, HSPResult result);
	}

	public interface HSPTwitterRequestFriendInfosCB {
		void OnFriendInfosReceive(System.Collections.Generic.List<long> idArray, System.Collections.Generic.List<string> nameArray, System.Collections.Generic.List<string> imageUrlArray, HSPResult result);
	}
	#endregion
}
