// Stand-in for the native side of NHN's HSP SDK (the Android plug-in): a guest sign-in service that keeps the session, native objects and settings, and answers through UnitySendMessage in the SDK's `$` format.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace NE.Hsp
{
	// Result of a request, sent as the SDK's result block: domain, code, detail code, message.
	internal sealed class HspReply
	{
		public readonly string Domain;
		public readonly int Code;
		public readonly int Detail;
		public readonly string Message;

		public HspReply(string domain, int code, int detail, string message)
		{
			Domain = domain;
			Code = code;
			Detail = detail;
			Message = message;
		}

		public static readonly HspReply Success = new HspReply("", 0, 0, "");
		public static readonly HspReply NotSupported = new HspReply("HSPSERVICE", 4106, 0, "Not supported function");
		public static readonly HspReply NotLoggedIn = new HspReply("HSPSERVICE", 4105, 0, "Not logged in");
		public static readonly HspReply PaymentCancelled = new HspReply("PAYMENTSERVICE", 524296, 0, "Payment cancelled");
		public static readonly HspReply PaymentNotLoggedIn = new HspReply("PAYMENTSERVICE", 524292, 0, "Not logged in");
		public static readonly HspReply UserCancelled = new HspReply("LOGINSERVICE", 16389, 0, "User cancelled");
		public static readonly HspReply InvalidParameter = new HspReply("HSPSERVICE", 4099, 0, "Invalid parameter");
	}

	// A member's profile as the service keeps it (HspMyProfile reports change it).
	internal sealed class NativeMember
	{
		public long MemberNo;
		public string Nickname = "Guest";
		public bool NicknameChanged;
		public string TodayWords = "";
		public int Gender;				// HSPDetailedProfile.HSPGender
		public DateTime BirthDate;		// MinValue: not reported
		public string GameUserData = "";
		public bool OnlineExposed = true;
		public bool AgeExposed;
		public bool GenderExposed;
		public DateTime LastLogin;

		public int Age
		{
			get
			{
				if (BirthDate == DateTime.MinValue)
				{
					return 0;
				}
				DateTime today = DateTime.Today;
				int age = today.Year - BirthDate.Year;
				return BirthDate.AddYears(age) > today ? age - 1 : age;
			}
		}
	}

	// HspProfile / HspMyProfile object: a view of a member; DetailedIndex is its loaded HspDetailedProfile (-1: none).
	internal sealed class NativeProfile
	{
		public NativeMember Member;
		public int DetailedIndex = -1;
	}

	internal sealed class NativeDetailedProfile
	{
		public NativeMember Member;
	}

	// HspProductInfo object: a product of the store's catalogue.
	internal sealed class NativeProduct
	{
		public string Id;
		public string Name;
		public string Description;
		public double Price;
		public string Currency;
	}

	internal sealed class NativeUiUri
	{
		public string Action;
		public Dictionary<string, string> Parameters = new Dictionary<string, string>();
	}

	// The plug-in's state: session, native object table (index -> object), settings.
	internal static class HspNative
	{
		// HSPCore.HSPLoginType.GUEST, HSPCore.HSPOAuthProviderType.GUEST, HSPCore.HSPState values
		public const int LOGIN_TYPE_GUEST = 1;
		public const int OAUTH_PROVIDER_GUEST = 0;
		public const int STATE_INIT = 0, STATE_ONLINE = 1, STATE_OFFLINE = 2;

		public static string ObjectName;
		public static int GameNo;
		public static string GameId;
		public static string GameVersion;

		public static int State = STATE_INIT;
		public static long MemberNo = -1;
		public static string Ticket = "";
		public static long DeviceMemberNo = -1;		// the guest account of this device (-1: from the device id); a transfer moves it
		public static bool ServicePropertiesLoaded;
		public static readonly Dictionary<long, NativeMember> Members = new Dictionary<long, NativeMember>();
		public static readonly Dictionary<string, long> TransferKeys = new Dictionary<string, long>();

		public static readonly Dictionary<object, object> Config = new Dictionary<object, object>();
		public static bool PushEnabled = true;
		public static bool AdPushAgreed;
		public static bool NightAdPushAgreed;
		public static bool Gambling;

		static readonly Dictionary<int, object> s_objects = new Dictionary<int, object>();
		static int s_nextIndex;
		static Func<object, int> s_register;

		public static bool IsLoggedIn { get { return State == STATE_ONLINE; } }

		public static void Reset()
		{
			ObjectName = null;
			State = STATE_INIT;
			MemberNo = -1;
			Ticket = "";
			DeviceMemberNo = -1;
			ServicePropertiesLoaded = false;
			Members.Clear();
			TransferKeys.Clear();
			Config.Clear();
			PushEnabled = true;
			AdPushAgreed = NightAdPushAgreed = Gambling = false;
			s_objects.Clear();
		}

		// Guest member number: a stable 13-digit number derived from the device id.
		public static long GuestMemberNo()
		{
			byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier));
			ulong n = BitConverter.ToUInt64(hash, 0);
			return 4100000000000L + (long)(n % 100000000000UL);
		}

		public static void GuestLogin()
		{
			MemberNo = DeviceMemberNo >= 0 ? DeviceMemberNo : GuestMemberNo();
			Ticket = Guid.NewGuid().ToString("N");
			Me.LastLogin = DateTime.Now;
			State = STATE_ONLINE;
		}

		// The signed-in member (null when signed out).
		public static NativeMember Me
		{
			get
			{
				if (MemberNo < 0)
				{
					return null;
				}
				NativeMember member;
				if (!Members.TryGetValue(MemberNo, out member))
				{
					member = new NativeMember { MemberNo = MemberNo };
					Members[MemberNo] = member;
				}
				return member;
			}
		}

		// A one-time key that moves this account to the device that uses it (TransferAccount).
		public static string NewTransferKey()
		{
			const string chars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
			char[] key = new char[8];
			for (int i = 0; i < key.Length; i++)
			{
				key[i] = chars[RandomNumberGenerator.GetInt32(chars.Length)];
			}
			string text = new string(key);
			TransferKeys[text] = MemberNo;
			return text;
		}

		// Moves the account of the key to this device: from now on this device signs in as that account.
		public static bool TransferAccount(string key)
		{
			long memberNo;
			if (key == null || !TransferKeys.TryGetValue(key, out memberNo))
			{
				return false;
			}
			TransferKeys.Remove(key);
			DeviceMemberNo = memberNo;
			if (IsLoggedIn)
			{
				MemberNo = memberNo;
			}
			return true;
		}

		public static void Logout()
		{
			MemberNo = -1;
			Ticket = "";
			State = STATE_OFFLINE;
		}

		// The store's catalogue: the game's products sold for money, as registered in the store
		// (rows of the game's `products` table with priceType -1: store id = data, name = description, price in JPY).
		public static List<NativeProduct> Catalogue()
		{
			List<NativeProduct> products = new List<NativeProduct>();
			TextAsset table = Resources.Load<TextAsset>("products");
			if (table == null)
			{
				return products;
			}
			string[] header = null;
			foreach (string line in table.text.Replace("\r", "").Split('\n'))
			{
				if (line.Trim().Length == 0)
				{
					continue;
				}
				string[] cells = line.Split('\t');
				if (header == null)
				{
					header = cells;
					continue;
				}
				Dictionary<string, string> row = new Dictionary<string, string>();
				for (int i = 0; i < header.Length && i < cells.Length; i++)
				{
					row[header[i].Trim()] = cells[i].Trim();
				}
				string priceType, id, price, name;
				if (!row.TryGetValue("priceType", out priceType) || priceType != "-1" || !row.TryGetValue("data", out id) || id.Length == 0)
				{
					continue;
				}
				row.TryGetValue("price", out price);
				row.TryGetValue("description", out name);
				double value;
				double.TryParse(price, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
				products.Add(new NativeProduct { Id = id, Name = name ?? "", Description = name ?? "", Price = value, Currency = "JPY" });
			}
			return products;
		}

		#region native objects
		public static int AddObject(object o)
		{
			int index = s_nextIndex++;
			s_objects[index] = o;
			return index;
		}

		public static T GetObject<T>(object index) where T : class
		{
			object o;
			if (index is int && s_objects.TryGetValue((int)index, out o))
			{
				return o as T;
			}
			return null;
		}

		public static void ReleaseObject(int index)
		{
			s_objects.Remove(index);
		}

		public static int NewMyProfile()
		{
			return AddObject(new NativeProfile { Member = Me });
		}
		#endregion

		// The C# half keeps callbacks under int handles (NE.Hsp.HSPCallbackHandler, in the game assembly); the native call carries the handle.
		public static int Register(object callback)
		{
			if (callback == null)
			{
				return -1;
			}
			if (s_register == null)
			{
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type type = assembly.GetType("NE.Hsp.HSPCallbackHandler");
					if (type != null)
					{
						s_register = (Func<object, int>)Delegate.CreateDelegate(typeof(Func<object, int>), type.GetMethod("RegisterCallback"));
						break;
					}
				}
				if (s_register == null)
				{
					throw new InvalidOperationException("NE.Hsp.HSPCallbackHandler is not loaded");
				}
			}
			return s_register(callback);
		}

		#region replies
		// Sends `method(text)` to the HSP GameObject; values are encoded as NativePluginUtil.StringBuilder reads them:
		// int/long "n$", bool "true$"/"false$", string "len$text$", HspReply "domain code detail message".
		public static void Reply(string method, params object[] values)
		{
			if (string.IsNullOrEmpty(ObjectName))
			{
				Debug.LogWarning("[HSP native] not initialised, dropped " + method);
				return;
			}
			Engine.UnitySendMessage(ObjectName, method, Encode(values));
		}

		public static string Encode(params object[] values)
		{
			StringBuilder sb = new StringBuilder();
			foreach (object v in values)
			{
				HspReply r = v as HspReply;
				if (r != null)
				{
					sb.Append(Encode(r.Domain, r.Code, r.Detail, r.Message));
				}
				else if (v is bool)
				{
					sb.Append((bool)v ? "true" : "false").Append('$');
				}
				else if (v is string)
				{
					string s = (string)v;
					sb.Append(s.Length.ToString(CultureInfo.InvariantCulture)).Append('$').Append(s).Append('$');
				}
				else
				{
					sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture)).Append('$');
				}
			}
			return sb.ToString();
		}

		// Answers `method` in its payload layout with `result` and empty values:
		// i = int 0 (counts), l = long 0, s = "", b = false, o = object index -1 (none), R = result block.
		public static void ReplyEmpty(string method, int handle, string layout, HspReply result)
		{
			List<object> values = new List<object> { handle };
			foreach (char c in layout)
			{
				switch (c)
				{
					case 'i': values.Add(0); break;
					case 'l': values.Add(0L); break;
					case 's': values.Add(""); break;
					case 'b': values.Add(false); break;
					case 'o': values.Add(-1); break;
					case 'R': values.Add(result); break;
				}
			}
			Reply(method, values.ToArray());
		}

		public static void ReplyNotSupported(string method, int handle, string layout)
		{
			ReplyEmpty(method, handle, layout, HspReply.NotSupported);
		}
		#endregion

		public static T As<T>(object value)
		{
			if (value == null)
			{
				return typeof(T) == typeof(string) ? (T)(object)"" : default(T);
			}
			if (value is T)
			{
				return (T)value;
			}
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}
	}
}
