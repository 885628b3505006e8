/*
 * Runs the intro story as a static step machine over SynopsysScene. StartSynopsys begins at
 * Scene1. NextSynopsys destroys the current Synopsys instance and loads the next step: a Unity
 * scene, a fixed battle stage for BattleScene, or, after Scene6, the lobby, which also ends the
 * tutorial. Each loaded instance letterboxes its camera in Awake, plays its step's Spine animation
 * in PlayScene, and advances when that animation ends or when skip is pressed.
 */
using UnityEngine;
using System;
using System.Linq;
using Spine.Unity;

public class Synopsys : MonoBehaviour
{
    public enum SynopsysScene
    {
        Scene1,
        Scene2,
        BattleScene,
        Scene4,
        Scene5,
        Scene6,
        OutOfIndex
    }

    /// <summary>
    /// Static, so it survives scene loads; it is true from StartSynopsys until the lobby loads at
    /// the end.
    /// </summary>
    public static bool showSynopsys = false;
    /// <summary>
    /// OutOfIndex means no sequence is running, and in that state NextSynopsys returns at once.
    /// </summary>
    private static SynopsysScene currentScene = SynopsysScene.OutOfIndex;
    private static SceneManager.SceneType sceneNumber;

    public SkeletonAnimation synopsysScene;
    public SkeletonAnimation spineScene;
    public UIButton skipButton;

    /// <summary>
    /// Set by whichever Synopsys woke last and cleared by DestoryObject.
    /// </summary>
    private static Synopsys m_instance = null;
    public float ManualHeight = 640;
    public float ManualWidth = 1136;
    public Camera sceneCamera;
    public UIRoot uiRoot;

    private bool isPlay = false;

    public static void StartSynopsys()
    {
        currentScene = SynopsysScene.Scene1;
        
		SoundManager.instance.PlayBgm(SoundManager.SoundType.bgm,
		                              SoundManager.bgmSoundName.synopsis_bgm.ToString(), 1f);


        // currentScene was just set to Scene1, so this switch always selects Synopsys0.
        switch (currentScene)
        {
        case SynopsysScene.Scene1:
        case SynopsysScene.Scene5:
            {
                sceneNumber = SceneManager.SceneType.Synopsys0;
                break;
            }
        case SynopsysScene.Scene2:
            {
                sceneNumber = SceneManager.SceneType.Synopsys1;
                break;
            }
        case SynopsysScene.Scene4:
            {
                sceneNumber = SceneManager.SceneType.Synopsys2;
                break;
            }
        case SynopsysScene.Scene6:
            {
                sceneNumber = SceneManager.SceneType.Synopsys3;
                break;
            }
        }

        showSynopsys = true;
        SceneManager.LoadScene(sceneNumber, SceneManager.ScreenEffectType.FadeInOut);
    }

    public static void NextSynopsys()
    {
        if (currentScene == SynopsysScene.OutOfIndex) return;

        // Enum order defines the sequence: Scene1, Scene2, BattleScene, Scene4, Scene5, Scene6,
        // then OutOfIndex.
        SynopsysScene nextScene = currentScene + 1;

        if (Instance != null)
        {
            // The old instance is destroyed before the load request, whether or not that load then
            // succeeds.
            Instance.DestoryObject();
        }

        if (nextScene == SynopsysScene.OutOfIndex)
        {
            if (SceneManager.LoadLobbySceneToMainScreen())
            {
				User.TutorialEnd(null);

				SendLog.Event(SendLog.TrackEvent.tutorialend);

                // In every branch, currentScene advances only when the load call returns true, so
                // a failed load leaves the step unchanged and the next call tries it again.
                currentScene = nextScene;
                showSynopsys = false;
            }
        }
        else if (nextScene == SynopsysScene.BattleScene)
        {
            // Battle Scene 로드
            Stage.SelectStage(StageTable.stageDataList[1001]);

            // Stage 1001 from StageTable was selected just before, so the in-game scene opens on
            // that stage.
            if (SceneManager.LoadIngameScene())
            {
                currentScene = nextScene;
            }
        }
        else
        {
            switch (nextScene)
            {
            case SynopsysScene.Scene1:
            case SynopsysScene.Scene5:
                {
                    sceneNumber = SceneManager.SceneType.Synopsys0;
                    break;
                }
            case SynopsysScene.Scene2:
                {
                    sceneNumber = SceneManager.SceneType.Synopsys1;
                    break;
                }
            case SynopsysScene.Scene4:
                {
					// Scene4 is the step after BattleScene, so the synopsis music is started again
					// here.
					SoundManager.instance.PlayBgm(SoundManager.SoundType.bgm,
						SoundManager.bgmSoundName.synopsis_bgm.ToString(), 1f);
                    sceneNumber = SceneManager.SceneType.Synopsys2;
                    break;
                }
            case SynopsysScene.Scene6:
                {
                    sceneNumber = SceneManager.SceneType.Synopsys3;
                    break;
                }
            }

            if (SceneManager.LoadScene(sceneNumber, SceneManager.ScreenEffectType.FadeInOut))
            {
                currentScene = nextScene;
            }
        }
    }

    public static Synopsys Instance
    {
        get 
        { 
            return m_instance; 
        }
    }
    
    public void Awake()
    {
        m_instance = this;

        float cameraRectXOffset = 0;
        float cameraRectYOffset = 0;

        float cameraRectW = 1;
        float cameraRectH = 1;

        // Letterboxes the view to the ManualWidth:ManualHeight ratio, which is 1136:640 by
        // default. Narrower screens get bars above and below, wider screens get bars at the sides,
        // and the sizes are floored to three decimals.
        if ((float)Screen.width / (float)Screen.height < ManualWidth / ManualHeight)
        {
            // E.g. at 1024x768: 1024*(640/1136)/768 ≈ 0.7512, which floors to 0.751, giving a Y
            // offset of 0.1245.
            cameraRectH = Mathf.Floor((float)Screen.width * (ManualHeight / ManualWidth) / (float)Screen.height * 1000) / 1000;
            cameraRectYOffset = (1 - cameraRectH) / 2;
        }
        else
        {
            cameraRectW = Mathf.Floor((float)Screen.height * (ManualWidth / ManualHeight) / (float)Screen.width * 1000) / 1000;
            cameraRectXOffset = (1 - cameraRectW) / 2;
        }

        Util.SetScissorRect(sceneCamera, new Rect(cameraRectXOffset, cameraRectYOffset, cameraRectW, cameraRectH));

        // For screens narrower than the ratio the height grows, e.g. 852 at 1024x768; wider
        // screens keep 640 through Max.
        uiRoot.manualHeight = Mathf.FloorToInt(Mathf.Max(ManualHeight, ManualHeight * (ManualWidth / (Screen.width * (ManualHeight / Screen.height)))));
    }

    // Use this for initialization
    public void Start()
    {
        spineScene.state.ClearTrack(0);
    }

    public void OnClickScreen()
    {
        // The first tap during playback reveals the skip button at a fixed position and starts its
        // fade; later taps do nothing while the button is visible.
        if (skipButton.gameObject.activeSelf == false &&
            isPlay == true)
        {
            skipButton.gameObject.SetActive(true);
            skipButton.GetComponent<UISprite>().MakePixelPerfect();
            skipButton.transform.localPosition = new Vector3(460, -280, 0);
            skipButton.GetComponent<AutoAlpaAnimte>().Play();
        }
    }

    public void OnClickSkip()
    {
        // A tap on the screen must reveal the button before a skip can happen.
        if (skipButton.gameObject.activeSelf == true &&
            isPlay == true)
        {
            SoundManager.instance.PlaySound(SoundManager.SoundType.effect,
			                                SoundManager.effectSoundName.btn_main.ToString(), false);

            NextSynopsys();
        }
    }

    public void PlayScene()
    {
        string animationName = string.Empty;
        bool isBgScene = false;

        switch (currentScene)
        {
        case SynopsysScene.Scene1:
            {
                animationName = "synopsis_1";
                break;
            }
        case SynopsysScene.Scene2:
            {
                animationName = "synopsis_1";
                break;
            }
        case SynopsysScene.Scene4:
            {
                animationName = "synopsis_1";
                isBgScene = true;
                break;
            }
        case SynopsysScene.Scene5:
            {
                animationName = "synopsis_5";
                break;
            }
        case SynopsysScene.Scene6:
            {
                animationName = "synopsis_6";
                break;
            }
        }

        isPlay = true;

        if (isBgScene == false)
        {
            spineScene.skeleton.SetSkin(LangPack.langType.ToString().ToLower());
        }

        spineScene.state.ClearTrack(0);

        // Handlers are added on each call; AnimationEndEvent removes both before advancing, so
        // they do not pile up on the state.
        spineScene.state.Event += AnimationEventListener;
        spineScene.state.End += AnimationEndEvent;
        spineScene.state.SetAnimation(0, animationName, false);

    }

    public void AnimationEndEvent(Spine.AnimationState state, int trackIndex)
    {
        spineScene.state.Event -= AnimationEventListener;
        spineScene.state.End -= AnimationEndEvent;

        NextSynopsys();
    }

    public void AnimationEventListener(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // The event name picks the effect or character sound channel, the event's string supplies
        // the sound name, and any other event name is ignored.
        switch (e.Data.Name)
        {
        case "playeffectSound":
            {
                SoundManager.instance.PlaySound(SoundManager.SoundType.effect, e.String, false);
                break;
            }
        case "playcharacterSound":
            {
                SoundManager.instance.PlaySound(SoundManager.SoundType.character, e.String, false);
                break;
            }
        }
    }

    public void DestoryObject()
    {
        // Cleared before the destroy so that Instance reports null afterwards.
        m_instance = null;

        DestroyImmediate(gameObject);
        // Unloads assets that no remaining object references after the destroy.
        Resources.UnloadUnusedAssets();
    }
}
