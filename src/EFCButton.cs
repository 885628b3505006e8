/*
 * Shows the EFC button as locked or unlocked by the player's cleared stage, with 25 as the
 * threshold. On click it either opens EFC or plays a button sound and shows a lock popup. ShowUI
 * and RefreshUI do the same work.
 */
using UnityEngine;


public class EFCButton : MonoBehaviour {

    public GameObject lockIcon;
    public GameObject nomalIcon;
    /// <summary>
    /// Last cleared stage seen, shared by every button. The unlock popup appears only if it was
    /// below 25 and the stage is now 25 or more. For example, 20 stored and 25 cleared shows the
    /// popup once, then 25 is stored. Starting at 25 means no popup until a lower stage has been
    /// recorded.
    /// </summary>
    public static int userClearStage = 25; 
    public void ShowUI() {
        if (User.myInfo != null && User.myInfo.stage.clearStageId >= 25) {
            lockIcon.SetActive(false);
            nomalIcon.SetActive(true);

            if (userClearStage < 25)
            {
                InfoPopup.ShowMessagePopup(LangPack.Get("EFC_OPEN_TITLE"), LangPack.Get("EFC_OPEN"));
            }
        } else {
            lockIcon.SetActive(true);
            nomalIcon.SetActive(false);
        }
        if (User.myInfo != null)
            userClearStage = User.myInfo.stage.clearStageId;
    }

    public void RefreshUI()
    {
        if (User.myInfo != null && User.myInfo.stage.clearStageId >= 25)
        {
            lockIcon.SetActive(false);
            nomalIcon.SetActive(true);

            if (userClearStage < 25)
            {
                InfoPopup.ShowMessagePopup(LangPack.Get("EFC_OPEN_TITLE"), LangPack.Get("EFC_OPEN"));
            }
        }
        else
        {
            lockIcon.SetActive(true);
            nomalIcon.SetActive(false);
        }
        if (User.myInfo != null)
            userClearStage = User.myInfo.stage.clearStageId;
    }

    public void OnClickBtn() {
        if (User.myInfo != null && User.myInfo.stage.clearStageId >= 25) {
            UIMessageManager.SendUIMessage(UIMessageID.ShowEFC);
        } else {
            //음원 출력
            SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString());
            InfoPopup.ShowMessagePopup(LangPack.Get("EFC_LOCK_TITLE"), LangPack.Get("EFC_LOCK"));
        }
    }

}
