/*
 * Fills and toggles the pause panel and routes its buttons. ShowUI picks the stage title by stage
 * type and shows the description. The buttons send UI messages through UIMessageManager and play
 * the button sound.
 */
using UnityEngine;
using BestHTTP;

public class PauseScreen : MonoBehaviour
{
    public UILabel stageNameLabel;
    public UILabel stageClearLabel;

    public void ShowUI()
    {
        gameObject.SetActive(true);

		// Normal event stages and non-EFC other types use the stage name directly. Normal and EFC
		// stages format a localized title with the stage number, and only the normal one goes
		// through Util.GetUTF16Encoding.
		if(Stage.selectStageData.stageType == StageData.StageType.NORMAL)
		{
			if(Stage.selectStageData.isEventStage)
			{
				stageNameLabel.text = Stage.selectStageData.name;
			}

			else
			{
				stageNameLabel.text = Util.GetUTF16Encoding(string.Format(LangPack.Get("StageTitle_1"), Stage.selectStageData.stageNumber));	
			}
		}

		else if(Stage.selectStageData.stageType == StageData.StageType.EFC)
		{
			stageNameLabel.text = string.Format(LangPack.Get("StageTitle_1_EFC"), Stage.selectStageData.stageNumber);
		}

		else
		{
			stageNameLabel.text = Stage.selectStageData.name;
		}

        // Applied after every branch, so all titles display in upper case.
        stageNameLabel.text = stageNameLabel.text.ToUpper();
        stageClearLabel.text = Util.GetUTF16Encoding(string.Format("{0}", Stage.selectStageData.descript));
    }

    public void HideUI()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 계속 하기 버튼
    /// ingame 상태로 복귀
    /// </summary>
    public void OnClickResume()
    {
        UIMessageManager.SendUIMessage(UIMessageID.OnClickPause);

        SoundManager.instance.PlayUISound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString());
    }

    /// <summary>
    /// 나가기 버튼
    /// </summary>
    public void ONClickExit()
    {
        // Cleared before the exit message is sent.
        Synopsys.showSynopsys = false;

        UIMessageManager.SendUIMessage(UIMessageID.OnClickExit);

        SoundManager.instance.PlayUISound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString());
    }

    public void OnClickHelp()
    {
        // The Play state and the unpaused UI are set before the tutorial opens. When the
        // tutorial's callback runs, it sends OnClickPause, the same message the resume button
        // sends.
        StageManager.Instance.ChangeStageState(StageManager.StageState.Play);
        IngameUIManager.Instance.SetPause(false);

        TutorialScreen.ShowTutorial(TutorialScreen.TutorialType.IngameTutorial, IngameUIManager.Instance.uiCamera.transform, true, ()=>
        {
            UIMessageManager.SendUIMessage(UIMessageID.OnClickPause);
        }
        );

        SoundManager.instance.PlayUISound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString());
    }
}
