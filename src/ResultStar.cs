/*
 * Animates the result screen's stars from a previous stage score up to the new one. SetPrevScore
 * must run first to record the old stage and total scores and draw the starting stars. Calc then
 * reads the new score and, if it differs, starts Update. Update steps through the extra stars at
 * about three per second while updating the total label.
 */
using UnityEngine;

public class ResultStar : MonoBehaviour {

    public Spine.Unity.SkeletonAnimation[] stars;

    private bool m_isCalc = false;
    public bool isCalc { get { return m_isCalc; } }

    private bool m_isComplete = false;
    public bool isComplete { get { return m_isComplete; } }

    int prevScore;
    int currentScore;

    int prevTotalScore;
    int currentTotalScore;

    public UILabel scoreLabel;

    public void SetPrevScore(int score)
    {
        // Clamped so it can index the star array; stars must hold at least three entries.
        prevScore = Mathf.Clamp(score, 0, 3);
        prevTotalScore = User.myInfo.stage.GetStarScore();

        // The total is capped at the star achievement's target value.
        scoreLabel.text = string.Format(LangPack.Get("StarScoreText"), Mathf.Min(prevTotalScore, User.myInfo.achievements[AchievementData.AchievementType.Star].targetValue), User.myInfo.achievements[AchievementData.AchievementType.Star].targetValue);

        for (int i = 0; i < prevScore; ++i)
        {
            stars[i].state.SetAnimation(0, "default_star", false);
        }

        for (int i = prevScore; i < stars.Length; ++i)
        {
            stars[i].state.SetAnimation(0, "default", false);
        }
    }

    public void Calc()
    {
        if (m_isCalc == false)
        {
            m_isComplete = false;
            currentTotalScore = User.myInfo.stage.GetStarScore();

            currentScore = User.myInfo.stage.GetScore(Stage.selectStageData.stageID);
            
            // Equal scores finish at once with no animation. A lower new score also finishes on
            // the first Update, since calcValue then already exceeds endStep.
            if (prevScore == currentScore)
            {
                m_isComplete = true;
            }
            else
            {
                endStep = Mathf.Clamp(currentScore, 0, 3);

                currentStep = prevScore;

                calcTimer = 0f;
                // m_isCalc stays true afterwards, so later Calc calls do nothing.
                m_isCalc = true;
            }
        }
    }

    float calcTimer = 0f;
    float labelUpdateTimer = 0f;

    int endStep = 0;
    int currentStep = 0;
    bool updateLabel;

    void Update()
    {
        if (m_isCalc == true && m_isComplete == false)
        {
            // Tripled so that one more star is reached every third of a second.
            calcTimer += (Time.deltaTime * 3f);

            // Trace with prevScore 1 and endStep 3: at calcTimer 1 the value becomes 2 and
            // stars[1] plays; at 3 it becomes 3 and stars[2] plays; at 4 it exceeds 3 and the run
            // completes.
            int calcValue = Mathf.FloorToInt(calcTimer) + prevScore;

            //★ 갱신 완료
            if (calcValue > endStep)
            {
                // The total shown is the old total plus the stars gained, not a freshly read
                // total.
                scoreLabel.text = string.Format(LangPack.Get("StarScoreText"), Mathf.Min(prevTotalScore + (currentStep - prevScore), User.myInfo.achievements[AchievementData.AchievementType.Star].targetValue), User.myInfo.achievements[AchievementData.AchievementType.Star].targetValue);

                m_isComplete = true;
            }
            //다음 step 완료
            else if (currentStep != calcValue)
            {
                // The star at the old step is animated, so stars prevScore through endStep − 1
                // light in turn.
                stars[currentStep].state.SetAnimation(0, "star", false);
                currentStep = calcValue;

                SoundManager.instance.PlayUISound(SoundManager.SoundType.effect, SoundManager.effectSoundName.get_star.ToString());

                labelUpdateTimer = 0;
                updateLabel = true;
            }
            //라벨 갱신
            else if (updateLabel)
            {
                labelUpdateTimer += Time.deltaTime;

                // The label lags each new star by 0.3 s; a further step arriving earlier restarts
                // the wait.
                if (labelUpdateTimer > 0.3f)
                {
                    scoreLabel.text = string.Format(LangPack.Get("StarScoreText"), Mathf.Min(prevTotalScore + (currentStep - prevScore), User.myInfo.achievements[AchievementData.AchievementType.Star].targetValue), User.myInfo.achievements[AchievementData.AchievementType.Star].targetValue);

                    labelUpdateTimer = 0;
                    updateLabel = false;
                }
            }
        }
    }
}
