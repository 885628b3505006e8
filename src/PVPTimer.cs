/*
 * Shows the stage's remaining clear time as minutes, seconds and a two-digit fraction on three
 * labels. Init draws the full limit and subscribes UpdateTime to StageManager once. Each Play
 * update then subtracts the player base camp's active time and, when nothing is left, asks
 * ObjectManager to check the capture win.
 */
using UnityEngine;
using BestHTTP;

public class PVPTimer : MonoBehaviour {

    public UILabel minuteLabel;
    public UILabel secondLabel;
    public UILabel nsLabel;

    bool mInited = false;

    public void Init()
    {
        float clearLimitSecond = Stage.selectStageData.clearLimitSecond;

        int minute = Mathf.FloorToInt(clearLimitSecond / 60f);
        int second = Mathf.FloorToInt(clearLimitSecond % 60f);
        // The fractional part in hundredths is scaled by 0.6 into 0–59. Example: 90.5 s gives
        // minute 1, second 30, and 50 hundredths times 0.6 = 30.
        int nSecond = Mathf.FloorToInt((clearLimitSecond * 100f) % 100f * 0.6f);

        minuteLabel.text = string.Format("{0:00}", minute);
        secondLabel.text = string.Format("{0:00}", second);
        nsLabel.text = string.Format("{0:00}", nSecond);

        // Prevents a second subscription when Init is called again; the labels are still redrawn.
        if (!mInited)
        {
            StageManager.Instance.onUpdateState += UpdateTime;
            mInited = true;
        }
    }

    public void UpdateTime(StageManager.StageState state)
    {
        if (state == StageManager.StageState.Play)
        {
            // Clamped at 0 so the labels never show negative time.
            float clearLimitSecond = Mathf.Max(Stage.selectStageData.clearLimitSecond - ObjectManager.Instance.playerBaseCamp.activeTimer, 0f);

            int minute = Mathf.FloorToInt(clearLimitSecond / 60f);
            int second = Mathf.FloorToInt(clearLimitSecond % 60f);
            int nSecond = Mathf.FloorToInt((clearLimitSecond * 100f) % 100f * 0.6f);

            minuteLabel.text = string.Format("{0:00}", minute);
            secondLabel.text = string.Format("{0:00}", second);
            nsLabel.text = string.Format("{0:00}", nSecond);

            //클리어 시간이 되면
            if (clearLimitSecond <= 0f)
            {
                // Called on every Play update once the remaining time is 0, not only on the first.
                ObjectManager.Instance.CheckCaptureWin(true);
            }
        }
    }
}
