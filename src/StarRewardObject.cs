/*
 * Represents one row of the star reward list. setLoad reads the player's star achievement and
 * total star score to fill in the progress text, the reward unit icon and the button states.
 * OnClickAccept asks Achievement to grant the reward for the current grade and then refreshes the
 * lobby UI.
 */
using UnityEngine;

public class StarRewardObject : ListObjectBase
{
    public UILabel progressLabel;

	public CollectUnitItemObject unitIcon;

    public GameObject acceptBtn;

    public GameObject completeIcon;

    StarAchievementData starAchievementData
    {
        get { return (StarAchievementData)data; }
    }

    public override void setLoad()
    {
        Achievement starAchievement = User.myInfo.achievements[AchievementData.AchievementType.Star];

		// The score is capped at the target, so 57 stars against a target of 40 are shown as 40 of
		// 40.
		progressLabel.text = string.Format(LangPack.Get("StarScoreText"), Mathf.Min(User.myInfo.stage.GetStarScore(), starAchievementData.targetValue), starAchievementData.targetValue);
		unitIcon.SetUnitItem(null, UnitTable.GetUnitData(starAchievementData.rewardValue));
        // A row can be claimed only when its index equals the current grade and the score has
        // reached its target. Rows below the grade show completeIcon instead, and rows above it
        // show neither.
        acceptBtn.SetActive(starAchievementData.index == starAchievement.grade && !(User.myInfo.stage.GetStarScore() < starAchievementData.targetValue));
        completeIcon.SetActive(starAchievementData.index < starAchievement.grade);
    }

    public void OnClickAccept()
    {
		SoundManager.instance.PlayUISound(SoundManager.SoundType.effect,
		                                  SoundManager.effectSoundName.btn_main.ToString(), false);

        Achievement.AsseptReward(User.myInfo.achievements[AchievementData.AchievementType.Star], (status, result) =>
        {
            bool success = result.GetBoolean("success");
            int code = result.GetInt("status");
            
            if (success == true)
            {
				SoundManager.instance.PlayUISound(SoundManager.SoundType.effect,
				                                  SoundManager.effectSoundName.slotmachine_lever.ToString(), false);
            }

            // This runs after every response, whether or not success was reported.
            LobbyUIManager.Instance.Refresh();
        });
    }
}
