using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CytaVan;

/// <summary>
/// 스테이지 상태
/// </summary>
public class StageManager : MonoBehaviour
{
    public StageSubState currentSubState;

    /// <summary>
    /// 스테이지 상태
    /// </summary>
    public enum StageState
    {
        Loading,    // 로딩
        Ready,      // 준비
        Play,       // 플레이
        Pause,      // 일시정지
        Reset,      // 리셋
        Result,     // 결과
    }

    /// <summary>
    /// Each value is a separate bit, so several can be active together: PlayerBlizzard |
    /// EnemyAttackAura = 1 | 8 = 9.
    /// </summary>
    public enum StageSubState
    {
        None                = 0,
        PlayerBlizzard      = 1 << 0,
        EnemyBlizzard       = 1 << 1,
        PlayerAttackAura    = 1 << 2,
        EnemyAttackAura     = 1 << 3,
        PlayerDefenceAura   = 1 << 4,
        EnemyDefenceAura    = 1 << 5,
    }

    public enum StageResult
    {
        Win,
        Draw,
        Lose,
        None,
    }

    /// <summary>
    /// 스테이지 동기화 변경 event
    /// </summary>
    public event System.Action<StageState> onUpdateState = (a) => { };

    /// <summary>
    /// Set in Awake. The most recently awakened StageManager is the one other scripts reach through
    /// Instance.
    /// </summary>
    private static StageManager s_instance; // StageManager instance 값 처리           

    private StageState m_currentState;      // 현재 스테이지 상태값
    /// <summary>
    /// Reset to zero on every state change and advanced in Ready and Play. In Ready it stops while
    /// the loading screen is up.
    /// </summary>
    private float m_stateTimer;
    /// <summary>
    /// Set only on entering Ready, to 0.3 seconds. Play starts once the timer exceeds it, for
    /// example on about the 19th frame at 60 fps.
    /// </summary>
    private float m_stateTime;              // 스테이지 마다 걸리는 원하는 시간

    private CSecureVar<int> se_captureCount = new CSecureVar<int>();
    // 보스 캡쳐 수
    public int captureCount
    {
        get
        {
            return se_captureCount.Get();
        }
        set
        {
            se_captureCount.Set(value);
        }
    }

    public List<int> useItemId = new List<int>();

    private List<Coroutine> m_subStateRoutines = new List<Coroutine>();

    /// <summary>
    /// 현재 스테이지 상태
    /// </summary>
    public StageState currentState
    {
        get
        {
            return m_currentState;
        }
    }

    /// <summary>
    /// Stays None until Win, Draw or Lose runs.
    /// </summary>
    StageResult mResult = StageResult.None;

    /// <summary>
    /// 게임 결과 값.
    /// </summary>
    public StageResult result
    {
        get
        {
            return mResult;
        }
        private set
        {
            mResult = value;
        }
    }
    /// <summary>
    /// 게임 이겼는지 체크
    /// </summary>
    public bool isWin
    {
        get
        {
            if (mResult == StageResult.Win)
                return true;
            return false;
        }
    }

    private bool m_isEnd;

    /// <summary>
    /// 게임이 끝났는지 처리하는 부분
    /// </summary>
    public bool isEnd
    {
        get
        {
            return m_isEnd;
        }
    }
    /// <summary>
    /// 대전 모드인지 확인.
    /// </summary>
    public bool isPVP
    {
        get
        {
            // Reads Stage.selectStageData, which must be set before this is used.
            return Stage.selectStageData.stageType == StageData.StageType.PVP || Stage.selectStageData.stageType == StageData.StageType.GuildWar;
        }
    }
 
    /// <summary>
    /// Update does nothing until StartStageManager sets this. State changes made by direct calls
    /// still take effect before that.
    /// </summary>
    private bool m_isStartStageManager = false;

    private bool tutorialCheck;

   
    /// <summary>
    /// 스테이지 시작 하기 위한 부분
    /// </summary>
    public void StartStageManager()
    {
        m_isStartStageManager = true;
       

    }

    /// <summary>
    /// Instance 처리
    /// </summary>
    /// <returns></returns>
    public static StageManager Instance
    {
        get
        {
            return s_instance;
        }
    }

    void Awake()
    {
        s_instance = this;

    }

    /// 
    /// Use this for initialization
    ///

    void Start()
    {
        // m_currentState already holds Loading, the enum's zero value, so this first call returns
        // at once without running any transition work.
        _init();
    }

    void OnDestory()
    {
        s_instance = null;
    }

    /// 
    /// 초기화
    /// 
    void _init()
    {
        // 스테이지 상태 로더 바뀐 부분
        ChangeStageState(StageState.Loading);

    }

    /// <summary>
    /// 스테이지 데이터 불러오기 하는 부분.
    /// </summary>
    /// <returns></returns>
    public IEnumerator LoadStageData()
    {
        // 스테이지 상태 로더 바뀌는 부분
        ChangeStageState(StageState.Loading);
        // 오브젝트 매니저 
        yield return StartCoroutine(ObjectManager.Instance.Init(Stage.selectStageData));
        // 이펙트 오브젝트 풀 초기화
        yield return StartCoroutine(EffectObjectPool.Instance.Init());
        // 맵 데이터 불러오는 부분
        yield return StartCoroutine(MapManager.Instance.LoadMapData(Stage.selectStageData));
        // 아군 히어로 스폰 처리하는 부분
        ObjectManager.Instance.SummonPlayerHero(true);
        // 스테이지 매니저 관리해서 카메라 관리
        CameraManObject.Instance.InitCameraman(Stage.selectStageData, MapManager.Instance.nearObj, MapManager.Instance.farObj);
       //  ingame screen이 initUI를 불러서 생성하는 부분
        IngameUIManager.Instance.InitUI(ObjectManager.Instance.playerBaseCamp);
           
        // The capture count starts from zero for every loaded stage.
        captureCount = 0;

        // 스테이지 상태 로드 준비
        ChangeStageState(StageState.Ready);
    }

    /// <summary>
    /// The PvP load mirrors LoadStageData with PvP variants of the object and effect setup and no
    /// SummonPlayerHero call. Each step waits for the one before. The camera reads MapManager's
    /// near and far objects, so it stays after LoadMapData, and Ready is entered last so its delay
    /// starts only after loading.
    /// </summary>
    public IEnumerator LoadPvPStageData()
    {
        ChangeStageState(StageState.Loading);
        yield return StartCoroutine(ObjectManager.Instance.PVPInit(PVP.selectEnemy, Stage.selectStageData));
        yield return StartCoroutine(EffectObjectPool.Instance.InitPVPMode());
        yield return StartCoroutine(MapManager.Instance.LoadMapData(Stage.selectStageData));
        CameraManObject.Instance.InitCameraman(Stage.selectStageData, MapManager.Instance.nearObj, MapManager.Instance.farObj);
        IngameUIManager.Instance.InitUI(ObjectManager.Instance.playerBaseCamp);

        captureCount = 0;

        ChangeStageState(StageState.Ready);
    }

    /// <summary>
    /// 스테이지 상태 값를 변경하는 처리
    /// </summary>
    /// <param name="nextStageState"> 변경 될 상태 값 </param>
    public void ChangeStageState(StageState nextStageState)
    {
        // 스테이지 다음 상태값을 변경를 시 current상태값중에 복사해서 변경 시키는 처리  
        if (m_currentState != nextStageState)
        {
            // 스테이지의 현재 상태값이 폴스 인 경우 포스 확인
            if (m_currentState == StageState.Pause)
            {
                // Leaving Pause always lifts the pause first, whichever state comes next.
                TimeScaleButton.Instance.SetPause(false);
            }

            switch (nextStageState)
            {
              
                case StageState.Loading:
                {
                    break;
                }
                // 게임을 폴스 시킨다.
                case StageState.Pause:
                {
                    TimeScaleButton.Instance.SetPause(true);
                    break;
                }
                // 게임을 플레이 처리하는 부분
                case StageState.Play:
                {
                    // 스테이지 상태값 현재상태 폴스 조건에서 바꿔는 부분.

                   
                    if(m_currentState != StageState.Pause)
                    {
                        // Camera, base camp and the start effect run only on a fresh start.
                        // Resuming from Pause skips them.
                        CameraManObject.Instance.StartCameraman();
                        ObjectManager.Instance.StartBaseCamp();

                        IngameUIManager.Instance.ScreenSpineEffect(IngameScreenEffect.SpineDataAssetType.gogo, "default");
                        
                    }

                    // The tutorial call runs on every entry to Play, including resumes from Pause.
                    TutorialScreen.ShowTutorial(TutorialScreen.TutorialType.IngameTutorial, IngameUIManager.Instance.uiCamera.transform, false, null );

                    break;
                }
                // 게임이 준비 상테인 경우 스테이지 값 처리 스테이지 시작 부분.
                case StageState.Ready:
                {
                    // 이전 게임 상태 값이 로딩이 아닌 경우이다. (재시작)
                    if (m_currentState != StageState.Loading)
                    {
                        // 밑에 작업 내용 => 1.  캠매니저 end시키는 작업, 2. 게임 안에있는 오브젝트 매니저 리셋 3. 게임 안에 ui 리셋
                        CameraManObject.Instance.EndCameraman();
                        // Any Ready not coming from Loading is a restart, so the previous round's
                        // camera, objects, UI and sub state flags are cleared.
                        ObjectManager.Instance.ResetObjectManager();
                        IngameUIManager.Instance.ResetUI();
                        currentSubState = StageSubState.None;
                    }

                    // 게임 종료 여부 초기화
                    m_isEnd = false;
                    // 스테이지 로딩 될때 카운팅 하는 처리 
                  
                    m_stateTime = 0.3f;
                    break;
                }
                // Reset runs the whole Result transition nested inside this call, and that inner
                // call sets m_currentState before this outer call reaches its own timer reset and
                // state assignment below.
                case StageState.Reset:
                {
                    //  오브젝트 리셋
                    ObjectManager.Instance.ResetObjectManager();
                    // 게임을 state change로 되돌리지
                    ChangeStageState(StageState.Result);
                    break;
                }
                case StageState.Result:
                {
                    // While a synopsis is showing, the next one is advanced instead of posting the
                    // result.
                    if (!Synopsys.showSynopsys)
                    {
                        // 결과 데이터 처리
                        IngameUIManager.Instance.SetResultData();
                        if(isPVP)
                        {
                            
                            UIMessageManager.SendUIMessage(UIMessageID.SendPVPResult);
                        }
                        else
                        {
                            // 결과 데ㅣ터값로 넘겨줌 
                            UIMessageManager.SendUIMessage(UIMessageID.SendResult);
                        }
                        
                    }
                    else
                    {
                        Synopsys.NextSynopsys();
                    }
                    break;
                }
            }
            // 스테이지 타이머 값 세팅
            m_stateTimer = 0.0f;
            // 현재 스테이지의 값에 다음 스테이서 값으로 변경하는 처리 부분.
            m_currentState = nextStageState;
        }
    }

    void Update()
    {
        // 만약에 Start = true일때 업데이트 처리
        if (m_isStartStageManager)
        {
            _UpdateState();

        }
           
    }

    void _UpdateState()
    {
        switch (m_currentState)
        {
            // 준비 단계에서는 읽어 들이는 과정을 준다.
            case StageState.Ready:
            {
                // SceneManager.Instance.loadingScreen.isShowLoadingScreen는 bool 타입의 변수로 로딩 화면이 지금 보여지고 있는지 알려주는 역활 
                if (SceneManager.Instance.loadingScreen.isShowLoadingScreen)
                    return;
                // 스테이지 타이머 호출 하여 
                m_stateTimer += Time.deltaTime;
                
                    
                // 만약 스테이지 타이어의 값이 S  detail에서 정해준 시간에 맞게  StateChange를 걸어 스테이지 상태값을 변경한다.
                if (m_stateTimer > m_stateTime)
                {
                    ChangeStageState(StageState.Play);
                   
                }
                    
                break;
            }
            case StageState.Play:
            {
                // 스테지 타이머 값 누적
                m_stateTimer += Time.deltaTime;
                // 오브젝트 매니저에서 인게임상 아군, 적군 히어로 타워 돌리게 하는 부분
                ObjectManager.Instance.UpdateFirstUnit();
                break;
            }
        }

        // This fires every frame once started, whatever the state. onUpdateState starts with an
        // empty handler, so this call needs no null check.
        onUpdateState(m_currentState);
    }

    /// <summary>
    /// Win, Draw and Lose act only on the first call in a round. Each sets m_isEnd, so later calls
    /// are ignored until entering Ready clears it, and each schedules Reset three seconds later.
    /// </summary>
    public void Win()
    {
        // 스테이지가 끝나는가? 아니다.
        if (!m_isEnd)
        {
            // npc 체크 항목에 detail npc가 남는경우
            ObjectManager.Instance.CheckNpcLive();

            // -> delaychangestste 3초의 리셋 시간 후 리셋, change stage state 리셋
            StartCoroutine(delayChangeState(StageState.Reset, 3.0f));

            // 게임에서 얻을수 있는 적군 최대값 바라보게 하는 처리
            CameraManObject.Instance.AttachFollowTarget(ObjectManager.Instance.enemyBaseCamp.cachedTransform, 12.0f, 8.0f, 100.0f, 999.0f, true);
            // obsulte 성공시 나오는 사운드 
            SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.mission_complete.ToString());

            result = StageResult.Win;

            // 스테이지 끝나는 처리
            m_isEnd = true;

            if (TimeScaleButton.Instance != null)
            {
                TimeScaleButton.Instance.HideButton();
            }

            // 승리 연출 부분
            if (!isPVP)
            {
                IngameUIManager.Instance.ScreenSpineEffect(IngameScreenEffect.SpineDataAssetType.Result, 
                    (Stage.selectStageData.stageType == StageData.StageType.EFC) ? "efc_clear" : "complete");
               
            }
            else
            { 
                IngameUIManager.Instance.ScreenSpineEffect(IngameScreenEffect.SpineDataAssetType.Result, "vs_win");
            }
        }
    }

    /// <summary>
    /// Same as Win without the camera move. The draw effect plays in every mode.
    /// </summary>
    public void Draw()
    {
        if (!m_isEnd)
        {
            ObjectManager.Instance.CheckNpcLive();
            StartCoroutine(delayChangeState(StageState.Reset, 3.0f));
            SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.mission_complete.ToString());

            result = StageResult.Draw;

            m_isEnd = true;

            if (TimeScaleButton.Instance != null)
            {
                TimeScaleButton.Instance.HideButton();
            }

            IngameUIManager.Instance.ScreenSpineEffect(IngameScreenEffect.SpineDataAssetType.Result, "vs_draw");
        }
    }

    /// <summary>
    /// 스테이지를 졌을 때 이벤트 처리를 모아놓은 함수이다.
    /// 1. 결과  2. 실패 사운드 3. 일시정지 버튼을 숨김
    /// </summary>
    public void Lose()
    {
        if (!m_isEnd)
        {
            result = StageResult.Lose;
            StartCoroutine(delayChangeState(StageState.Reset, 3.0f));

            // -> 카메라 조절하는 함수
            CameraManObject.Instance.AttachFollowTarget(ObjectManager.Instance.playerBaseCamp.cachedTransform, 12.0f, 8.0f, 100.0f, 999.0f, true);
            // 3. 스테이지 돌림 사운드
            SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.mission_fail.ToString());
            m_isEnd = true;

            // 일시정지를 숨김
            if (TimeScaleButton.Instance != null)
            {
                TimeScaleButton.Instance.HideButton();
            }

            if (!isPVP)
            {
                IngameUIManager.Instance.ScreenSpineEffect(IngameScreenEffect.SpineDataAssetType.Result, 
                    (Stage.selectStageData.stageType == StageData.StageType.EFC) ? "efc_fail" : "fail");
            }
            else
            {
                IngameUIManager.Instance.ScreenSpineEffect(IngameScreenEffect.SpineDataAssetType.Result, "vs_lose");
            }
        }
    }

    /// <summary>
    /// 지정한 시간 후 스테이지 상태를 변경
    /// </summary>
    /// <param name="nextState">다음 state</param>
    /// <param name="time">대기 시간</param>
    /// <returns></returns>
    IEnumerator delayChangeState(StageState nextState, float time)
    {
        // 스킬 재발동을 방지하기 위해
        ResetSubState();
        // Sub state coroutines were stopped just above, so their timed end steps never run during
        // the end sequence.
        IngameUIManager.Instance.ScreenFadeEffect(1.0f, 0.8f);
        // This coroutine is not in m_subStateRoutines, so ResetSubState never cancels this wait.
        yield return new WaitForSeconds(time);
        ChangeStageState(nextState);
    }

    public void ChangeSubState(StageSubState nextState, float time)
    {
        // Ignored while any requested bit is already active, so a repeated request neither
        // restarts the effect nor extends its time.
        if ((currentSubState & nextState) != StageSubState.None)
            return;

        currentSubState |= nextState;

        // Pass one flag per call. A combined value sets its bits and starts the end timer but
        // matches no case here.
        switch (nextState)
        {
            // A blizzard cast by one side is shown on the other camp, while auras are shown on the
            // caster's own camp.
            case StageSubState.PlayerBlizzard:
                IngameUIManager.Instance.ScreenEffect(IngameScreenEffect.ScreenEffectType.Snow);
                ObjectManager.Instance.ShowBlizzard(TObject.CampType.Enemy);
                break;
            case StageSubState.EnemyBlizzard:
                IngameUIManager.Instance.ScreenEffect(IngameScreenEffect.ScreenEffectType.Snow);
                ObjectManager.Instance.ShowBlizzard(TObject.CampType.Player);
                break;
            case StageSubState.PlayerAttackAura:
                IngameUIManager.Instance.ScreenSpineEffect(IngameScreenEffect.SpineDataAssetType.powerup, "default");
                CameraManObject.Instance.ShowScreenEffect(EffectType.ItemAura);
                ObjectManager.Instance.ShowAttackAura(TObject.CampType.Player);
                break;
            case StageSubState.EnemyAttackAura:
                ObjectManager.Instance.ShowAttackAura(TObject.CampType.Enemy);
                break;
            case StageSubState.PlayerDefenceAura:
                IngameUIManager.Instance.ScreenSpineEffect(IngameScreenEffect.SpineDataAssetType.defenseup, "default");
                CameraManObject.Instance.ShowScreenEffect(EffectType.ItemAura);
                ObjectManager.Instance.ShowDefenceAura(TObject.CampType.Player);
                break;
            case StageSubState.EnemyDefenceAura:
                ObjectManager.Instance.ShowDefenceAura(TObject.CampType.Enemy);
                break;
        }

        // Tracked so ResetSubState can stop it early.
        m_subStateRoutines.Add(StartCoroutine(delayEndSubState(nextState, time)));
    }

    IEnumerator delayEndSubState(StageSubState subState, float time)
    {
        switch (subState)
        {
            case StageSubState.PlayerBlizzard:
            case StageSubState.EnemyBlizzard:
                // Blizzards begin a 0.5 s fade before they end. With time = 5, the fade starts at
                // 4.5 s and the flag clears at 5 s.
                yield return new WaitForSeconds(time - 0.5f);
                IngameUIManager.Instance.ScreenFadeEffect(0.5f, 0.8f);
                yield return new WaitForSeconds(0.5f);
                break;
            default:
                yield return new WaitForSeconds(time);
                break;
        }
        // The bit is cleared before the hide step so the aura checks below see only the effects
        // still active.
        currentSubState &= ~subState;

        switch (subState)
        {
            case StageSubState.PlayerBlizzard:
                ObjectManager.Instance.HideBlizzard(TObject.CampType.Enemy);
                break;
            case StageSubState.EnemyBlizzard:
                ObjectManager.Instance.HideBlizzard(TObject.CampType.Player);
                break;
            case StageSubState.PlayerAttackAura:
                // The shared ItemAura screen effect is hidden only when the other player aura is
                // no longer active.
                if ((currentSubState & StageSubState.PlayerDefenceAura) == StageSubState.None)
                    CameraManObject.Instance.HideScreenEffect(EffectType.ItemAura);
                ObjectManager.Instance.HideAttackAura(TObject.CampType.Player);
                break;
            case StageSubState.EnemyAttackAura:
                ObjectManager.Instance.HideAttackAura(TObject.CampType.Enemy);
                break;
            case StageSubState.PlayerDefenceAura:
                if ((currentSubState & StageSubState.PlayerAttackAura) == StageSubState.None)
                    CameraManObject.Instance.HideScreenEffect(EffectType.ItemAura);
                ObjectManager.Instance.HideDefenceAura(TObject.CampType.Player);
                break;
            case StageSubState.EnemyDefenceAura:
                ObjectManager.Instance.HideDefenceAura(TObject.CampType.Enemy);
                break;
        }

        IngameUIManager.Instance.StopScreenEffect();
    }

    //특수기술 의 blizzadr 버프 효과 다른 스테이지가 왔을때 리셋하는 처리 함수
    public void ResetSubState()
    {
        // Stopped routines never reach their hide step. Only the flags and the screen effect are
        // reset here, and null entries are skipped.
        foreach (Coroutine routine in m_subStateRoutines)
        {
            if (routine != null)
                StopCoroutine(routine);
        }
        m_subStateRoutines.Clear();
        currentSubState = StageSubState.None;
        IngameUIManager.Instance.StopScreenEffect();
    }
    // 스킬 처리 부분 함수 if(스킬 값이 None이)
    public bool CheckSubState(StageSubState subState)
    {
        // True when any bit of subState is active. With a combined mask, one active bit is enough.
        return ((currentSubState & subState) == StageSubState.None) ? false : true;
    }
}
