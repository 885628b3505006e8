/*
 * Wraps one ranking held by the native bridge and starts score queries against it. Every request
 * goes through HspNativeBridge with a numeric selector plus arguments. Getters read values
 * synchronously with RankingGet. Queries and the static loaders use RankingCall with a callback
 * that receives the results later. Instance queries pass _index first so the bridge knows which
 * ranking they target, while static methods need no instance.
 */
using System;
using NE.Hsp;
using System.Collections.Generic;

public class HSPRanking : IDisposable
{
	private int _index;

	public HSPRanking (int index)
	{
		_index = index;
	}

	/// <summary>
	/// Only the native entry is released, because this wrapper holds no Java proxy.
	/// </summary>
	public void Dispose()
	{
		HspNativeBridge.ReleaseObject(_index);
	}

	public int GetFactor()
	{
		return HspNativeBridge.RankingGet<int>(0, _index);
	}

	public string GetName()
	{
		return HspNativeBridge.RankingGet<string>(1, _index);
	}

	public List<HSPRankingPeriod> GetPeriods()
	{
		string periodsStr = HspNativeBridge.RankingGet<string>(2, _index);
		List<HSPRankingPeriod> list = new List<HSPRankingPeriod>();

		// The first number read is the count. Each further GetIntValue call on the same ref string
		// yields one period, so a count of 2 followed by 0 and 3 gives DAILY and TOTAL.
		int numPeriods = NativePluginUtil.StringBuilder.GetIntValue(ref periodsStr);

		for(int i = 0; i < numPeriods; ++i)
		{
			int period = NativePluginUtil.StringBuilder.GetIntValue(ref periodsStr);
			list.Add((HSPRankingPeriod)period);
		}

		return list;
	}

	public string GetUnit()
	{
		return HspNativeBridge.RankingGet<string>(3, _index);
	}

	public DateTime GetResetDate(HSPRankingPeriod period)
	{
		// The period goes to the bridge as its int value. An empty answer maps to
		// DateTime.MinValue; otherwise the fourteen-digit date must match the format exactly, or
		// ParseExact throws.
		string dateString = HspNativeBridge.RankingGet<string>(4, _index, (int)period);
		return string.IsNullOrEmpty(dateString) ? DateTime.MinValue : DateTime.ParseExact(dateString, "yyyyMMddHHmmss", null);
	}

	public void QueryScoresByScope(HSPRankingScope scope, HSPRankingPeriod period, int index, int count, HSPQueryScoresByScopeCB callback)
	{
		// The warning is only logged, and the friend-scope query is still sent.
		if(scope == HSPRankingScope.HSP_RANKINGSCOPE_FRIEND)
		{
			HSPLog.Warn("If you use HSPAmigo, can't load friend scores.");
		}

		HspNativeBridge.RankingCall(4, callback, _index, (int)scope, (int)period, index, count);
	}

	public void QueryPreviousScoresByScope(HSPRankingScope scope, HSPRankingPeriod period, int index, int count, HSPQueryScoresByScopeCB callback)
	{
		HspNativeBridge.RankingCall(5, callback, _index, (int)scope, (int)period, index, count);
	}

	public void QueryScoresAroundMemberNo(long memberNo, HSPRankingPeriod period, int upCount, int downCount, HSPQueryScoresAroundMemberNoCB callback)
	{
		// upCount and downCount are forwarded as given, alongside the member number and period.
		HspNativeBridge.RankingCall(6, callback, _index, memberNo, (int)period, upCount, downCount);
	}

	public void QueryPreviousScoresAroundMemberNo(long memberNo, HSPRankingPeriod period, int upCount, int downCount, HSPQueryScoresAroundMemberNoCB callback)
	{
		HspNativeBridge.RankingCall(7, callback, _index, memberNo, (int)period, upCount, downCount);
	}

	public void QueryScoresByScopeInMembers(List<long> memberNos, HSPRankingPeriod period, int index, int count, HSPQueryScoresByScopeCB callback)
	{
		HspNativeBridge.RankingCall(8, callback, _index, memberNos, (int)period, index, count);
	}

	public void QueryPreviousScoresByScopeInMembers(List<long> memberNos, HSPRankingPeriod period, int index, int count, HSPQueryScoresByScopeCB callback)
	{
		HspNativeBridge.RankingCall(9, callback, _index, memberNos, (int)period, index, count);
	}

	public enum HSPRankingPeriod
	{
		HSP_RANKINGPERIOD_DAILY,
		HSP_RANKINGPERIOD_WEEKLY,
		HSP_RANKINGPERIOD_MONTHLY,
		HSP_RANKINGPERIOD_TOTAL
	}

	public enum HSPRankingScope
	{
		HSP_RANKINGSCOPE_ALL,
		HSP_RANKINGSCOPE_FRIEND
	}

	public static void LoadRankings(int gameNo, HSPLoadRankingsCB callback)
	{
		HspNativeBridge.RankingCall(0, callback);
	}

	public static void LoadRanking(int gameNo, int factor, HSPLoadRankingCB callback)
	{
		HspNativeBridge.RankingCall(1, callback, factor);
	}

	public static void QueryScores(long memberNo, int gameNo, List<HSPRankingKey> rankingKeys, HSPQueryScoresCB callback)
	{
		List<int> factors = new List<int>();
		List<int> periods = new List<int>();

		// The keys are split into two parallel lists in the same order, so factors[i] and
		// periods[i] describe key i. An empty key list sends two empty lists, and a null one
		// throws here.
		foreach(HSPRankingKey key in rankingKeys)
		{
			factors.Add(key.getFactor());
			periods.Add((int)key.getPeriod());
		}

		HspNativeBridge.RankingCall(2, callback, memberNo, factors, periods);
	}

	public static void ReportRankingScore(double score, int factor, string extraData, HSPReportRankingCB callback)
	{
		HspNativeBridge.RankingCall(3, callback, score, factor, extraData);
	}

	public interface HSPLoadRankingsCB
	{
		void OnRankingsLoad(List<HSPRanking> rankings, int repFactor, HSPRankingPeriod repPeriod, HSPResult result);
	}

	public interface HSPLoadRankingCB
	{
		void OnRankingLoad (HSPRanking ranking, HSPResult result);
	}

	public interface HSPQueryScoresByScopeCB
	{
		void OnScoresReceive (HSPScore myScore, List<HSPScore> scores, HSPResult result);
	}

	public interface HSPQueryScoresAroundMemberNoCB
	{
		void OnScoresReceive (List<HSPScore> scores, HSPResult result);
	}

	public interface HSPQueryScoresCB
	{
		void OnScoresReceive (List<HSPScore> scores, HSPResult result);
	}

	public interface HSPReportRankingCB
	{
		void OnRankingReport (HSPResult result);
	}

	/// <summary>
	/// The fields are private and set only inside this class; getRankingKey fills them through an
	/// object initializer. The implicit parameterless constructor also exists and yields factor 0
	/// with the daily period.
	/// </summary>
	public class HSPRankingKey
	{
		private int factor;
		private HSPRankingPeriod period;

		public int getFactor()
		{
			return factor;
		}

		public HSPRankingPeriod getPeriod()
		{
			return period;
		}

		public static HSPRankingKey getRankingKey(int factor, HSPRankingPeriod period)
		{
			return new HSPRankingKey
			{
				factor = factor,
				period = period
			};
		}
	}
}
