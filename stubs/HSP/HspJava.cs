// Stand-in for the Java classes of HSP's Android plug-in (com.evlerel.hsp.unity.*, com.evlerel.hsp.deprecated.*, com.nhnent.hsp.unity.HspProductInfo) that the C# half calls through AndroidJavaObject.
using System.Collections.Generic;
using UnityEngine;

namespace NE.Hsp
{
	internal static class HspJava
	{
		// the request methods of HspMyProfile that this service does not offer, and the reply method of each (layout h R)
		static readonly Dictionary<string, string> s_myProfileReports = new Dictionary<string, string> {
			{ "reportNickname", "onNicknameReport" },
			{ "reportTodayWords", "onTodayWordsReport" },
			{ "uploadProfileImage", "onProfileImageUpload" },
			{ "deleteProfileImage", "onProfileImageDelete" },
			{ "loadCertificationNo", "onCertNoLoad" },
			{ "reportPhoneNo", "onMyPhoneNoReport" },
			{ "reportBirthDate", "onMyBirthDataReport" },
			{ "reportGender", "onMyGenderReport" },
			{ "reportGameUserData", "onMyGameUserDataReport" },
			{ "confirmToExposeOnline", "onExposeOnlineConfirm" },
			{ "confirmToExposeAge", "onExposeAgeConfirm" },
			{ "confirmToExposeGender", "onExposeGenderConfirm" },
			{ "confirmToUseAddressbook", "onUseAddressbookConfirm" },
		};

		// instance == null: static call
		public static object Invoke(string className, object instance, string method, object[] args)
		{
			switch (className)
			{
				case "com.evlerel.hsp.unity.CallbackManager":
					if (method == "getInstance")
					{
						return new AndroidJavaObject(className, className, false);
					}
					if (method == "callWaitingCallbacks")	// nothing waits in this service
					{
						return null;
					}
					break;
				case "com.evlerel.hsp.unity.HspMyProfile":
					if (method == "loadMyProfile")
					{
						int handle = HspNative.As<int>(args[0]);
						if (HspNative.IsLoggedIn)
						{
							HspNative.Reply("onMyProfileLoad", handle, HspNative.NewMyProfile(), HspReply.Success);
						}
						else
						{
							HspNative.ReplyEmpty("onMyProfileLoad", handle, "oR", HspReply.NotLoggedIn);
						}
						return null;
					}
					if (method == "getDrametorID" || method == "getPhoneNo" || method == "useAddressBook")
					{
						return null;
					}
					string reply;
					if (s_myProfileReports.TryGetValue(method, out reply))
					{
						HspNative.ReplyNotSupported(reply, LastHandle(args), "R");
						return null;
					}
					break;
				case "com.evlerel.hsp.unity.HspProfile":
					if (instance == null)
					{
						return ProfileStatic(method, args);
					}
					return Profile(HspNative.GetObject<NativeProfile>(instance), method, args);
				case "com.evlerel.hsp.deprecated.HspAchievement":
					if (instance != null)
					{
						return null;	// no achievement objects exist
					}
					switch (method)
					{
						case "hspLoadAchievements":
							HspNative.ReplyNotSupported("onAchievementsLoad", LastHandle(args), "iiiiiR");
							return null;
						case "hspLoadAchievedInfo":
							HspNative.ReplyNotSupported("onAchievedInfoLoad", LastHandle(args), "iiR");
							return null;
						case "hspReportAchievement":
							HspNative.ReplyNotSupported("onAchievementReport", LastHandle(args), "R");
							return null;
					}
					break;
				case "com.evlerel.hsp.deprecated.HspMessage":
					if (instance != null)
					{
						return null;	// no message objects exist
					}
					if (method == "hspSendPacket")
					{
						HspNative.ReplyNotSupported("onPacketSend", LastHandle(args), "R");
						return null;
					}
					break;
				case "com.evlerel.hsp.unity.HspDetailedProfile":
				case "com.nhnent.hsp.unity.HspProductInfo":
				case "com.evlerel.hsp.unity.HspFacebookProfile":
					if (instance != null)
					{
						return null;	// no such objects exist: every getter answers empty
					}
					break;
			}
			Debug.LogWarning("[HSP native] no Java method " + className + "." + method);
			return null;
		}

		static object ProfileStatic(string method, object[] args)
		{
			switch (method)
			{
				case "hspGetProfileImageUrl2":
					return "";
				case "hspLoadProfiles":		// only the signed-in member is known to this service
					List<object> values = new List<object> { LastHandle(args) };
					List<object> indexes = new List<object>();
					foreach (long memberNo in (long[])args[0])
					{
						if (HspNative.IsLoggedIn && memberNo == HspNative.MemberNo)
						{
							indexes.Add(HspNative.NewMyProfile());
						}
					}
					values.Add(indexes.Count);
					values.AddRange(indexes);
					values.Add(HspReply.Success);
					HspNative.Reply("onProfilesLoad", values.ToArray());
					return null;
				case "hspLoadProfileImageUrls":
					HspNative.ReplyNotSupported("onProfileImageUrlsLoad", LastHandle(args), "iR");
					return null;
				case "hspLoadCurrentGameNos":
					HspNative.ReplyNotSupported("onCurrentGameNosLoad", LastHandle(args), "iR");
					return null;
			}
			Debug.LogWarning("[HSP native] no Java method HspProfile." + method);
			return null;
		}

		static object Profile(NativeProfile profile, string method, object[] args)
		{
			switch (method)
			{
				case "getMemberNo":
					return profile == null ? 0L : profile.MemberNo;
				case "getNickname":
					return profile == null ? "" : profile.Nickname;
				case "isValid":
					return profile != null;
				case "isOnlineExposed":
					return profile != null && HspNative.IsLoggedIn && profile.MemberNo == HspNative.MemberNo;
				case "getLastLoginDate":
					return profile == null ? "" : profile.LastLogin.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
				case "getRecentPlayedGameNo":
					return profile == null ? 0 : HspNative.GameNo;
				case "getDetailedProfile":
					return -1;
				case "getProfileImageURL":	// no profile image
					return "";
				case "loadDetailedProfile":
					HspNative.ReplyNotSupported("onDetailedProfileLoad", LastHandle(args), "oR");
					return null;
			}
			Debug.LogWarning("[HSP native] no Java method HspProfile." + method);
			return null;
		}

		static int LastHandle(object[] args)
		{
			return HspNative.As<int>(args[args.Length - 1]);
		}
	}
}
