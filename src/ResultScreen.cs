/*
 * Runs the result screen as two states, the score panel and the slot machine panel, with an
 * animated switch between them. SetUI resets the screen to the score panel. CalcResult stores the
 * slot info and the gained unit; a coroutine then waits until m_isShowTimer reaches 0.4 seconds
 * before starting the score calculation. OnClickResultPanel skips the calculation while it runs.
 * Afterward it opens the slot machine on a win with slot info, or shows the buttons otherwise.
 * ChangeScreenState starts a one-second transition in Update that slides movePanel down, swaps the
 * state, slides it back and starts the slot.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
public class ResultScreen : MonoBehaviour
{
	public enum ResultScreenState
	{
		ScorePanel,
		MachinePanel,
	}

	/// <summary>
	/// Set in Awake and cleared in OnDestroy; ResultScorePanel reaches this screen through it.
	/// </summary>
	static ResultScreen s_instance = null;
	
	public Transform	movePanel;
	public ResultScorePanel resultScorePanel;
	
	public SlotMachinePanel slotMachinePanel;
	public GameObject leverObject;

	public UISprite titleObj;

	ResultScreenState m_state;
	ResultScreenState m_nextState;

	bool m_isShow;

	/// <summary>
	/// Grows only while the loading screen shows and the calculation has not started; delayCalc
	/// waits for it to pass 0.4.
	/// </summary>
	float m_isShowTimer = 0.0f;

	bool m_isChangeState;
	float m_isChangeStateTimer = 0.0f;
	float m_isChangeStateTime = 1.0f;

	List<SlotInfo> m_slotIdList = null;

	bool m_isCalc = false;
	/// <summary>
	/// A value of -1 means no unit was gained, and ShowGainUnitPopup then does nothing.
	/// </summary>
	int m_gainUnitId = -1;

	public static ResultScreen instance
	{
		get{ return s_instance; }
	}

	public bool isEFC { get; private set; }
	
	void Awake()
	{
		s_instance = this;
	}

	void OnDestroy()
	{
		s_instance = null;
	}

	// Use this for initialization
	void Start () 
	{
		leverObject.SetActive(false);
	}

	public void SetUI()
	{
		isEFC = Stage.selectStageData.stageType == StageData.StageType.EFC;

		m_nextState = ResultScreenState.ScorePanel;
		SetScreenState(ResultScreenState.ScorePanel);
		
		m_isChangeState = false;
		
		m_isShow = true;
		m_gainUnitId = -1;
		
		m_isShowTimer = 0.0f;
		
		m_isCalc = false;
	}
	
	public void ShowUI()
	{
		gameObject.SetActive(true);
	}

	public void HideUI()
	{
		gameObject.SetActive(false);
		
		m_isShow = false;
	}

	public void CalcResult(List<SlotInfo> slotIdList, int targetSlot, int gainUnitId = -1)
	{
		m_slotIdList = slotIdList;
		// The slot machine gets its slots only on a win with a non-null list.
		if( StageManager.Instance.isWin && m_slotIdList != null )
		{
			slotMachinePanel.SetSlotInfo(m_slotIdList.ToArray(), targetSlot);
		}
		
		m_gainUnitId = gainUnitId;

		lock( this )
		{
			// The coroutine is started only if no earlier run has yet reached CalcScore.
			if( !m_isCalc )
			{
				StartCoroutine("delayCalc");
			}
		}
	}

	IEnumerator delayCalc()
	{
		while( m_isShowTimer < 0.4f )
		{
			yield return null;
		}

		resultScorePanel.CalcScore();
		m_isCalc = true;
	}

	public void ShowGainUnitPopup()
	{
		// With no gained unit, the slot machine is reached only by clicking the result panel.
		if( m_gainUnitId != -1 ) 
		{
			SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, 
			                                SoundManager.ingameSoundName.mission_complete.ToString(), false);

			string popupSe = String.Empty;
			popupSe = Util.GetUTF16Encoding(LangPack.Get("BonusMissionText"));
			FullScreenPopup.ShowUnitInfoPopup("bonus_success", "tn_bonus_ok", popupSe, UnitTable.GetUnitData(m_gainUnitId), 
			                                  () => 
			                                  {
				// Closing the unit popup moves on to the slot machine.
				ShowSlotMachine();
			}, transform);
		}
	}

	public void OnClickResultPanel()
	{
		if( resultScorePanel.isCalcComplete )
		{
			if( StageManager.Instance.isWin && m_slotIdList != null ) 
			{
				ShowSlotMachine();
			}
			else
			{
				resultScorePanel.ShowButton();
			}
		}
		else if( resultScorePanel.isCalc )
		{
			resultScorePanel.Skip();
		}
	}

	public void ShowSlotMachine()
	{
		// Ignores repeat requests once the machine panel is shown or is already the transition
		// target.
		if( m_state == ResultScreenState.MachinePanel 
			|| m_nextState == ResultScreenState.MachinePanel )
		{
			return;
		}

		SoundManager.instance.PlaySound(SoundManager.SoundType.effect, 
		                                SoundManager.effectSoundName.btn_main.ToString(), false);
		ChangeScreenState(ResultScreenState.MachinePanel);
	}

	public void ChangeScreenState(ResultScreenState state)
	{
		m_isChangeState = true;
		m_nextState = state;
		m_isChangeStateTimer = 0.0f;
	}

	/// <summary>
	/// Swaps panels and the title at once, with no animation; the animated route is
	/// ChangeScreenState.
	/// </summary>
	public void SetScreenState(ResultScreenState state)
	{
		switch( state )
		{
		case ResultScreenState.ScorePanel:
			if( StageManager.Instance.isWin )
			{
				titleObj.spriteName = isEFC ? "text_roundclear" : "text_complete";
			}
			else
			{
				titleObj.spriteName = isEFC ? "text_roundfail" : "text_fail";
			}
			resultScorePanel.ShowUI();
			leverObject.SetActive(false);
			slotMachinePanel.HideUI();
			break;
		case ResultScreenState.MachinePanel:
			titleObj.spriteName = "text_slotmachine";
			resultScorePanel.HideUI();
			leverObject.SetActive(true);
			slotMachinePanel.ShowUI();
			break;
		}
		
		titleObj.MakePixelPerfect();

		m_state = state;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Counts time only while the loading screen is visible.
		if( !m_isCalc && SceneManager.Instance.loadingScreen.isShowLoadingScreen )
		{
			m_isShowTimer += Time.deltaTime;
		}

		if( m_isChangeState )
		{
			m_isChangeStateTimer += Time.deltaTime;
			
			// Example: at 0.2 s the rate is 0.2, and sineOut(0.5) drives the slide down. At 0.5 s
			// the panel holds at -362. At 0.8 s, sineOut(0.5) drives it back up.
			float rate = Mathf.Min(m_isChangeStateTimer / m_isChangeStateTime, 1.0f);
			
			if( rate >= 1.0f )
			{
				m_isChangeState = false;
				slotMachinePanel.StartSlot(-2);//なにもないときはフィーバー
			}
			
			// The state is swapped while the panel is held down, and only once, because m_state
			// then equals m_nextState.
			if( rate > 0.4f && m_state != m_nextState )
			{
				SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.door.ToString(), false);
				SetScreenState(m_nextState);
			}
			
			if( rate <= 0.4f )
			{
				rate = Ease.sineOut(rate / 0.4f);
				rate = Mathf.Min(rate, 1.0f);
				movePanel.localPosition = Vector3.Lerp(Vector3.zero, new Vector3(0.0f, -362.0f - 0.0f, 0.0f), rate);
			}
			else if( rate < 0.6f)
			{
				movePanel.localPosition = new Vector3(0.0f, -362.0f - 0.0f, 0.0f);
			}
			else
			{
				rate = Ease.sineOut((rate - 0.6f) / 0.4f);
				movePanel.localPosition = Vector3.Lerp(new Vector3(0.0f, -362.0f - 0.0f, 0.0f), Vector3.zero, rate);
			}
		}
	}
}
