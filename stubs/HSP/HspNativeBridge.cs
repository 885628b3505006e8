// Stand-in for NE.Hsp.HspNativeBridge (NHN HSP SDK): the calls into the native plug-in; answers come back through UnitySendMessage to HSPCallbackManager.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace NE.Hsp
{
	public static class HspNativeBridge
	{
		// Tests only: when true, a purchase answers paid. The service never sets it.
		public static bool PurchasePaid = false;

		// what the game reported to HSP's log service (HSPBip), oldest first: { type, data } or { level, message }
		public static readonly List<object[]> Reports = new List<object[]>();

		// Tests only: forgets the session, native objects and settings.
		public static void Reset()
		{
			HspNative.Reset();
			Reports.Clear();
			PurchasePaid = false;
		}

		public static class CoreAction
		{
			public const int ALIVE = 100;
		}

		public static class RankingScoreAction
		{
			public const int GET_SCORE = 0;
			public const int GET_GRADE = 1;
			public const int GET_CHANGE_GRADE = 2;
			public const int GET_MEMBER_NO = 3;
			public const int GET_EXTRA_DATA = 4;
		}

		public static class SocialAction
		{
			public const int QUERY_HSP_MEMBER_NO = 0;
			public const int QUERY_OAUTH_ID = 1;
			public const int LOAD_FRIENDS = 2;
		}

		public static class _SocialAction
		{
			public const int FOLLOW_MEMBERS = 0;
			public const int BLOCK_MEMBERS = 1;
			public const int UNFOLLOW_MEMBERS = 2;
			public const int UNBLOCK_MEMBERS = 3;
			public const int QUERY_FOLLOWING_MEMBER_COUNT = 4;
			public const int QUERY_BLOCKING_MEMBER_COUNT = 5;
			public const int QUERY_FOLLOWING_MEMBERS = 6;
			public const int QUERY_BLOCKING_MEMBERS = 7;
			public const int QUERY_FOLLOWERS = 8;
			public const int QUERY_MEMBERS_RECOMMENDED = 9;
			public const int QUERY_MEMBERS_WITH_NICKNAME = 10;
			public const int QUERY_MEMBERS_PLAYED_GAME = 11;
			public const int QUERY_FOLLOWING_MEMBERS_PLAYED_GAME = 12;
			public const int SEND_RECOMMENDING_SMS = 13;
			public const int SEND_RECOMMENDING_EMAIL = 14;
		}

		public static class SocialGetAction
		{
			public const int GET_ID = 0;
			public const int GET_NICKNAME = 1;
			public const int GET_PHOTO_URL = 2;
		}

		public static class UiGetAction
		{
			public const int GET_UI_URI = 0;
			public const int LAUNCH_HSP_UI = 1;
			public const int GET_CURRENT_VIEW = 2;
			public const int IS_SHOW = 3;
			public const int GET_ACTION = 4;
			public const int CONTAINS_PARAMETER = 5;
			public const int GET_PARAMETER = 6;
		}

		public static class UiCallAction
		{
			public const int CLOSE_ALL_VIEW = 0;
			public const int SET_PARAMETER = 1;
		}

		// reply method and payload layout (HspNative.ReplyEmpty) of the requests that this service does not offer
		static readonly Dictionary<int, string[]> s_coreUnsupported = new Dictionary<int, string[]> {
			{ 5, new[] { "onAccountWithdraw", "R" } },
			{ 11, new[] { "onShortTermTicketLoad", "sR" } },
		};

		static readonly Dictionary<int, string[]> s_utilUnsupported = new Dictionary<int, string[]> {
			{ 2, new[] { "onAgeRequirementCheck", "i" } },
			{ 4, new[] { "onToastTermsCheck", "b" } },
			{ 5, new[] { "onGetAddressBookInfos", "iR" } },
			{ 6, new[] { "onHangameUserAuthValid", "sbR" } },
			{ 7, new[] { "onToastUserAuthValid", "sbR" } },
			{ 8, new[] { "onPushNotificationSend", "R" } },
			{ 12, new[] { "onGetMyPhoneNumber", "sR" } },
			{ 13, new[] { "onCompleted", "R" } },
			{ 14, new[] { "onCompleted", "R" } },
			{ 16, new[] { "onGetAddressBookInfosCount", "iR" } },
			{ 17, new[] { "onGetRegisteredPhoneNumberByMemberNo", "sR" } },
			{ 20, new[] { "onWebClientProcess", "sR" } },
			{ 21, new[] { "onGameMetaInfoReport", "R" } },
			{ 22, new[] { "onInflowStepReport", "R" } },
			{ 23, new[] { "onConnectedInfoReport", "R" } },
			{ 26, new[] { "onAdPushAgreement", "bbR" } },
			{ 30, new[] { "onShowTermsView", "b" } },
		};

		static readonly Dictionary<int, string[]> s_purchaseUnsupported = new Dictionary<int, string[]> {
			{ 4, new[] { "onGoogleProductInfosLoad", "i" } },
			{ 5, new[] { "onCompleted", "R" } },
			{ 6, new[] { "onItemDeliveryRequest", "lisR" } },
			{ 7, new[] { "onGoogleSubscriptionInfoLoad", "i" } },
			{ 8, new[] { "onAvailableAmountLoad", "lR" } },
		};

		static readonly string[][] s_ranking = {
			new[] { "onRankingsLoad", "iiiR" },
			new[] { "onRankingLoad", "oR" },
			new[] { "onRankingScoresLoad", "iR" },
			new[] { "onRankingReport", "R" },
			new[] { "onRankingScoresOfUsersLoad", "oiR" },
			new[] { "onRankingScoresOfUsersLoad", "oiR" },
			new[] { "onRankingScoresOfAroundLoad", "iR" },
			new[] { "onRankingScoresOfAroundLoad", "iR" },
			new[] { "onRankingScoresOfUsersLoad", "oiR" },
			new[] { "onRankingScoresOfUsersLoad", "oiR" },
		};

		static readonly string[][] s_social = {
			new[] { "onHSPMemberNosLoad", "iR" },
			new[] { "onIdpIdsLoad", "iR" },
			new[] { "onIdpFriendsLoad", "iR" },
		};

		static readonly string[][] s__social = {
			new[] { "onMembersFollow", "iR" },
			new[] { "onMembersBlock", "iR" },
			new[] { "onMembersUnfollow", "R" },
			new[] { "onMembersUnblock", "R" },
			new[] { "onFollowingMemberCountLoad", "iR" },
			new[] { "onBlockingMemberCountLoad", "iR" },
			new[] { "onFollowingMembersLoad", "iR" },
			new[] { "onBlockingMembersLoad", "iR" },
			new[] { "onFollowersLoad", "iR" },
			new[] { "onRecommendedMembersLoad", "iR" },
			new[] { "onMembersWithNicknameLoad", "iR" },
			new[] { "onMembersPlayedGameLoad", "iR" },
			new[] { "onFollowingMembersPlayedGameLoad", "iR" },
			new[] { "onRecommendingSmsSend", "R" },
			new[] { "onRecommendingEmailSend", "R" },
		};

		static readonly string[][] s_amigo = {
			new[] { "onMatesPropose", "iR" },
			new[] { "onMatesAccept", "iR" },
			new[] { "onMatesReject", "iR" },
			new[] { "onMatesDismiss", "iR" },
			new[] { "onMatesProposalDelete", "iR" },
			new[] { "onMatesBlock", "iR" },
			new[] { "onProposedMatesCountLoad", "lR" },
			new[] { "onProposedMatesLoad", "iR" },
			new[] { "onAmigoMatesCountLoad", "lR" },
			new[] { "onAmigoMatesLoad", "iR" },
			new[] { "onAmigoBlockingMembersCountLoad", "lR" },
			new[] { "onAmigoBlockingMembersLoad", "iR" },
			new[] { "onAmigoRelationsLoad", "iR" },
			new[] { "onSocialPointSet", "R" },
			new[] { "onSocialPointLoad", "lR" },
			new[] { "onAmigoExtraDataSet", "R" },
			new[] { "onAmigoExtraDataLoad", "sR" },
			new[] { "onAmigoRelationsAllLoad", "iR" },
			new[] { "onAmigoFollowersSet", "iR" },
			new[] { "onAmigoFollowersDismiss", "iR" },
			new[] { "onAmigoFollowingCountLoad", "lR" },
			new[] { "onAmigoFollowingListLoad", "iR" },
			new[] { "onMatesLimitCountLoad", "lR" },
			new[] { "onProposalMatesBlock", "iR" },
			new[] { "onBlockMatesCancel", "iR" },
			new[] { "onAutoAddMates", "R" },
		};

		static readonly string[][] s_msg = {
			new[] { "onMessageLoad", "iR" },
			new[] { "onNewMessageCountLoad", "iR" },
			new[] { "onNewNoticeCountLoad", "iR" },
			new[] { "onMessageSend", "oR" },
		};

		static readonly string[][] s_twitter = {
			new[] { "onTwitterLogin", "R" },
			new[] { "onTwitterLogout", "R" },
			new[] { "onTwitterAuthenticationVerify", "R" },
			new[] { "onTwitterFeed", "R" },
			new[] { "onTwitterScreenShotFeed", "R" },
			new[] { "onTwitterImagePathFeed", "R" },
			new[] { "onTwitterFeedbyUi", "R" },
			new[] { "onTwitterScreenShotFeedbyUi", "R" },
			new[] { "onTwitterImagePathFeedbyUi", "R" },
			new[] { "onTwitterUserNameLoad", "sR" },
			new[] { "onTwitterFriendListLoad", "iR" },
			new[] { "onTwitterFriendInfosLoad", "iiiR" },
		};

		#region core
		public static void CoreCall(int action, object callback, params object[] args)
		{
			if (action == CoreAction.ALIVE)
			{
				return;
			}
			int handle = HspNative.Register(callback);
			switch (action)
			{
				case 0:		// Login(bool manualLogin): the last session, here always the guest account
					HspNative.GuestLogin();
					ReplyLogin(handle);
					break;
				case 1:		// Login(int providerType)
					if (HspNative.As<int>(args[0]) == HspNative.OAUTH_PROVIDER_GUEST)
					{
						HspNative.GuestLogin();
						ReplyLogin(handle);
					}
					else
					{
						HspNative.ReplyNotSupported("onLogin", handle, "bilsR");
					}
					break;
				case 2:		// Logout
					HspNative.Logout();
					HspNative.Reply("onLogout", handle, HspReply.Success);
					break;
				case 8:		// RequestMappingToAccount(type, overwrite[, datas]): no Google/Facebook/... sign-in here to agree to it
				case 16:
					HspNative.ReplyEmpty("onAccountRemapping", handle, "lilsR", HspNative.IsLoggedIn ? HspReply.UserCancelled : HspReply.NotLoggedIn);
					break;
				case 12:	// LoadTransferKey
					if (HspNative.IsLoggedIn)
					{
						HspNative.Reply("onTransferKey", handle, HspNative.NewTransferKey(), HspReply.Success);
					}
					else
					{
						HspNative.ReplyEmpty("onTransferKey", handle, "sR", HspReply.NotLoggedIn);
					}
					break;
				case 13:	// TransferAccount(key)
					HspNative.Reply("onCompleted", handle, HspNative.TransferAccount(HspNative.As<string>(args[0])) ? HspReply.Success : HspReply.InvalidParameter);
					break;
				case 14:	// LoadServiceProperties
					HspNative.ServicePropertiesLoaded = true;
					HspNative.Reply("onServicePropertiesLoad", handle, HspReply.Success);
					break;
				case 17:	// Resume
					HspNative.Reply("onCompleted", handle, HspNative.IsLoggedIn ? HspReply.Success : HspReply.NotLoggedIn);
					break;
				default:
					ReplyUnsupported(s_coreUnsupported, action, handle);
					break;
			}
		}

		static void ReplyLogin(int handle)
		{
			HspNative.Reply("onLogin", handle, true, HspNative.LOGIN_TYPE_GUEST, HspNative.MemberNo, HspNative.Ticket, HspReply.Success);
		}

		public static T CoreGet<T>(int action, params object[] args)
		{
			switch (action)
			{
				case 0:		// Init(gameNo, gameId, gameVersion, objectName)
					HspNative.GameNo = HspNative.As<int>(args[0]);
					HspNative.GameId = HspNative.As<string>(args[1]);
					HspNative.GameVersion = HspNative.As<string>(args[2]);
					HspNative.ObjectName = HspNative.As<string>(args[3]);
					return HspNative.As<T>(true);
				case 1:		// State
					return HspNative.As<T>(HspNative.State);
				case 5:		// LaunchingState: OK
					return HspNative.As<T>(0);
				case 7:		// HasServiceProperties
					return HspNative.As<T>(HspNative.ServicePropertiesLoaded);
				default:	// web URL, server address, max ranking size: this service has no web pages, servers or rankings
					return HspNative.As<T>(null);
			}
		}
		#endregion

		#region config
		public static void ConfigCall(int key, params object[] args)
		{
			if (args.Length >= 2)
			{
				HspNative.Config[key + "/" + args[0]] = args[1];
			}
			else if (args.Length == 1)
			{
				HspNative.Config[key] = args[0];
			}
		}

		public static T ConfigGet<T>(int key, params object[] args)
		{
			object value;
			HspNative.Config.TryGetValue(args.Length >= 1 ? (object)(key + "/" + args[0]) : key, out value);
			return HspNative.As<T>(value);
		}
		#endregion

		#region util
		public static void UtilCall(int action, object callback, params object[] args)
		{
			int handle = HspNative.Register(callback);
			switch (action)
			{
				case 3:		// JogaWebView: no web view here, so the notice is not agreed (HSPJogaResult.HSP_JOGA_CANCELED)
					HspNative.Reply("onJogaWebviewCheck", handle, 1);
					break;
				case 9:		// SetPushNotification(bool): a setting of the signed-in member
					if (!HspNative.IsLoggedIn)
					{
						HspNative.Reply("onPushNotificationSet", handle, HspReply.NotLoggedIn);
						break;
					}
					HspNative.PushEnabled = HspNative.As<bool>(args[0]);
					HspNative.Reply("onPushNotificationSet", handle, HspReply.Success);
					break;
				case 10:	// ReportGameLogData(type, data), ReportLog(level, message): kept in Reports, no answer
				case 11:
					Reports.Add(args);
					break;
				case 15:	// SendSMS, ReportNeloLog, ReportNeloStabilityIndex: no answer
				case 24:
				case 25:
					break;
				case 27:	// SetAdPushAgreement(ad, night, useResultUI)
					HspNative.AdPushAgreed = HspNative.As<bool>(args[0]);
					HspNative.NightAdPushAgreed = HspNative.As<bool>(args[1]);
					HspNative.Reply("onAdPushAgreement", handle, HspNative.AdPushAgreed, HspNative.NightAdPushAgreed, HspReply.Success);
					break;
				case 28:	// GetAdPushAgreement
					HspNative.Reply("onAdPushAgreement", handle, HspNative.AdPushAgreed, HspNative.NightAdPushAgreed, HspReply.Success);
					break;
				case 29:	// RequestPermissions: nothing to grant on this device
					HspNative.Reply("onCompleted", handle, HspReply.Success);
					break;
				default:
					ReplyUnsupported(s_utilUnsupported, action, handle);
					break;
			}
		}

		public static T UtilGet<T>(int action, params object[] args)
		{
			switch (action)
			{
				case 0:		// native SDK version
					return HspNative.As<T>("stand-in");
				case 1:		// unique device id
					return HspNative.As<T>(SystemInfo.deviceUniqueIdentifier);
				case 2:		// ISO 639-2 language code
					return HspNative.As<T>(Locale().ThreeLetterISOLanguageName);
				case 3:		// ISO 3166 country code
					return HspNative.As<T>(CountryCode());
				case 8:		// IsEnablePushNotification
					return HspNative.As<T>(HspNative.PushEnabled);
				case 21:	// CheckPermissions: every permission is held on this device
					return HspNative.As<T>(true);
				default:	// carrier, auth URLs: none; launched from push, supported URI: no
					return HspNative.As<T>(null);
			}
		}

		// The device's locale; the C/POSIX locale (invariant culture) is English (United States), as Java's default.
		static CultureInfo Locale()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			return culture.Equals(CultureInfo.InvariantCulture) ? CultureInfo.GetCultureInfo("en-US") : culture;
		}

		static string CountryCode()
		{
			try
			{
				return new RegionInfo(Locale().Name).ThreeLetterISORegionName;
			}
			catch (System.ArgumentException)	// a neutral culture (language only): no region
			{
				return "";
			}
		}
		#endregion

		#region purchase
		public static void PurchaseCall(int action, object callback, params object[] args)
		{
			int handle = HspNative.Register(callback);
			switch (action)
			{
				case 0:		// Purchase(productId[, receiverMemberNo | data])
				case 1:
				case 2:
					HspReply result = !HspNative.IsLoggedIn ? HspReply.PaymentNotLoggedIn : PurchasePaid ? HspReply.Success : HspReply.PaymentCancelled;
					HspNative.Reply("onPurchase", handle, result);
					break;
				case 3:		// LoadProductInfos: the store's catalogue
					if (!HspNative.IsLoggedIn)
					{
						HspNative.ReplyEmpty("onProductInfosLoad", handle, "iR", HspReply.PaymentNotLoggedIn);
						break;
					}
					List<object> values = new List<object> { handle };
					List<NativeProduct> products = HspNative.Catalogue();
					values.Add(products.Count);
					foreach (NativeProduct product in products)
					{
						values.Add(HspNative.AddObject(product));
					}
					values.Add(HspReply.Success);
					HspNative.Reply("onProductInfosLoad", values.ToArray());
					break;
				case 9:		// SetGambling(bool)
					HspNative.Gambling = HspNative.As<bool>(args[0]);
					break;
				default:
					ReplyUnsupported(s_purchaseUnsupported, action, handle);
					break;
			}
		}

		public static T PurchaseGet<T>(int action, params object[] args)
		{
			switch (action)
			{
				case 2:		// ClosePaymentService
					return HspNative.As<T>(true);
				case 4:		// IsGambling
					return HspNative.As<T>(HspNative.Gambling);
				default:	// purchase info, redeem broadcast, finish item delivery (nothing delivered)
					return HspNative.As<T>(null);
			}
		}
		#endregion

		#region ranking / social / amigo / message / twitter (not offered)
		public static void RankingCall(int action, object callback, params object[] args)
		{
			ReplyUnsupported(s_ranking, action, HspNative.Register(callback));
		}

		public static T RankingGet<T>(int action, params object[] args)
		{
			return HspNative.As<T>(action == 2 ? "0$" : null);
		}

		public static T RankingScoreGet<T>(int action, params object[] args)
		{
			return HspNative.As<T>(null);
		}

		public static void SocialCall(int action, object callback, params object[] args)
		{
			ReplyUnsupported(s_social, action, HspNative.Register(callback));
		}

		public static void _SocialCall(int action, object callback, params object[] args)
		{
			ReplyUnsupported(s__social, action, HspNative.Register(callback));
		}

		public static T SocialGet<T>(int action, params object[] args)
		{
			return HspNative.As<T>(null);
		}

		public static void AmigoCall(int action, object callback, params object[] args)
		{
			ReplyUnsupported(s_amigo, action, HspNative.Register(callback));
		}

		public static void MsgCall(int action, object callback, params object[] args)
		{
			ReplyUnsupported(s_msg, action, HspNative.Register(callback));
		}

		public static void TwitterCall(int action, object callback, params object[] args)
		{
			ReplyUnsupported(s_twitter, action, HspNative.Register(callback));
		}
		#endregion

		#region ui
		public static void UiCall(int action, object callback, params object[] args)
		{
			if (action == UiCallAction.SET_PARAMETER)
			{
				NativeUiUri uri = HspNative.GetObject<NativeUiUri>(args[0]);
				if (uri != null)
				{
					uri.Parameters[HspNative.As<string>(args[1])] = HspNative.As<string>(args[2]);
				}
			}
		}

		public static T UiGet<T>(int action, params object[] args)
		{
			NativeUiUri uri = args.Length > 0 ? HspNative.GetObject<NativeUiUri>(args[0]) : null;
			switch (action)
			{
				case UiGetAction.GET_UI_URI:	// -1 before login, as the SDK does
					if (!HspNative.IsLoggedIn)
					{
						return HspNative.As<T>(-1);
					}
					return HspNative.As<T>(HspNative.AddObject(new NativeUiUri { Action = HspNative.As<string>(args[0]) }));
				case UiGetAction.GET_CURRENT_VIEW:
					return HspNative.As<T>(-1);
				case UiGetAction.GET_ACTION:
					return HspNative.As<T>(uri == null ? null : uri.Action);
				case UiGetAction.CONTAINS_PARAMETER:
					return HspNative.As<T>(uri != null && uri.Parameters.ContainsKey(HspNative.As<string>(args[1])));
				case UiGetAction.GET_PARAMETER:
					string value = null;
					if (uri != null)
					{
						uri.Parameters.TryGetValue(HspNative.As<string>(args[1]), out value);
					}
					return HspNative.As<T>(value);
				default:	// LAUNCH_HSP_UI, IS_SHOW: this service has no HSP UI
					return HspNative.As<T>(false);
			}
		}
		#endregion

		public static void ReleaseObject(int index)
		{
			HspNative.ReleaseObject(index);
		}

		static void ReplyUnsupported(Dictionary<int, string[]> table, int action, int handle)
		{
			string[] reply;
			if (table.TryGetValue(action, out reply))
			{
				HspNative.ReplyNotSupported(reply[0], handle, reply[1]);
			}
			else
			{
				Debug.LogWarning("[HSP native] unknown action " + action);
			}
		}

		static void ReplyUnsupported(string[][] table, int action, int handle)
		{
			if (action >= 0 && action < table.Length)
			{
				HspNative.ReplyNotSupported(table[action][0], handle, table[action][1]);
			}
			else
			{
				Debug.LogWarning("[HSP native] unknown action " + action);
			}
		}
	}
}
