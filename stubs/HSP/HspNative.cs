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
	}

	internal sealed class NativeProfile
	{
		public long MemberNo;
		public string Nickname;
		public DateTime LastLogin;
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
		public static DateTime LoginTime;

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
			MemberNo = GuestMemberNo();
			Ticket = Guid.NewGuid().ToString("N");
			LoginTime = DateTime.Now;
			State = STATE_ONLINE;
		}

		public static void Logout()
		{
			MemberNo = -1;
			Ticket = "";
			State = STATE_OFFLINE;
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
			return AddObject(new NativeProfile { MemberNo = MemberNo, Nickname = "Guest", LastLogin = LoginTime });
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
