// Stand-in for Toast.Analytics.GameAnalytics (NHN Toast Analytics Unity SDK): records each call in Calls; sends
// nothing; answers S_SUCCESS (0).
using System.Collections.Generic;

namespace Toast.Analytics
{
	public class GameAnalytics
	{
		public const int S_SUCCESS = 0;

		// (method, arguments) of each call, oldest first.
		public static readonly List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();

		static int Record(string method, params object[] args)
		{
			Calls.Add(new KeyValuePair<string, object[]>(method, args));
			return S_SUCCESS;
		}

		public static int setUserId(string userId, bool useCampaignOrPromotion)
		{
			return Record("setUserId", userId, useCampaignOrPromotion);
		}

		public static int tracePurchase(string itemCode, float payment, float unitCost, string currency, int level)
		{
			return Record("tracePurchase", itemCode, payment, unitCost, currency, level);
		}
	}
}
