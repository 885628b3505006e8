/*
 * Drives a debug screen for ranking calls, with the same two-column layout and Escape or Back
 * handoff as the payment screen. Load ranking info lists all rankings for the game, Load ranking
 * fetches one by factor and keeps it in loadedRanking, and Report sends a score. Both query
 * sections call methods on loadedRanking, so Load ranking must succeed first. Each result callback
 * overwrites the displayed text.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class RankingExample : MonoBehaviour, HSPRanking.HSPLoadRankingsCB, HSPRanking.HSPLoadRankingCB,
HSPRanking.HSPQueryScoresByScopeCB, HSPRanking.HSPQueryScoresAroundMemberNoCB, HSPRanking.HSPReportRankingCB
{
	/// <summary>
	/// Set only by a successful OnRankingLoad. While it is null, the query buttons show a message
	/// instead of querying, and a failed later load keeps the previous ranking.
	/// </summary>
	private HSPRanking loadedRanking;

	private Vector2 scrollPosition = Vector2.zero;
	private StringBuilder textString = new StringBuilder();

	/// <summary>
	/// Backing strings for the text fields, parsed with Convert only when a button is pressed. The
	/// two query sections keep separate index, count and Y/N fields.
	/// </summary>
	private string scoreForReport = "0";
	private string factorForReport = "0";
	private string factorForLoadRanking = "0";
	private string indexForQueryScore1 = "1";
	private string countForQueryScore1 = "10";
	private string isPrev1 = "N";
	private string indexForQueryScore2 = "1";
	private string countForQueryScore2 = "10";
	private string isPrev2 = "N";

	void Awake()
	{
		// Starts disabled until HSPExample turns this screen on.
		enabled = false;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			GetComponent<HSPExample>().enabled = true;
			enabled = false;
		}
	}

	void OnGUI ()
	{
		HSPGUI.PresetGUI();

		GUILayout.Space(10);

		GUILayout.BeginHorizontal();

		GUILayout.BeginVertical();

		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Moved) 
			{
				scrollPosition.y += Input.GetTouch(0).deltaPosition.y;
			} 
		}
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.MinWidth(HSPGUI.MenuWidth));

		if (HSPGUI.Button("Back to main"))
		{
			GetComponent<HSPExample>().enabled = true;
			enabled = false;
		}

		GUILayout.Space(10);

		GUILayout.BeginVertical("Box");
		if (HSPGUI.Button("Load\n ranking info"))
		{
			// Requests the ranking list using the game number from HSPCore.
			HSPRanking.LoadRankings(HSPCore.GetInstance().GetGameNo(), this);
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical("Box");
		HSPGUI.LabelAndTextField("Factor", ref factorForLoadRanking);
		if (HSPGUI.Button("Load\n ranking"))
		{
			// The factor must be integer text, because Convert.ToInt32 throws FormatException
			// otherwise.
			if (!string.IsNullOrEmpty(factorForLoadRanking))
				HSPRanking.LoadRanking(HSPCore.GetInstance().GetGameNo(), Convert.ToInt32(factorForLoadRanking), this);
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical("Box");
		HSPGUI.LabelAndTextField("Score", ref scoreForReport);
		HSPGUI.LabelAndTextField("Factor", ref factorForReport);
		if (HSPGUI.Button("Report\n ranking score"))
		{
			// Score is parsed as a double and factor as an int. Both fields must be non-empty, and
			// string.Empty is passed as the third argument.
			if (!string.IsNullOrEmpty(scoreForReport) && !string.IsNullOrEmpty(factorForReport))
				HSPRanking.ReportRankingScore(Convert.ToDouble(scoreForReport), Convert.ToInt32(factorForReport), string.Empty, this);
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical("Box");
		HSPGUI.LabelAndTextField("Index",ref indexForQueryScore1);
		HSPGUI.LabelAndTextField("Count",ref countForQueryScore1);
		HSPGUI.LabelAndTextField("Is previous?(Y/N)",ref isPrev1);
		if (HSPGUI.Button("Query\n score with all"))
		{
			if (loadedRanking != null)
			{
				if (!string.IsNullOrEmpty(indexForQueryScore1) &&!string.IsNullOrEmpty(countForQueryScore1))
				{
					// Only the exact strings N and Y choose a query; any other text, such as a
					// lowercase y, sends nothing. Both queries use the all scope and the total
					// period.
					if (isPrev1 == "N")
						loadedRanking.QueryScoresByScope(HSPRanking.HSPRankingScope.HSP_RANKINGSCOPE_ALL, HSPRanking.HSPRankingPeriod.HSP_RANKINGPERIOD_TOTAL, Convert.ToInt32(indexForQueryScore1), Convert.ToInt32(countForQueryScore1), this);
					else if (isPrev1 == "Y")
						loadedRanking.QueryPreviousScoresByScope(HSPRanking.HSPRankingScope.HSP_RANKINGSCOPE_ALL, HSPRanking.HSPRankingPeriod.HSP_RANKINGPERIOD_TOTAL, Convert.ToInt32(indexForQueryScore1), Convert.ToInt32(countForQueryScore1), this);
				}
			}
			else
			{
				textString = new StringBuilder("LoadRanking must be called.");
			}
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical("Box");
		HSPGUI.LabelAndTextField("Index",ref indexForQueryScore2);
		HSPGUI.LabelAndTextField("Count",ref countForQueryScore2);
		HSPGUI.LabelAndTextField("Is previous?(Y/N)",ref isPrev2);
		if (HSPGUI.Button("Query score\n with around"))
		{
			if (loadedRanking != null)
			{
				if (!string.IsNullOrEmpty(indexForQueryScore2) &&!string.IsNullOrEmpty(countForQueryScore2))
				{
					// Queries around the member number from HSPCore, with the same N/Y rule as the
					// section above.
					if (isPrev2 == "N")
						loadedRanking.QueryScoresAroundMemberNo (HSPCore.GetInstance().GetMemberNo(), HSPRanking.HSPRankingPeriod.HSP_RANKINGPERIOD_TOTAL, Convert.ToInt32(indexForQueryScore2), Convert.ToInt32(countForQueryScore2), this);
					else if (isPrev2 == "Y")
						loadedRanking.QueryPreviousScoresAroundMemberNo (HSPCore.GetInstance().GetMemberNo(), HSPRanking.HSPRankingPeriod.HSP_RANKINGPERIOD_TOTAL, Convert.ToInt32(indexForQueryScore2), Convert.ToInt32(countForQueryScore2), this);
				}
			}
			else
			{
				textString = new StringBuilder("LoadRanking must be called.");
			}
		}
		GUILayout.EndVertical();

		GUILayout.EndScrollView();

		GUILayout.EndVertical();

		GUILayout.BeginVertical();

		// Same half-width, full-height result area as the payment screen.
		Rect area = GUILayoutUtility.GetRect (Screen.width / 2, Screen.height);
		GUI.TextArea (area, textString.ToString ());

		GUILayout.EndVertical();

		GUILayout.EndHorizontal();

		HSPGUI.RestoreGUI();
	}

	/// <summary>
	/// On success, shows the representative factor and period, then each ranking. Each one is
	/// disposed once its factor, name and unit are read, so unlike OnRankingLoad none is kept.
	/// </summary>
	public void OnRankingsLoad(List<HSPRanking> rankings, int repFactor, HSPRanking.HSPRankingPeriod repPeriod, HSPResult result)
	{
		textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));

		if (result.IsSuccess())
		{
			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Representing ranking factor", repFactor));

			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Representing ranking period", repPeriod));

			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Total count", rankings.Count));

			foreach (HSPRanking ranking in rankings)
			{
				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Factor", ranking.GetFactor()));

				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Name", ranking.GetName()));

				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Unit", ranking.GetUnit()));

				textString.Append("\n");

				ranking.Dispose();
			}
		}
	}

	public void OnRankingReport(HSPResult result)
	{
		textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));
	}

	public void OnRankingLoad(HSPRanking ranking, HSPResult result)
	{
		textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));

		if (result.IsSuccess())
		{
			// Not disposed, because the query buttons later call methods on it.
			loadedRanking = ranking;

			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Factor", ranking.GetFactor()));

			textString.Append (HSPExampleUtil.GetDisplayCallbackResult ("Name", ranking.GetName ()));

			textString.Append (HSPExampleUtil.GetDisplayCallbackResult ("Unit", ranking.GetUnit ()));
		}
	}

	/// <summary>
	/// This overload also receives the caller's own score. myScore is disposed outside the success
	/// check, so it is released on failure too and must be non-null in every case.
	/// </summary>
	public void OnScoresReceive(HSPScore myScore, List<HSPScore> scores, HSPResult result)
	{
		textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));

		if (result.IsSuccess())
		{
			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("My grade", myScore.GetGrade()));

			textString.Append(HSPExampleUtil.GetDisplayCallbackResult("My score", myScore.GetScore()));

			// Each score is disposed right after its grade, score and member number are appended.
			foreach (HSPScore score in scores)
			{
				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Grade", score.GetGrade()));

				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Score", score.GetScore()));

				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Member No", score.GetMemberNo()));

				textString.Append("\n");

				score.Dispose();
			}
		}

		myScore.Dispose();
	}

	/// <summary>
	/// Overload without the caller's own score; the listing and disposal are otherwise the same as
	/// above.
	/// </summary>
	public void OnScoresReceive(List<HSPScore> scores, HSPResult result)
	{
		textString = new StringBuilder(HSPExampleUtil.GetDisplayHSPResult(result));

		if (result.IsSuccess())
		{
			foreach (HSPScore score in scores)
			{
				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Grade", score.GetGrade()));

				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Score", score.GetScore()));

				textString.Append(HSPExampleUtil.GetDisplayCallbackResult("Member No", score.GetMemberNo()));

				textString.Append("\n");

				score.Dispose();
			}
		}
	}
}
