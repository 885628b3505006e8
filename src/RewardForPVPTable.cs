/*
 * Loads the daily and weekly PVP reward sheets into two static maps from class to a list of
 * RewardData in sheet order. It then picks the reward a user earns from their class and standing.
 * One table instance loads both sheets, switching insertAction before each load so rows reaching
 * InsertData go to the daily or weekly handler. GetUserRewardData returns the first row in the
 * class's list whose target range the user meets.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardData : Entity
{
	public enum RewardGroup
	{
		Daily,
		Weekly,
		OutOfIndex,
	}

	public RewardData( JSONObject data ) : base( null )
	{
		Init( data );
	}

	/// <summary>
	/// Settable because the insert methods stamp it after construction.
	/// </summary>
	public RewardGroup groupType { get; set; }
	public User.ClassForPVP classType { get; private set;}
	public string targetRange { get; private set;}
	public int rewardCash { get; private set;}
	public int rewardShopPoint { get; private set;}

	public override void Init( JSONObject data )
	{
		if( data != null )
		{
			this.id = data.GetInt( "id" );

			// A rank number not defined in ClassForPVP leaves classType at its default.
			int num = data.GetInt( "rank" );
			if( num.IsDefine<User.ClassForPVP>() )
				this.classType = (User.ClassForPVP) num;
			this.targetRange = data.GetString( "targetRange" );
			rewardCash = data.GetInt( "rewardCash" );
			rewardShopPoint = data.GetInt( "rewardShopPoint" );
		}
	}

	public override void Update( JSONObject data )
	{
	}
}

public class RewardForPVPTable : Lorneren.DataTable
{
	private const string dailyTableName = "dailyReward";
	private const string weeklyTableName = "weeklyReward";
	private System.Action<List<JSONObject>> insertAction = null;

	private static Dictionary<User.ClassForPVP,List<RewardData>> s_dailyRewards = new Dictionary<User.ClassForPVP,List<RewardData>>();
	private static Dictionary<User.ClassForPVP,List<RewardData>> s_weeklyRewards = new Dictionary<User.ClassForPVP,List<RewardData>>();
	public static Dictionary<User.ClassForPVP,List<RewardData>> dailyRewards { get { return s_dailyRewards; } }
	public static Dictionary<User.ClassForPVP,List<RewardData>> weeklyRewards { get { return s_weeklyRewards; } }

	public static void LoadTable()
	{
		s_dailyRewards.Clear();
		s_weeklyRewards.Clear();

		RewardForPVPTable table = new RewardForPVPTable();
		
		// The order matters: insertAction must point at the right handler before each LoadFile.
		table.insertAction = table.InsertDailyData;
		table.LoadFile( dailyTableName, true );

		table.insertAction = table.InsertWeeklyData;
		table.LoadFile( weeklyTableName, true );
	}

	public override void InsertData( List<JSONObject> datas )
	{
		if( insertAction != null )
			insertAction( datas );
	}

	public void InsertWeeklyData( List<JSONObject> datas )
	{
		for( int i = 0 ; i < datas.Count ; ++i )
		{
			RewardData item = new RewardData( datas[i] );
			item.groupType = RewardData.RewardGroup.Weekly;
			if( !s_weeklyRewards.ContainsKey( item.classType ) )
				s_weeklyRewards.Add( item.classType, new List<RewardData>() );
			s_weeklyRewards[item.classType].Add( item );
		}
	}

	public void InsertDailyData( List<JSONObject> datas )
	{
		for( int i = 0 ; i < datas.Count ; ++i )
		{
			RewardData item = new RewardData( datas[i] );
			item.groupType = RewardData.RewardGroup.Daily;
			if( !s_dailyRewards.ContainsKey( item.classType ) )
				s_dailyRewards.Add( item.classType, new List<RewardData>() );
			s_dailyRewards[item.classType].Add( item );
		}
	}

	public static RewardData GetUserRewardData( RewardData.RewardGroup rewardGroup, User.FriendInfo user )
	{
		// Users without PVP info get null, as do classes with no list or no matching row.
		if( user.pvpInfo == null )
			return null;

		User.ClassForPVP classType = user.pvpInfo.classForPVP;
		if( rewardGroup == RewardData.RewardGroup.Daily )
		{
			if( dailyRewards.ContainsKey( classType ) )
			for( int i = 0 ; i < dailyRewards[classType].Count ; ++i )
				if( dailyRewards[classType][i].targetRange.Contains( "%" ) )
				{
					// A range like "10%" is compared against pvpRankPercent, and a plain number
					// against pvpRank. With rows "1", "10" and "10%", a user ranked 5 fails "1"
					// and gets "10". The first matching row wins, so list order sets priority. A
					// non-numeric range throws FormatException.
					if( int.Parse( dailyRewards[classType][i].targetRange.TrimEnd( '%' ) ) >= user.pvpInfo.pvpRankPercent )
						return dailyRewards[classType][i];
				}
				else if( int.Parse( dailyRewards[classType][i].targetRange ) >= user.pvpInfo.pvpRank )
					return dailyRewards[classType][i];
		}
		else
		{
			// Same scan as the daily branch, over the weekly list.
			if( weeklyRewards.ContainsKey( classType ) )
			for( int i = 0 ; i < weeklyRewards[classType].Count ; ++i )
				if( weeklyRewards[classType][i].targetRange.Contains( "%" ) )
				{
					if( int.Parse( weeklyRewards[classType][i].targetRange.TrimEnd( '%' ) ) >= user.pvpInfo.pvpRankPercent )
						return weeklyRewards[classType][i];
				}
				else if( int.Parse( weeklyRewards[classType][i].targetRange ) >= user.pvpInfo.pvpRank )
					return weeklyRewards[classType][i];
		}

		return null;
	}
}
