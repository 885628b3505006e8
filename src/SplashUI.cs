using UnityEngine;

public class SplashUI : MonoBehaviour {

	public UIRoot uiRoot;				//하나의 ugui 루트

	public Camera uiCamera;				

	public Animation splashAnimation;	//스플래쉬 애니메이션(임시...)

	public float ManualHeight = 640.0f;	//높이 기본값 (16:9)
	public float ManualWidth = 1136.0f;	//너비 기본값 

	public UITexture logo_1;			//첫번째 이펙트 로고
	public UITexture logo_2;			//두번째 이펙트 로고

	public UITexture bg_1;				//첫번째 배경
	public UITexture bg_2;				//두번째 배경

	float animationTImer;				//애니메이션 타이머
	float animationEndTIme = 0.5f;		//애니메이션 타임

	UITexture logo;						//로고 이펙트들을 넣을 변수
	private bool isStart;				//어플리케이션 실행 여부 판단 변수

	/// <summary>
	/// 스플래쉬 카메라 이펙트 단계 넘버
	/// </summary>
	animationStep mStep = animationStep.None;
    public enum animationStep
    {
        None = 0,			//생성상태
        BG_1_Show,			//배경 1 보여주기
        Logo_1_ShowAndHide,	//로고 1 연출
        BG_1_HideAndBG_2_Show,	//배경 1 숨기기, 배경 2 보여주기
        Logo_2_ShowAndHide,	//로고 2 연출
        End					//끝났을 때
	} 

	void Awake () {//모든 오브젝트 초기화 전에 최초로 실행되는 함수

		//변수 초기화
		float manualHeightWeight = 0f;
		float manualWidthWeight = 0f;
		float wScale = 1f;
		float hScale = 1f;

        //현재 디바이스의 화면비가 기준 화면비보다 좁으면
		if ((float)Screen.width / (float)Screen.height < ManualWidth / ManualHeight)
        {
            hScale = Mathf.RoundToInt( Screen.width * (ManualHeight / ManualWidth ) / Screen.height * 1000f ) / 1000f;
			manualWidthWeight = (1.0f - hScale) / 2f;
		}
		else
        {
            wScale = Mathf.RoundToInt( Screen.height * (ManualWidth / ManualHeight) / Screen.width * 1000f ) / 1000f;
			manualHeightWeight = (1.0f - wScale) / 2f;
        }

		// manualHeight = max(640, 1136*h/w), keeping the 1136 width visible. Example: 1024x768
		// gives 852; 1920x1080 gives 639, so 640.
		uiRoot.manualHeight = Mathf.FloorToInt( Mathf.Max(ManualHeight, ManualHeight * (ManualWidth / (Screen.width * (ManualHeight / Screen.height)))));
    }

	// Use this for initialization
	public void Start () {
		isStart = true;
		SetStep(animationStep.BG_1_Show);
	}

	void SetStep(animationStep step)
	{
		mStep = step;
		animationTImer = 0f;

		switch(mStep)
		{
		case animationStep.BG_1_Show:
			animationEndTIme = 0.5f;
			logo_1.alpha = 0f;
			logo_2.alpha = 0f;
			bg_1.alpha = 0f;
			bg_2.alpha = 0f;
			
			break;
		case animationStep.Logo_1_ShowAndHide:
			animationEndTIme = 2f;
			logo_1.alpha = 0f;
			logo = logo_1;
			bg_1.alpha = 1f;
			break;
		case animationStep.BG_1_HideAndBG_2_Show:
			animationEndTIme = 0.5f;
			bg_1.alpha = 1f;
			bg_2.alpha = 0f;
			break;
		case animationStep.Logo_2_ShowAndHide:
			animationEndTIme = 2f;
			logo_2.alpha = 0f;
			logo = logo_2;
			bg_1.alpha = 0f;
			bg_2.alpha = 1f;
			break;
		case animationStep.End:
			isStart = false;
			// 로비로 이동
			GoToLobby();
			break;
		}
	}

	void SetNextStep()
	{
		// Advances by enum order, so the step values must stay in display order; reaching End
		// loads the lobby.
		SetStep(mStep + 1);
	}

	public void GoToLobby()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Lobby");
	}

	public void Update()
	{
		if(isStart == false)
		{
			return;
		}
		
		animationTImer += Time.deltaTime;
		// Step progress in 0..1, reached after animationEndTIme seconds.
		float retValue = Mathf.Min(animationTImer / animationEndTIme, 1f);

		switch(mStep)
		{
		case animationStep.BG_1_Show:
			bg_1.alpha = retValue;
			break;
		case animationStep.Logo_1_ShowAndHide:
			// Fades in over the first 34%, holds, then fades out after 66%. With 2 s: in until
			// 0.68 s, hold until 1.32 s, out until 2 s.
			if(retValue <= 0.34f)
			{
				retValue = Mathf.Min(Ease.sineOut(retValue / 0.34f), 1f);
			}
			else if(retValue >= 0.66f)
			{
				retValue = 1f - Mathf.Min(Ease.sineOut((retValue - 0.66f) / 0.34f), 1f);
			}
			else
			{
				retValue = 1f;
			}
			logo.alpha = retValue;
			break;
		case animationStep.BG_1_HideAndBG_2_Show:
			bg_1.alpha = 1f - retValue;
			bg_2.alpha = retValue;
			break;
		case animationStep.Logo_2_ShowAndHide:
			if(retValue <= 0.34f)
			{
				retValue = Mathf.Min(Ease.sineOut(retValue / 0.34f), 1f);
			}
			else if(retValue >= 0.66f)
			{
				// The second background fades out together with the second logo.
				bg_2.alpha = 1f - Mathf.Min(Ease.sineOut((retValue - 0.66f) / 0.34f), 1f);
				retValue = 1f - Mathf.Min(Ease.sineOut((retValue - 0.66f) / 0.34f), 1f);
			}
			else
			{
				bg_2.alpha = 1f;
				retValue = 1f;
			}
			logo.alpha = retValue;
			break;
		}

		if(animationTImer >= animationEndTIme)
		{
			SetNextStep();
		}
	}
}
