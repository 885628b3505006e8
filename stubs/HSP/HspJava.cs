// Stand-in for the Java classes of HSP's Android plug-in (com.evlerel.hsp.unity.*, com.evlerel.hsp.deprecated.*, com.nhnent.hsp.unity.HspProductInfo) that the C# half calls through AndroidJavaObject.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace NE.Hsp
{
	internal static class HspJava
	{
		// the request methods of HspMyProfile and the reply method of each (layout h R)
		static readonly Dictionary<string, string> s_myProfileReports = new Dictionary<string, string> {
			{ "reportNickname", "onNicknameReport" },
			{ "reportTodayWords", "onTodayWordsReport" },
			{ "reportBirthDate", "onMyBirthDataReport" },
			{ "reportGender", "onMyGenderReport" },
			{ "reportGameUserData", "onMyGameUserDataReport" },
			{ "confirmToExposeOnline", "onExposeOnlineConfirm" },
			{ "confirmToExposeAge", "onExposeAgeConfirm" },
			{ "confirmToExposeGender", "onExposeGenderConfirm" },
			// not offered: no profile images, phone numbers or address book here
			{ "uploadProfileImage", "onProfileImageUpload" },
			{ "deleteProfileImage", "onProfileImageDelete" },
			{ "loadCertificationNo", "onCertNoLoad" },
			{ "reportPhoneNo", "onMyPhoneNoReport" },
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
					if (method == "getDrametorID" || method == "getPhoneNo" || method == "useAddressBook")	// no Drametor id, phone or address book
					{
						return null;
					}
					string reply;
					if (s_myProfileReports.TryGetValue(method, out reply))
					{
						HspNative.Reply(reply, LastHandle(args), ReportMyProfile(HspNative.GetObject<NativeProfile>(instance), method, args));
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
					if (instance != null)
					{
						return DetailedProfile(HspNative.GetObject<NativeDetailedProfile>(instance), method);
					}
					break;
				case "com.nhnent.hsp.unity.HspProductInfo":
					if (instance != null)
					{
						return ProductInfo(HspNative.GetObject<NativeProduct>(instance), method);
					}
					break;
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
				case "hspLoadProfiles":		// the members who have signed in to this service; unknown numbers are left out
					if (!HspNative.IsLoggedIn)
					{
						HspNative.ReplyEmpty("onProfilesLoad", LastHandle(args), "iR", HspReply.NotLoggedIn);
						return null;
					}
					List<object> values = new List<object> { LastHandle(args) };
					List<object> indexes = new List<object>();
					foreach (long memberNo in (long[])args[0])
					{
						NativeMember member;
						if (HspNative.Members.TryGetValue(memberNo, out member))
						{
							indexes.Add(HspNative.AddObject(new NativeProfile { Member = member }));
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
			NativeMember member = profile == null ? null : profile.Member;
			switch (method)
			{
				case "getMemberNo":
					return member == null ? 0L : member.MemberNo;
				case "getNickname":
					return member == null ? "" : member.Nickname;
				case "isValid":
					return member != null;
				case "isOnlineExposed":
					return member != null && member.OnlineExposed && member == HspNative.Me;
				case "getLastLoginDate":
					return member == null ? "" : member.LastLogin.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
				case "getRecentPlayedGameNo":
					return member == null ? 0 : HspNative.GameNo;
				case "getDetailedProfile":	// the one loaded, while it is not released
					return profile == null || HspNative.GetObject<NativeDetailedProfile>(profile.DetailedIndex) == null ? -1 : profile.DetailedIndex;
				case "getProfileImageURL":	// no profile images here
					return "";
				case "loadDetailedProfile":
					int handle = LastHandle(args);
					if (member == null)
					{
						HspNative.ReplyEmpty("onDetailedProfileLoad", handle, "oR", HspReply.InvalidParameter);
						return null;
					}
					if (HspNative.GetObject<NativeDetailedProfile>(profile.DetailedIndex) == null)
					{
						profile.DetailedIndex = HspNative.AddObject(new NativeDetailedProfile { Member = member });
					}
					HspNative.Reply("onDetailedProfileLoad", handle, profile.DetailedIndex, HspReply.Success);
					return null;
			}
			Debug.LogWarning("[HSP native] no Java method HspProfile." + method);
			return null;
		}

		// HspMyProfile's reports: they change the signed-in member's profile.
		static HspReply ReportMyProfile(NativeProfile profile, string method, object[] args)
		{
			NativeMember me = HspNative.Me;
			if (me == null)
			{
				return HspReply.NotLoggedIn;
			}
			if (profile == null || profile.Member != me)
			{
				return HspReply.InvalidParameter;
			}
			switch (method)
			{
				case "reportNickname":
					string nickname = HspNative.As<string>(args[0]);
					if (string.IsNullOrEmpty(nickname))
					{
						return HspReply.InvalidParameter;
					}
					me.NicknameChanged = me.NicknameChanged || nickname != me.Nickname;
					me.Nickname = nickname;
					return HspReply.Success;
				case "reportTodayWords":
					me.TodayWords = HspNative.As<string>(args[0]);
					return HspReply.Success;
				case "reportBirthDate":
					try
					{
						me.BirthDate = new DateTime(HspNative.As<int>(args[0]), HspNative.As<int>(args[1]), HspNative.As<int>(args[2]));
					}
					catch (ArgumentOutOfRangeException)
					{
						return HspReply.InvalidParameter;
					}
					return HspReply.Success;
				case "reportGender":
					int gender = HspNative.As<int>(args[0]);
					if (gender < 0 || gender > 2)
					{
						return HspReply.InvalidParameter;
					}
					me.Gender = gender;
					return HspReply.Success;
				case "reportGameUserData":
					me.GameUserData = HspNative.As<string>(args[0]);
					return HspReply.Success;
				case "confirmToExposeOnline":
					me.OnlineExposed = HspNative.As<bool>(args[0]);
					return HspReply.Success;
				case "confirmToExposeAge":
					me.AgeExposed = HspNative.As<bool>(args[0]);
					return HspReply.Success;
				case "confirmToExposeGender":
					me.GenderExposed = HspNative.As<bool>(args[0]);
					return HspReply.Success;
			}
			return HspReply.NotSupported;
		}

		static object DetailedProfile(NativeDetailedProfile detailed, string method)
		{
			NativeMember member = detailed == null ? null : detailed.Member;
			if (member == null)
			{
				return null;
			}
			switch (method)
			{
				case "isAdmin":
					return false;
				case "isNicknameChanged":
					return member.NicknameChanged;
				case "isAgeExposed":
					return member.AgeExposed;
				case "isGenderExposed":
					return member.GenderExposed;
				case "getAge":
					return member.Age;
				case "getGender":
					return member.Gender;
				case "getTodayWords":
					return member.TodayWords;
				case "getGameUserData":
					return member.GameUserData;
				case "getRelationTypeFromMe":	// no follow / block relations here
				case "getRelationTypeToMe":
					return 0;
				case "getPlayedGameNoList":		// this game
					return HspNative.Encode(1, HspNative.GameNo);
			}
			Debug.LogWarning("[HSP native] no Java method HspDetailedProfile." + method);
			return null;
		}

		static object ProductInfo(NativeProduct product, string method)
		{
			if (product == null)
			{
				return null;
			}
			switch (method)
			{
				case "getProductId":
					return product.Id;
				case "getProductName":
					return product.Name;
				case "getProductDescription":
					return product.Description;
				case "getProductInformation":
					return "";
				case "getCurrency":
					return product.Currency;
				case "getPrice":
					return product.Price;
				case "getValidStartDate":	// always on sale
				case "getValidEndDate":
					return "";
				case "getItemInfos":		// the game delivers through its own server, no HSP items
					return HspNative.Encode(0);
			}
			Debug.LogWarning("[HSP native] no Java method HspProductInfo." + method);
			return null;
		}

		static int LastHandle(object[] args)
		{
			return HspNative.As<int>(args[args.Length - 1]);
		}
	}
}
