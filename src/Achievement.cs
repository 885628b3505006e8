/*
 * Holds one user's progress on one achievement type, loaded from server JSON and kept in
 * CSecureVar wrappers. The per-grade targets and rewards come from the static AchievementTable,
 * looked up by the achievement type. Init sets every field, using defaults for missing keys, while
 * Update overwrites only the keys present. AsseptReward posts the type and grade to the accept
 * endpoint. On success it logs the claim, refreshes the cleared achievements on User.myInfo and
 * calls the callback. On a server-side failure it shows the first error message and calls the
 * callback. On a non-Ok HTTP status it shows ConnectErrorPopup and does not call the callback.
 */
using System.Collections.Generic;
using System.Text;

using CytaVan;

using Define;
using AssetBundles;
using UnityEngine;

public class Achievement : Entity
{
	protected CSecureVar<int> se_achievementId = new CSecureVar<int>();
	protected CSecureVar<int> se_grade = new CSecureVar<int>();
	protected CSecureVar<int> se_currentValue = new CSecureVar<int>();
	protected CSecureVar<int> se_acceptReward = new CSecureVar<int>();
	protected CSecureVar<int> se_clear = new CSecureVar<int>();

	/// <summary>
	/// Passes null to the base constructor so Entity skips Init, and Init then runs here only when
	/// data is given.
	/// </summary>
	public Achievement(JSONObject data = null)
		: base(null)
	{
		if (data != null)
		{
			Init(data);
		}
	}

	public AchievementData.AchievementType achievementId
	{
		get { return (AchievementData.AchievementType)se_achievementId.Get(); }
		protected set { se_achievementId.Set((int)value); }
	}

	public AchievementData achievementData
	{
		get
		{
			// Returns null for a type missing from the table; targetValue and rewardValue turn
			// that null into 0.
			if (!AchievementTable.itemDataList.ContainsKey(achievementId))
			{
				return null;
			}
			
			return AchievementTable.itemDataList[achievementId];
		}
	}

	public int grade
	{
		get { return se_grade.Get(); }
		protected set { se_grade.Set(value); }
	}

	public int currentValue
	{
		get { return se_currentValue.Get(); }
		protected set { se_currentValue.Set(value); }
	}

	public int targetValue
	{
		get
		{
			if (achievementData == null)
			{
				return 0;
			}
			
			return achievementData.targetValues(grade);
		}
	}

	/// <summary>
	/// Sums the targets of grades 0 through the current grade inclusive, capped at
	/// rewardValues.Length entries. For example, grade 2 with 5 tiers gives
	/// targetValues(0)+targetValues(1)+targetValues(2), and a negative grade gives 0. This requires
	/// achievementData to be non-null.
	/// </summary>
	public int totalTargetValue()
	{
		int totalValue = 0;

		for (int i = 0; i < achievementData.rewardValues.Length; i++)
		{
			if (grade < 0 || grade < i)
			{
				break;
			}

			totalValue += achievementData.targetValues(i);
		}

		return totalValue;
	}

	public int rewardValue
	{
		get
		{
			// A grade outside 0..Length-1 yields 0, so a grade past the last tier has no reward.
			if (achievementData == null || achievementData.rewardValues.Length <= grade || grade < 0)
			{
				return 0;
			}

			return achievementData.rewardValues[grade];
		}
	}

	public bool acceptReward
	{
		get { return se_acceptReward.Get() == 1; }
		protected set { se_acceptReward.Set(value ? 1 : 0); }
	}

	public bool clear
	{
		get { return se_clear.Get() == 1; }
		set { se_clear.Set(value ? 1 : 0); }
	}

	public override void Init(JSONObject data)
	{
		this.id = data.GetInt("id",-1);
		this.achievementId = Util.Parse<AchievementData.AchievementType>(data.GetString("type", "UnitMix"));
		this.grade = data.GetInt("grade",0);
		this.currentValue = data.GetInt("currentValue",0);

		// acceptReward turns true once the grade reaches the tier count, and the count is taken as
		// 5 when no table entry exists. With 5 tiers, grade 5 gives true and grade 4 gives false.
		int maxRewardCount = achievementData != null ? achievementData.rewardValues.Length : 5;
		this.acceptReward = this.grade >= maxRewardCount;
		this.clear = false;
	}
	
	public override void Update(JSONObject data)
	{
		// The grade is saved before it is overwritten, so that clear is reset only when the grade
		// actually changes.
		int oldGrade = this.grade;

		if (data.Get("id") != null)
		{
			this.id = data.GetInt("id");
		}

		if (data.Get("type") != null)
		{
			this.achievementId =  Util.Parse<AchievementData.AchievementType>(data.GetString("type"));
		}

		if (data.Get("grade") != null)
		{
			this.grade = data.GetInt("grade");
		}

		if (data.Get("currentValue") != null)
		{
			this.currentValue = data.GetInt("currentValue");
		}

		int maxRewardCount = achievementData != null ? achievementData.rewardValues.Length : 5;
		this.acceptReward = this.grade >= maxRewardCount;

        if (oldGrade != this.grade)
        {
            this.clear = false;
        }
	}

	public static void AsseptReward(Achievement achievement, JSON.CallbackJSON callBack = null)
	{
		List<Dictionary<string, object>> reqs = new List<Dictionary<string, object>>();
		
		// Asks the server to return the user's id, wealth, userAchievements and hasUnits together
		// with the response.
		reqs.Add(Util.CreateEntityReq("user", -1, new object[] { "id", "wealth", "userAchievements", "hasUnits" }));

		JSON.post(Config.URL_ACHIEVEMENT_ACCEPT, new Dictionary<string, object>
		{
			{ "type", achievement.achievementId.ToString() },
			{ "grade", achievement.grade },
            { "entities", reqs },
        }, 
		(HttpManager.HttpStatus httpStatus, JSONObject data)=>
		{
			if(httpStatus == HttpManager.HttpStatus.Ok)
			{
		        bool success = data.GetBoolean("success");
				int status = data.GetInt("status");

                if (success)
                {
                    SendLog.Send(SendLog.LogType.GetAchievements, new Dictionary<string, string>()
                                 {
                                     { "achievementType", achievement.achievementId.ToString() },
                                     { "achievementGrade", achievement.grade.ToString() }
                                 });

                    if (User.myInfo != null)
                    {
                        User.myInfo.GetClearAchievements();
                    }

                    if (callBack != null)
                    {
                        callBack.Invoke(httpStatus, data);
                    }
                }
                else
                {
                    string errorMessage = string.Empty;

                    // The error can be an object or a list; only the first list entry's message is
                    // used, and the message stays empty if neither is present.
                    if (data.GetJSONObject("error") != null)
                    {
                        errorMessage = data.GetJSONObject("error").GetString("message");
                    }
                    else if (data.GetJSONList("error") != null)
                    {
                        List<JSONObject> jsonList = data.GetJSONList("error");

						if (jsonList.Count > 0)
						{
							errorMessage = jsonList[0].GetString("message");
						}
                    }

					InfoPopup.ShowWarningPopup(errorMessage, true);

					if (callBack != null)
					{
						callBack.Invoke(httpStatus, data);
					}
                }
			}
			else
			{
				ConnectErrorPopup.Show();
			}
		},
		Aes.Type.Default);
	}
}
