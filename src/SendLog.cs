/*
 * Routes game log types to analytics. Register raises an AppsFlyer rich event through Event, Login
 * sets the AppsFlyer customer user id, and Purchase reports a purchase trace and then an event.
 */
using UnityEngine;
using System.Collections.Generic;

public class SendLog
{
	public enum LogType
	{
		Register = 0,
		Login = 1,			
		Quit = 2,
		Purchase = 3,
		BuyProduct = 4,		
		SellUnit = 5,		
		GameStart = 6,		
		GameEnd = 7,		
		SendFP = 8,			
		FriendRequest = 9,	
		FriendDelete = 10,	
		FriendAccept = 11,	
		UnitReinfoce = 12,	
		UnitCombine = 13,	
		UnitDraw = 14,		
		TacticUP = 15,			
		InputCoupon = 16,		
		AchievementAccept = 17,
		MissionAccept = 18,
		EFCReset = 19,
		PVPStart = 20,
		PVPEnd = 21,
		Rune_Sell = 22,

		/// <summary>
		/// These aliases share the numbers of the members above, so Send handles
		/// Event_Revenue_Purchase_Result exactly as Purchase.
		/// </summary>
		login = Login,
		selectUnit = GameStart,
		battleResult = GameEnd,
		start_pvp_battle = PVPStart,
		end_pvp_battle = PVPEnd,
		del_friends = FriendDelete,
		add_friends_candidate = FriendRequest,
		push_friend = FriendAccept,
		UnitMix = UnitCombine,
		UnitSell = SellUnit,
		GetAchievements = AchievementAccept,
		MissionRewardAccept = MissionAccept,
		Event_Lobby_BuyProduct = BuyProduct,
		Event_Revenue_Purchase_Result = Purchase
	}

	public enum TrackEvent
	{
		tutorialend,			
		level5,
		level10,			
		level20,			
		level30,			
		level40,
		level50,			
		level60,
		level70,
		level80,
		level90,
		level99,
		Charagacya,
		runegacya,
		Purchase,
		login_event,
		first_start
	}

	/// <summary>
	/// Only Register, Login and Purchase lead to any analytics call. Login needs data with a userID
	/// key, and Purchase needs data that isn't null.
	/// </summary>
	public static void Send(LogType logType, Dictionary<string, string> data = null)
	{
		switch(logType)
		{
			case LogType.Register :
			{
				Event(TrackEvent.first_start);
				break;
			}
			case LogType.Login :
			{
				AppsFlyer.setCustomerUserID(data["userID"]);
				break;
			}
			case LogType.Purchase :
			{
				// Level falls back to 1 before user info is loaded. Missing keys become the
				// literal "Null", and a missing or unparsable price leaves amount at 0.
				int level = (User.myInfo==null)? 1 : User.myInfo.level;
				string productType = (data.ContainsKey("productType"))? data["productType"] : "Null";
				string productTake = (data.ContainsKey("productTake"))? data["productTake"] : "Null";
				
				float amount = 0f;
				if(data.ContainsKey("price"))
				{
					float.TryParse(data["price"], out amount);
				}
				string currencyCode = (data.ContainsKey("currencyCode"))? data["currencyCode"] : "Null";

				// The trace name joins type and take, so "gem" and "100" give "gem_100", and
				// amount fills both price arguments.
				Toast.Analytics.GameAnalytics.tracePurchase(string.Format("{0}_{1}", productType, productTake), amount, amount, currencyCode, level);
				Event(TrackEvent.Purchase, data);
				break;
			}
			case LogType.BuyProduct :
			{
				int level = (User.myInfo==null)? 1 : User.myInfo.level;
				string productType = (data.ContainsKey("productType"))? data["productType"] : "Null";
				string productTake = (data.ContainsKey("productTake"))? data["productTake"] : "Null";
				
				float amount = 0f;
				if(data.ContainsKey("price"))
				{
					float.TryParse(data["price"], out amount);
				}
				string currency = (data.ContainsKey("priceType"))? data["priceType"] : "Null";
				break;
			}
		}
	}

	/// <summary>
	/// Only a null data gets a new dictionary with an Event key. Data that is passed in is sent
	/// unchanged, with no Event entry added.
	/// </summary>
	public static void Event(TrackEvent trackEvent, Dictionary<string, string> data = null)
	{
		if(data == null)
		{
			data = new Dictionary<string, string>();
			data.Add("Event", trackEvent.ToString());
		}
		AppsFlyer.trackRichEvent(trackEvent.ToString(), data);
	}
}
