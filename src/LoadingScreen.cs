/*
 * Runs the loading screen as a per-frame state machine: CloseScreen arms it, then Update steps
 * from Hide through Close, Process and Open in enum order, each step lasting a timed interval.
 * Close and Open play their animation clips, Process runs the caller's loading callback once, and
 * after Open the screen hides and runs the end callback. A step advances only after its time has
 * passed and the scene manager reports no level load in progress.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
	public Transform 		frontImgTransform;
	public Transform 		backImgTransform;
	public Animation 		loadingAnimation;
	public UICamera			noneEventUICamera;

	public enum LoadingScreenType
	{
		Nomal,
	};
	public LoadingScreenType currentType{ get; private set; }

	public enum LoadingProcessStep
	{
		Hide,
		Close,
		Process,
		Open,
	};
	public LoadingProcessStep currentStep{ get; private set; }
	public LoadingProcessStep nextStep{ get; private set; }

	public bool isShowLoadingScreen{ get; private set; }
	
	float 					m_stepTimer;
	float 					m_stepTime;

	public delegate void LoadingProcess();
	private LoadingProcess m_loadingProcess = null;
	private LoadingProcess m_endProcess = null;

	void Awake()
	{
		currentType = LoadingScreenType.Nomal;
	}

	void Update()
	{
		_UpdateLoadingScreen();
	}

	void _UpdateLoadingScreen()
	{
		if( isShowLoadingScreen == true )
		{
			m_stepTimer += Time.deltaTime;

			switch (currentType) {
			case LoadingScreenType.Nomal:
				_UpdateNomalLoadingScreen ();
				break;
			}

			// Both the timer and the level-load flag must allow it, so the screen stays in its
			// current step while a level is loading.
			if( m_stepTimer > m_stepTime && SceneManager.Instance.isLoadLevel == false )
				NextStep ();
		}
	}

	void _UpdateNomalLoadingScreen()
	{
		if( currentStep != nextStep )
		{
			currentStep = nextStep;
			m_stepTimer = 0f;

			switch (currentStep) {
			case LoadingProcessStep.Close:
				loadingAnimation.Play ("LoadIngScreenClose_0");
				// The extra 0.1 seconds lets the clip finish before the step may end.
				m_stepTime = loadingAnimation.GetClip ("LoadIngScreenClose_0").length + 0.1f;
				break;
			case LoadingProcessStep.Process:
				procress ();
				m_stepTime = 0.5f;
				break;
			case LoadingProcessStep.Open:
				loadingAnimation.Play ("LoadIngScreenOpen_0");
				m_stepTime = loadingAnimation.GetClip ("LoadIngScreenOpen_0").length + 0.1f;
				break;
			}
		}
	}

	public void NextStep()
	{
		if( currentStep == LoadingProcessStep.Open )
		{
			HideScreen ();
		}
		else
		{
			// This relies on enum order: Close (1) becomes Process (2), then Open (3). The new
			// step takes effect on the next update, when it differs from currentStep.
			nextStep = (LoadingProcessStep)((int)currentStep + 1);
		}
	}

	public void CloseScreen( LoadingScreenType screenType = LoadingScreenType.Nomal, LoadingProcess loadingProcess = null, LoadingProcess endProcess = null )
	{
		// A second call while the screen is showing is ignored, so the first call's callbacks are
		// kept.
		if( isShowLoadingScreen == true ){
			return;
		}

		isShowLoadingScreen = true;

		currentType = screenType;
		m_loadingProcess = loadingProcess;
		m_endProcess = endProcess;

		nextStep = LoadingProcessStep.Close;
	}

	public void procress()
	{
		if(m_loadingProcess != null)
			m_loadingProcess();

		m_loadingProcess = null;
	}

	public void HideScreen()
	{
		isShowLoadingScreen = false;

		if(m_endProcess != null)
		{
			m_endProcess();
			m_endProcess = null;
		}

		currentStep = LoadingProcessStep.Hide;

		// 사용은 하지 않는데 혹시 모르니 `일단 먼 곳으로 빼놓는다.
		frontImgTransform.localPosition = new Vector3 (0, 9999, 0);
		backImgTransform.localPosition = new Vector3 (0, 9999, 0);
	}

	public void PlaySound()
	{
		SoundManager.instance.PlaySound( SoundManager.SoundType.effect, SoundManager.effectSoundName.door.ToString(), false );
	}
}
