// Stand-in for AppsFlyer (AppsFlyer Unity plug-in, attribution analytics): records every call in Calls; sends nothing.
using System.Collections.Generic;

public class AppsFlyer
{
	public class AFInAppEvents
	{
		public const string CONTENT_ID = "af_content_id";
		public const string CURRENCY = "af_currency";
		public const string PRICE = "af_price";
		public const string QUANTITY = "af_quantity";
		public const string REVENUE = "af_revenue";
	}

	// (method, arguments) of each call, oldest first; trackRichEvent keeps a copy of its dictionary.
	public static readonly List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();

	static void Record(string method, params object[] args)
	{
		Calls.Add(new KeyValuePair<string, object[]>(method, args));
	}

	public static void init(string devKey) { Record("init", devKey); }

	public static void setAppID(string appleAppId) { Record("setAppID", appleAppId); }

	public static void loadConversionData(string callbackObject) { Record("loadConversionData", callbackObject); }

	public static void setCustomerUserID(string id) { Record("setCustomerUserID", id); }

	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
		Record("trackRichEvent", eventName, eventValues == null ? null : new Dictionary<string, string>(eventValues));
	}
}
