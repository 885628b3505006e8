/*
 * Drives the result screen's score panel. ShowUI resets it for the selected stage and the win or
 * loss. CalcScore plays a sound, takes a snapshot of cleared achievements and missions, and starts
 * the sequence. Update then moves through the steps across frames: user info, the star score on
 * normal stages, the unit slot, an optional level-up popup, and the effect popups. It finishes
 * once no effect popup is open and more than 1.4 seconds have passed, then calls
 * ResultScreen.ShowGainUnitPopup. ShowButton afterward starts a 0.4-second cross-fade from the
 * unit info panel to the button panel.
 */
using UnityEngine;

using System.Collections.Generic;

public class ResultScorePanel : MonoBehaviour 
{
	public EquipUnitSlotBelt unitSlot;
	public ResultUserInfo userInfo;
	public ResultStar starInfo;
	public UILabel helpLabel;

	public UIPanel unitInfoPanel;
	public UIPanel buttonPanel;
	public Transform mainButton;
	public Transform worldMapButton;
	public Transform retryButton;

	public UISprite worldMapBtnImgText;

	public GameObject expBonusMark;

	public UILabel roundLabel;
	public GameObject goldBonusMark;

	/// <summary>
	/// Grows only while no level is loading and the loading screen is hidden; the final step needs
	/// it above 1.4 seconds.
	/// </summary>
	float m_isCalcTimer = 0.0f;
	/// <summary>
	/// Keeps the champion popup from opening again on later frames, because its win and max-round
	/// condition stays true.
	/// </summary>
	bool m_isShowChampionEffect = false;

	/// <summary>
	/// Filled by CalcScore and cleared once their popups are shown, so each popup opens only once
	/// per calculation.
	/// </summary>
	List<Achievement> clearAchievements = new List<Achievement>();
	List<Mission> clearMissionList = new List<Mission>();

	bool m_isShowButton = false;
	float m_isShowButtonTimer = 0.0f;
	/// <summary>
	/// Length of the cross-fade in seconds: the first half fades the unit info out and the second
	/// half fades the buttons in.
	/// </summary>
	float m_isShowButtonTime = 0.4f;

	/// <summary>
	/// mShowLevelupPopup stops the popup from being opened again on later frames. mLevelupCheck
	/// holds back the later steps until the popup's callback runs, or is set at once when there was
	/// no level-up.
	/// </summary>
	bool mShowLevelupPopup = false;
	bool mLevelupCheck = false;



	public bool isShow { get; private set; }
	public bool isCalc { get; private set; }
	public bool isCalcComplete { get; private set; }
	public bool isEFC { get; private set; }
	public bool isNomalStage { get; private set; }

	public void ShowUI()
	{
		gameObject.SetActive(true);

		helpLabel.gameObject.SetActive(false);

		isEFC = Stage.selectStageData.stageType == StageData.StageType.EFC;
		isNomalStage = (!Stage.selectStageData.isEventStage)
			        && Stage.selectStageData.stageType == StageData.StageType.Stage;
		m_isShowChampionEffect = false;
		// The star info is shown and calculated only for non-event stages of type Stage.
		starInfo.gameObject.SetActive(isNomalStage);
		if( isNomalStage )
			starInfo.SetPrevScore(User.myInfo.stage.GetScore(Stage.selectStageData.stageID));
		// The gold bonus mark is hidden only for a won EFC stage.
		goldBonusMark.SetActive(!isEFC || !StageManager.Instance.isWin);

		if(StageManager.Instance.isWin)
		{
			helpLabel.text = Util.GetUTF8Encoding(LangPack.Get("ResultHelpText01"));
		}
		else
		{
			helpLabel.text = Util.GetUTF8Encoding(LangPack.Get("ResultHelpText02"));
		}

		unitSlot.ShowIngameUI();

		userInfo.ShowUI();

		isCalcComplete = false;

		mShowLevelupPopup = false;
		mLevelupCheck = false;

		// Both branches use the same button positions; only the middle button's sprite differs.
		if(isEFC)
		{
			worldMapBtnImgText.spriteName = "btn_efc_ranking";
			
			mainButton.localPosition = new Vector3(-292, -260, 0);
			worldMapButton.localPosition = new Vector3(0, -260, 0);
			retryButton.localPosition = new Vector3(294, -260, 0);
		}
		else
		{
			worldMapBtnImgText.spriteName = "btn_worldmap";

			mainButton.localPosition = new Vector3(-292, -260, 0);
			worldMapButton.localPosition = new Vector3(0, -260, 0);
			retryButton.localPosition = new Vector3(294, -260, 0);
		}

		// The button panel starts transparent and inactive so the fade in Update can reveal it.
		buttonPanel.alpha = 0.0f;
		buttonPanel.gameObject.SetActive(false);

		unitInfoPanel.alpha = 1.0f;
		unitInfoPanel.gameObject.SetActive(true);

		isShow = true;
	}

	public void HideUI()
	{
		gameObject.SetActive(false);

		isShow = false;
	}

	public void CalcScore()
	{
		if( StageManager.Instance.isWin )	SoundManager.instance.PlaySound(SoundManager.SoundType.effect, 
		                                                                     SoundManager.effectSoundName.result_complete.ToString(), false);
		else SoundManager.instance.PlaySound(SoundManager.SoundType.effect, 
		                                     SoundManager.effectSoundName.result_fail.ToString(), false);

		clearAchievements = User.myInfo.GetClearAchievements();
		clearMissionList = User.myInfo.GetClearMissions();

		// Resetting the timer and the completion flag here lets a new call start the sequence
		// again from the first step.
		isCalc = true;
		m_isCalcTimer = 0.0f;
		isCalcComplete = false;
	}

	public void Skip()
	{
		// Skip is passed only to the user info and the unit slot.
		userInfo.Skip();
		unitSlot.Skip();
	}

	void Update()
	{
		if( isCalc )
		{
			// The whole sequence, timer included, pauses during a level load or while the loading
			// screen is shown.
			if( !SceneManager.Instance.isLoadLevel && !SceneManager.Instance.loadingScreen.isShowLoadingScreen )
			{
				m_isCalcTimer += Time.deltaTime;

				// A branch is reached only when every earlier step reports complete, and it calls
				// Calc only while its step is not already calculating, so one step runs at a time.
				if( !userInfo.isComplete )
				{
					if( !userInfo.isCalc )
					{
						userInfo.Calc();
					}
				}
				else if( isNomalStage && !starInfo.isComplete )
				{   // food影響表記
					if( !starInfo.isCalc )
					{
						starInfo.Calc();
					}
				}
				else if( !unitSlot.isComplete )
				{
					if( !unitSlot.isCalc )
					{
						unitSlot.Calc();
					}
				}
				else if(!mLevelupCheck)
				{
					if( !mShowLevelupPopup)
					{
						mShowLevelupPopup = true;

						if( userInfo.levelUpCount > 0 )
						{
							UserLevelupPopup.Show(userInfo.prevUserLevel, userInfo.levelUpCount, ()=>
								                      {
								mLevelupCheck = true;

							});
						}
						else
						{
							mLevelupCheck = true;
						}
					}
				}
				else if( clearAchievements.Count > 0
					|| clearMissionList.Count > 0 
					|| (isEFC && StageManager.Instance.isWin
						&& User.myInfo.stage.isMaxRound && !m_isShowChampionEffect) )
				{
					// The champion popup needs a won EFC stage at the maximum round.
					if(isEFC && StageManager.Instance.isWin && User.myInfo.stage.isMaxRound && !m_isShowChampionEffect)
					{
						m_isShowChampionEffect = true;

						EffectPopup.ShowPopup("champion", LangPack.Get("CompleteEFC"));
					}

					if( clearAchievements.Count > 0 )	EffectPopup.ShowPopup("achievement",LangPack.Get("AchievementClear"));
					if( clearMissionList.Count > 0 )	EffectPopup.ShowPopup("mission_complete", LangPack.Get("MissionClear"));

					// Clearing both lists means this branch is entered again only if the champion
					// condition still holds unshown.
					clearAchievements.Clear();
					clearMissionList.Clear();
				}
				else if( EffectPopup.Instance != null )
				{
				}
				else if(m_isCalcTimer > 1.4f)
				{
					isCalc = false;

					helpLabel.gameObject.SetActive(true);

					isCalcComplete = true;
					ResultScreen.instance.ShowGainUnitPopup();
				}
			}
		}
		else if( m_isShowButton )
		{
			m_isShowButtonTimer += Time.deltaTime;

			// Example: after 0.1 s the rate is 0.25, and sineOut(0.5) drives the fade-out. After
			// 0.3 s the rate is 0.75, and sineOut(0.5) drives the fade-in.
			float rate = Mathf.Min(m_isShowButtonTimer / m_isShowButtonTime, 1.0f);

			if( rate <= 0.5f )
			{
				rate = Ease.sineOut(rate / 0.5f);
				unitInfoPanel.alpha = 1.0f - rate;
				helpLabel.alpha = 1.0f - rate;
			}
			else
			{
				rate = Ease.sineOut((rate - 0.5f) / 0.5f);

				// Each object is toggled only when its state needs changing, so the second half
				// repeats no SetActive calls.
				if( unitInfoPanel.gameObject.activeSelf )
				{
					unitInfoPanel.gameObject.SetActive(false);
				}
				if( helpLabel.gameObject.activeSelf )
				{
					helpLabel.gameObject.SetActive(false);
				}
				if( !buttonPanel.gameObject.activeSelf )
				{
					buttonPanel.gameObject.SetActive(true);
				}

				buttonPanel.alpha = rate;
			}

			// Stopping leaves the button panel active, so later ShowButton calls return early.
			if( m_isShowButtonTimer >= m_isShowButtonTime )
			{
				EndShowButton();
			}
		}
	}

	public void ShowButton()
	{
		// Ignores the call while a fade is running or once the buttons are already visible.
		if( m_isShowButton || buttonPanel.gameObject.activeSelf )
		{
			return;
		}

		m_isShowButtonTimer = 0.0f;
		m_isShowButton = true;
	}	

	public void EndShowButton()
	{
		m_isShowButtonTimer = 0.0f;
		m_isShowButton = false;
	}
}
