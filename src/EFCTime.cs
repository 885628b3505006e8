/*
 * Init writes the uppercased localized round caption, then the round number; each frame Update
 * copies the active player base camp's timer into timerUI.
 */
using UnityEngine;

public class EFCTime : MonoBehaviour {

    public UILabel roundLabel;
    public TimerUI timerUI;

    public void Init(int round)
    {
        roundLabel.text = string.Format("{1} : {0}", round, LangPack.Get("Player_ClearRound").ToUpper());
    }

    public void Update() {
        if (ObjectManager.Instance.playerBaseCamp != null && ObjectManager.Instance.playerBaseCamp.isActive)
        {
            timerUI.setTimerUI(ObjectManager.Instance.playerBaseCamp.activeTimer);
        }
    }
}
