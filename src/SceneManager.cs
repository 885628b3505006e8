/*
 * Keeps one persistent scene-switching object alive and wraps every scene change in screen
 * effects. A full load (LoadLevel) fades in, switches to the Loading scene, swaps atlases and
 * frees assets, then loads the target scene and any stage data. It keeps the loading tip up for at
 * least 3 seconds from the request, fades out and starts the new scene's logic. An additive load
 * (LoadAdditiveLevel) layers WorldMap over the current scene without the Loading scene. The flags
 * m_isLoadLevel and m_isLoadAdditiveLevel drop overlapping requests, the static Load* helpers
 * report that as false, and process blocks UI camera input while a transition runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManager : MonoBehaviour {
	/// <summary>
	/// LoadSceneAsync is given loadLevel.ToString(), so each member name must match a scene name
	/// exactly, and renaming a member breaks that scene's load.
	/// </summary>
	public enum SceneType {
		Lobby,
		Ingame,
		PVP,
		Loading,
		WorldMap,
		Synopsys0,
		Synopsys1,
		Synopsys2,
		Synopsys3
	}

	/// <summary>
	/// None skips all fading and callbacks run at once; LoadAdditiveLevel chooses None by itself
	/// when a full load is already in progress.
	/// </summary>
	public enum ScreenEffectType {
		None = -1,
		LoadingTip,
		FadeInOut,
		OutofIndex,
	}

	/// <summary>
	/// Atlas folders for ResourcesManager; LoadAtlasTexture pairs each with a base name like
	/// "lobby" and per-language names built from "lobby_text_{0}".
	/// </summary>
	private const string LOBBY_ATLAS_PATH		= "LobbyAtlas";
	private const string INGAME_ATLAS_PATH		= "IngameAtlas";
	private const string PUBLIC_ATLAS_PATH		= "PublicAtlas";

	private static SceneManager s_instance;

	/// <summary>
	/// Reference resolution that Awake compares with the real screen to letterbox the scene camera
	/// and size the UIRoot.
	/// </summary>
	public  float ManualHeight;
	public  float ManualWidth;

	public  LoadingScreen	loadingScreen;
	public  Camera			sceneCamera;
	public  UIRoot			uiRoot;

	//Loading Screen
	public  LoadingTipScreen	loadingTipScreen;

	/// <summary>
	/// Handle of the latest LoadSceneAsync; each load step overwrites it.
	/// </summary>
	private AsyncOperation		async;

	/// <summary>
	/// Set by LoadLevel and LoadAdditiveLevel and cleared at the end of LoadALevel; while true,
	/// full loads and ScreenChange are refused.
	/// </summary>
	private bool				m_isLoadLevel;
	/// <summary>
	/// RealTime.time when the load was requested, used to hold the loading tip until 3 seconds have
	/// passed.
	/// </summary>
	private float				m_isLoadStartTime;

	/// <summary>
	/// True only while LoadAdditiveALevel runs; a second additive request is dropped meanwhile.
	/// </summary>
	private bool				m_isLoadAdditiveLevel;

	public  SceneType			currentSceneNum;

	//Action
	private bool				m_process;

	public UITexture			fadeScreen;

	/// <summary>
	/// Creates the manager from its prefab on first access, so callers never see null unless the
	/// prefab fails to load.
	/// </summary>
	public static SceneManager Instance {
		get {
			if ( s_instance == null ) {
				CreateSceneManager();
			}
			return s_instance;
		}
	}

	public bool isLoadLevel {
		get {
			return m_isLoadLevel;
		}
	}

	public bool isLoadAdditiveLevel {
		get {
			return m_isLoadAdditiveLevel;
		}
	}

	/// <summary>
	/// The setter turns UI camera input off for true and back on for false, but when
	/// Loading.isEnable is true a true value leaves cameras untouched; mouse input is set off in
	/// both branches.
	/// </summary>
	public bool process {
		get {
			return m_process;
		}
		set {
			if ( value == false || Loading.isEnable == false ) {
				foreach ( UICamera uiCamera in UICamera.list ) {
					if ( uiCamera != null ) {
						uiCamera.useKeyboard	= !value;
						uiCamera.useMouse		= false;
						uiCamera.useController	= !value;
						uiCamera.useTouch		= !value;
					}
				}
			}
			m_process = value;
		}
	}

	/// <summary>
	/// Unlike Instance, this never creates the manager and reports false when none exists.
	/// </summary>
	public static bool isProcess {
		get {
			return ( s_instance != null && s_instance.process == true );
		}
	}

	/// <summary>
	/// Spawns the "UI/SceneManager" prefab and takes the SceneManager component from the clone as
	/// the singleton.
	/// </summary>
	public static void CreateSceneManager() {
		if ( s_instance == null ) {
			var goSceneManager = ResourcesManager.LoadAsset<GameObject>( AssetManager.AssetBundleType.None, "UI/SceneManager" );
			var objSceneManager = UnityEngine.Object.Instantiate( goSceneManager ) as GameObject;

			s_instance = objSceneManager.GetComponent<SceneManager>();
		}
	}

	/// <summary>
	/// Letterboxes the camera to the reference aspect. Example: reference 1280x720, screen
	/// 1024x768: 1.333 &lt; 1.778, so rectRateY = 1024*0.5625/768 = 0.75 and spaceH = 0.125, giving
	/// bars top and bottom; a wider screen takes the else branch and gets side bars instead.
	/// </summary>
	void Awake() {
		var spaceW = 0f;
		var spaceH = 0f;
		var rectRateX = 1f;
		var rectRateY = 1f;

		if ( (float)Screen.width / (float)Screen.height < ManualWidth / ManualHeight ) { //y
			rectRateY = Mathf.RoundToInt( ( Screen.width * (ManualHeight / ManualWidth ) ) / Screen.height * 1000 ) / 1000f;
			spaceH = ( 1f - rectRateY ) / 2f;
		} else { //x
			rectRateX = Mathf.RoundToInt( ( Screen.height * (ManualWidth / ManualHeight ) ) / Screen.width * 1000 ) / 1000f;
			spaceW = ( 1f - rectRateX ) / 2f;
		}
		Util.SetScissorRect( sceneCamera, new Rect( spaceW, spaceH, rectRateX, rectRateY ) );

		// Raises the UI height on screens narrower than the reference so the full reference width
		// still fits: for the 1024x768 case, 1280/(1024*720/768) = 1.333, so manualHeight =
		// max(720, 960) = 960; on wider screens the factor is below 1 and 720 stays.
		uiRoot.manualHeight = Mathf.FloorToInt( Mathf.Max( ManualHeight, ManualHeight * ( ManualWidth / ( Screen.width * ( ManualHeight / Screen.height ) ) ) ) );

		// DontDestroyOnLoad keeps this object through the single-mode scene loads in LoadALevel,
		// which would otherwise destroy it.
		s_instance = this;
		DontDestroyOnLoad( gameObject );

		loadingScreen.HideScreen();
		loadingTipScreen.HideUI();
	}

	/// <summary>
	/// Clearing the reference lets Instance build a fresh manager after this one is destroyed.
	/// </summary>
	void OnDestroy() {
		s_instance = null;
	}

	/// <summary>
	/// Waits exactly as long as the tween before endAction; WaitForSeconds uses scaled time, which
	/// is why LoadALevel resets Time.timeScale first.
	/// </summary>
	IEnumerator FadeOut( GameObject fadeTarget, float fadeTime = 0.4f, System.Action endAction = null ) {
		TweenAlpha.Begin( fadeTarget, fadeTime, 0f );
		yield return new WaitForSeconds( fadeTime );

		if ( endAction != null ) {
			endAction();
		}
	}

	/// <summary>
	/// endAction runs once the target is fully opaque, so scene swaps and UI changes placed there
	/// happen behind a covered screen.
	/// </summary>
	IEnumerator FadeIn( GameObject fadeTarget, float fadeTime = 0.4f, System.Action endAction = null ) {
		TweenAlpha.Begin( fadeTarget, fadeTime, 1f );
		yield return new WaitForSeconds( fadeTime );

		if ( endAction != null ) {
			endAction();
		}
	}

	/// <summary>
	/// Takes 2*fadeTime in total (0.8 s by default); process is toggled only when no level load is
	/// running, so a fade inside a load doesn't unblock input early.
	/// </summary>
	IEnumerator FadeInOut( GameObject fadeTarget, float fadeTime = 0.4f, System.Action fadeInEndAction = null, System.Action fadeOutEndAction = null ) {

		if ( m_isLoadLevel == false ) {
			Instance.process		= true;
		}
			yield return StartCoroutine( FadeIn( fadeTarget, fadeTime, fadeInEndAction ) );
			yield return StartCoroutine( FadeOut( fadeTarget, fadeTime, fadeOutEndAction ) );

		if ( m_isLoadLevel == false ) {
			Instance.process		= false;
		}
	}

	public static void FadeInOutScreen( float fadeTime = 0.4f, System.Action fadeInEndAction = null, System.Action fadeOutEndAction = null ) {
		Instance.StartCoroutine( Instance.FadeInOut( Instance.fadeScreen.gameObject, fadeTime, fadeInEndAction, fadeOutEndAction ) );
	}

	/// <summary>
	/// If a full load is running, no effect is used and the start time is kept, so the additive
	/// load rides under the existing loading screen and shares its 3-second minimum; m_isLoadLevel
	/// is set here too, which blocks full loads until the additive one ends.
	/// </summary>
	public void LoadAdditiveLevel( SceneType loadLevel, System.Action startAction, System.Action endAction, bool isShowLoadingScreen = true ) {
		lock ( this ) {
			if ( Instance.m_isLoadAdditiveLevel == true ) {
				return;
			}

			process = true;

			var effectType = ScreenEffectType.LoadingTip;
			if ( m_isLoadLevel == true ) {
				effectType				= ScreenEffectType.None;
			} else {
				m_isLoadStartTime		= RealTime.time;
			}

			m_isLoadLevel = true;
			m_isLoadAdditiveLevel = true;

			StartCoroutine( LoadAdditiveALevel( loadLevel, effectType, startAction, endAction ) );
		}
	}

	private IEnumerator LoadAdditiveALevel( SceneType loadLevel, ScreenEffectType screenEffect, System.Action startAction = null, System.Action endAction = null ) {
		currentSceneNum = loadLevel;

		switch ( screenEffect ) {
		case ScreenEffectType.LoadingTip:
			// Resets the overlay to transparent black so the fade-in starts from a clear screen.
			Instance.fadeScreen.color	= new Color( 0, 0, 0, 0 );
			// startAction and the loading tip run while the overlay is opaque; the following
			// fade-out reveals the tip.
			yield return StartCoroutine( FadeInOut( Instance.fadeScreen.gameObject, 0.4f, () => {
				if ( startAction != null ) {
					startAction();
				}
				ShowLoadingTipScreen();
			}, null ) );
			break;
		case ScreenEffectType.FadeInOut:
			Instance.fadeScreen.color	= new Color( 0, 0, 0, 0 );
			yield return StartCoroutine( FadeIn( Instance.fadeScreen.gameObject, 0.4f, () => {
				if ( startAction != null ) {
					startAction();
				}
				if ( endAction != null ) {
					endAction();
				}
			}) );
			break;
		case ScreenEffectType.None:
			if ( startAction != null ) {
				startAction(); }
			if ( endAction != null ) {
				endAction(); }
			break;
		}

		// Cached resources are cleared and one frame passes before the additive load starts.
		ClearCached();
		yield return null;
		async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( loadLevel.ToString(), LoadSceneMode.Additive );
		yield return async;

		switch ( loadLevel ) {
		case SceneType.WorldMap:
			// WorldMap's own initialisation is awaited before the minimum-time wait begins.
			yield return StartCoroutine( WorldMapScript.Instance.init() );
			break;
		}
	
		// A fixed 1 s pause, then padding up to 3 s since m_isLoadStartTime: if the load started
		// at 10.0 and it is now 11.8, the code waits another 1.2 s.
		yield return new WaitForSeconds( 1f );

		var waitTime = RealTime.time - m_isLoadStartTime;
		if ( waitTime < 3f ) {
			yield return new WaitForSeconds( 3f - waitTime );
		}

		switch ( screenEffect ) {
		case ScreenEffectType.LoadingTip:
			// endAction and hiding the tip happen while the overlay covers the screen, before it
			// fades back out.
			yield return StartCoroutine( FadeInOut( Instance.fadeScreen.gameObject, 0.4f, () => {
				if ( endAction != null ) {
					endAction();
				}
				HideLoadingTipScreen();
			}, null ) );
			break;
		case ScreenEffectType.FadeInOut:
			yield return StartCoroutine( FadeInOut( Instance.fadeScreen.gameObject, 0.4f ) );
			break;
		}

		switch ( loadLevel ) {
		case SceneType.WorldMap:
			// Runs only after the world map has been revealed.
			WorldMapScript.Instance.CheckMoveClearStage();
			break;
		}

		// With None, process and m_isLoadLevel belong to the enclosing full load, which clears
		// them itself; only the additive flag is released here.
		if ( screenEffect != ScreenEffectType.None ) {
			process = false;
			m_isLoadLevel = false;
		}
		m_isLoadAdditiveLevel = false;
	}

	/// <summary>
	/// Same guard and setup as the overload below, but with a caller-chosen effect.
	/// </summary>
	public void LoadLevel( SceneType loadLevel, ScreenEffectType effectType, System.Action startAction = null, System.Action endAction = null ) {
		lock ( this ) {
			if ( Instance.m_isLoadLevel == true ) {
				return;
			}

			process					= true;
			m_isLoadLevel			= true;
			m_isLoadStartTime		= RealTime.time;
			StartCoroutine( LoadALevel( loadLevel, effectType, startAction, endAction ) );
		}
	}

	/// <summary>
	/// Always uses the loading tip. Exceptions thrown before the coroutine's first yield surface
	/// from StartCoroutine and are logged here.
	/// </summary>
	public void LoadLevel( SceneType loadLevel, System.Action startAction = null, System.Action endAction = null ) {
		lock ( this ) {
			if ( Instance.m_isLoadLevel == true ) {
				return;
			}

			process					= true;
			m_isLoadLevel			= true;
			m_isLoadStartTime		= RealTime.time;
			try {
				StartCoroutine( LoadALevel( loadLevel, ScreenEffectType.LoadingTip, startAction, endAction ) );
			} catch (Exception e) {
				Debug.LogError( "gameStart Error : "+e);
				Log.e ( e );
			}
		}
	}

	private IEnumerator LoadALevel( SceneType loadLevel, ScreenEffectType screenEffect, System.Action startAction = null, System.Action endAction = null ) {
		switch ( loadLevel ) {
		case SceneType.Synopsys0:
		case SceneType.Synopsys1:
		case SceneType.Synopsys2:
		case SceneType.Synopsys3:
			// Synopsis scenes hide the background camera and Lobby, Ingame and PVP show it; other
			// scenes keep its current state.
			BackGroundCamera.HideBackGround();
			break;
		case SceneType.Lobby:
		case SceneType.Ingame:
		case SceneType.PVP:
			BackGroundCamera.ShowBackGround();
			break;
		}

		currentSceneNum = loadLevel;
		// Restores normal time so the WaitForSeconds calls in the fades advance even if the
		// previous scene was paused.
		Time.timeScale = 1f;

		switch ( screenEffect ) {
		case ScreenEffectType.LoadingTip:
			Instance.fadeScreen.color	= new Color( 0, 0, 0, 0 );
			yield return StartCoroutine( FadeInOut( Instance.fadeScreen.gameObject, 0.4f, () => {
				if ( startAction != null ) {
					startAction();
				}
				ShowLoadingTipScreen();
			}, null ) );
			break;
		case ScreenEffectType.FadeInOut:
			Instance.fadeScreen.color	= new Color( 0, 0, 0, 0 );
			yield return StartCoroutine( FadeIn( Instance.fadeScreen.gameObject, 0.4f, () => {
				if ( startAction != null ) {
					startAction();
				}
				if ( endAction != null ) {
					endAction();
				}
			}) );
			break;
		case ScreenEffectType.None:
			if ( startAction != null ) {
				startAction(); }
			if ( endAction != null ) {
				endAction(); }
			break;
		}

		// Loading the Loading scene in single mode unloads the previous scene first, so the
		// cleanup that follows can free its assets.
		async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( SceneType.Loading.ToString() );
		yield return async;

		SoundManager.instance.SoundClear();
		ClearCached();
		yield return null;
		// Atlases are swapped before UnloadUnusedAssets so the unloaded atlases can be collected
		// in the same pass.
		LoadAtlasTexture( loadLevel );
		UIDrawCall.ReleaseInactive();
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return null;

		// Ingame prefab and texture bundles are kept only when heading to Ingame or PVP.
		if ( loadLevel != SceneType.Ingame && loadLevel != SceneType.PVP ) {
			UnloadIngameAsset();
		}

		UIPanel panel			= GetComponent<UIPanel>();

		async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( loadLevel.ToString() );
		yield return async;

		// Input stays blocked while stage data loads and the screen is revealed.
		process					= true;

		switch ( loadLevel ) {
		case SceneType.Lobby:
			break;
		case SceneType.Ingame:
			yield return null;
			yield return StartCoroutine( StageManager.Instance.LoadStageData() );
			break;
		case SceneType.PVP:
			yield return null;
			yield return StartCoroutine( StageManager.Instance.LoadPvPStageData() );
			break;
		}

		switch ( screenEffect ) {
		case ScreenEffectType.LoadingTip:
			// The 3 s minimum counts from the LoadLevel call, including fades and loads; the
			// FadeInOut effect has no minimum.
			var waitTime			= RealTime.time - m_isLoadStartTime;
			if ( waitTime < 3f ) {
				yield return new WaitForSeconds( 3f - waitTime );
			}
			yield return StartCoroutine( FadeInOut( Instance.fadeScreen.gameObject, 0.4f, () => {
				if ( endAction != null ) {
					endAction();
				}
				HideLoadingTipScreen();
			}, null ) );
			break;
		case ScreenEffectType.FadeInOut:
			yield return StartCoroutine( FadeInOut( Instance.fadeScreen.gameObject, 0.4f ) );
			break;
		}

		switch ( loadLevel ) {
		case SceneType.Lobby:
			break;
		case SceneType.Ingame:
		case SceneType.PVP:
			// Gameplay starts 2 s after the screen has been revealed.
			yield return new WaitForSeconds( 2f );
			StageManager.Instance.StartStageManager();
			break;
		case SceneType.WorldMap:
			break;
		// Synopsis and other scenes start their sequence if a Synopsys object exists.
		default:
			if ( Synopsys.Instance != null ) {
				Synopsys.Instance.PlayScene();
			}
			break;
		}

		// Only after these flags clear does a new LoadLevel request get accepted.
		process					= false;
		m_isLoadLevel			= false;
 	}

	public void ShowLoadingTipScreen() {
		loadingTipScreen.ShowUI();
	}

	public void HideLoadingTipScreen() {
		loadingTipScreen.HideUI();
	}

	/// <summary>
	/// For Lobby it unloads "ingame" and every "ingame_text_{lang}", loads "lobby", and for each
	/// language loads "lobby_text_{lang}" and "public_text_{lang}" only when it matches
	/// LangPack.langType, unloading the others. Ingame and PVP do the mirror image, and other scene
	/// types change nothing.
	/// </summary>
	public static void LoadAtlasTexture( SceneType loadLevel ) {
		var sb		= new System.Text.StringBuilder();
		var sb2		= new System.Text.StringBuilder();
		var sb3		= new System.Text.StringBuilder();

		switch ( loadLevel ) {
		case SceneType.Lobby: //lobby
			//ingame
			sb.Append( "ingame" );
			ResourcesManager.UnloadAtlasTexture( INGAME_ATLAS_PATH, sb.ToString() );
			// sb now holds the template "ingame_text_{0}", filled with each language name by
			// string.Format.
			sb.Append( "_text_{0}" );
			foreach ( LangPack.LangType lang in Enum.GetValues( typeof(LangPack.LangType) ) ) {
				ResourcesManager.UnloadAtlasTexture( INGAME_ATLAS_PATH, string.Format( sb.ToString(), lang.ToString() ) );
			}

			//lobby
			sb2.Append( "lobby" );
			ResourcesManager.LoadAtlasTexture( LOBBY_ATLAS_PATH, sb2.ToString() );
			sb2.Append( "_text_{0}" );

			sb3.Append( "public" );
			sb3.Append( "_text_{0}" );
			foreach ( LangPack.LangType lang in Enum.GetValues( typeof(LangPack.LangType) ) ) {
				if ( lang != LangPack.langType ) {
					ResourcesManager.UnloadAtlasTexture( PUBLIC_ATLAS_PATH, string.Format( sb3.ToString(), lang.ToString() ) );
					ResourcesManager.UnloadAtlasTexture( LOBBY_ATLAS_PATH, string.Format( sb2.ToString(), lang.ToString() ) );
				} else {
					ResourcesManager.LoadAtlasTexture( PUBLIC_ATLAS_PATH, string.Format( sb3.ToString(), lang.ToString() ) );
					ResourcesManager.LoadAtlasTexture( LOBBY_ATLAS_PATH, string.Format( sb2.ToString(), lang.ToString() ) );
				}
			}
			break;
		case SceneType.Ingame:
		case SceneType.PVP:
			//lobby
			sb.Append( "lobby" );
			ResourcesManager.UnloadAtlasTexture( LOBBY_ATLAS_PATH, sb.ToString() );
			sb.Append( "_text_{0}" );
			foreach ( LangPack.LangType lang in Enum.GetValues( typeof(LangPack.LangType) ) ) {
				ResourcesManager.UnloadAtlasTexture( LOBBY_ATLAS_PATH, string.Format( sb.ToString(), lang.ToString() ) );
			}

			//ingame
			sb2.Append( "ingame" );
			ResourcesManager.LoadAtlasTexture( INGAME_ATLAS_PATH, sb2.ToString() );
			sb2.Append( "_text_{0}" );

			sb3.Append( "public" );
			sb3.Append( "_text_{0}" );
			foreach ( LangPack.LangType lang in Enum.GetValues( typeof(LangPack.LangType) ) ) {
				if ( lang != LangPack.langType ) {
					ResourcesManager.UnloadAtlasTexture( PUBLIC_ATLAS_PATH, string.Format( sb3.ToString(), lang.ToString() ) );
					ResourcesManager.UnloadAtlasTexture( INGAME_ATLAS_PATH, string.Format( sb2.ToString(), lang.ToString() ) );
				} else {
					ResourcesManager.LoadAtlasTexture( PUBLIC_ATLAS_PATH, string.Format( sb3.ToString(), lang.ToString() ) );
					ResourcesManager.LoadAtlasTexture( INGAME_ATLAS_PATH, string.Format( sb2.ToString(), lang.ToString() ) );
				}
			}
			break;
		}
	}

	private void ClearCached() {
		ResourcesManager.CleanCached( AssetManager.AssetBundleType.None );
	}

	/// <summary>
	/// Releases the ingame bundle types; called only when the target scene is neither Ingame nor
	/// PVP.
	/// </summary>
	private void UnloadIngameAsset() {
		AssetManager.UnloadAssetBundle( AssetManager.AssetBundleType.Prefab_Commander, true );
		AssetManager.UnloadAssetBundle( AssetManager.AssetBundleType.Prefab_Effect, true );
		AssetManager.UnloadAssetBundle( AssetManager.AssetBundleType.Prefab_Stage, true );
		AssetManager.UnloadAssetBundle( AssetManager.AssetBundleType.Prefab_Tower, true );
		AssetManager.UnloadAssetBundle( AssetManager.AssetBundleType.Texture_Stage, true );
	}

	/// <summary>
	/// Returns false without doing anything during a full load. Otherwise it blocks input and runs
	/// the loading screen's close sequence; if a full load began before that sequence ended, the
	/// callback leaves process to the load and skips end.
	/// </summary>
	public static bool ScreenChange( LoadingScreen.LoadingProcess process, LoadingScreen.LoadingProcess end = null ) {
		if ( Instance.m_isLoadLevel == true ) {
			return false;
		}

		Instance.process = true;
		Instance.loadingScreen.CloseScreen( LoadingScreen.LoadingScreenType.Nomal, process, () => {
			if ( Instance.m_isLoadLevel == true ) {
				return;
			}

			Instance.process = false;

			if ( end != null ) {
				end();
			}
		} );

		return true;
	}

	/// <summary>
	/// The pre-check repeats LoadLevel's own guard so the caller learns whether the request was
	/// accepted.
	/// </summary>
	public static bool LoadScene( SceneType loadLevel, ScreenEffectType effectType, System.Action startAction = null, System.Action endAction = null ) {
		if ( Instance.m_isLoadLevel == true ) {
			return false;
		}

		Instance.LoadLevel( loadLevel, effectType, startAction, endAction );
		return true;
	}

	public static bool LoadIngameScene( System.Action startAction = null, System.Action endAction = null ) {
		if ( Instance.m_isLoadLevel == true ) {
			return false;
		}

		Instance.LoadLevel( SceneType.Ingame, startAction, endAction );
		return true;
	}

	public static bool LoadPVPScene( System.Action startAction = null, System.Action endAction = null ) {
		if ( Instance.m_isLoadLevel == true ) {
			return false;
		}

		Instance.LoadLevel( SceneType.PVP, startAction, endAction );
		return true;
	}

	/// <summary>
	/// The lobby state is changed only after the busy check, so a rejected request leaves it
	/// untouched.
	/// </summary>
	public static bool LoadLobbySceneToTitle(System.Action startAction = null, System.Action endAction = null ) {
		if ( Instance.m_isLoadLevel == true ) {
			return false;
		}

		LobbyUIManager.SetLobbyState( LobbyUIManager.LobbyState.None );
		Instance.LoadLevel( SceneType.Lobby, startAction, endAction );
		return true;
	}

	public static bool LoadLobbySceneToMainScreen(System.Action startAction = null, System.Action endAction = null ) {
		if ( Instance.m_isLoadLevel == true ) {
			return false;
		}

		LobbyUIManager.SetLobbyState( LobbyUIManager.LobbyState.Main );
		Instance.LoadLevel( SceneType.Lobby, startAction, endAction );
		return true;
	}

	public static bool LoadLobbySceneToGameReady(System.Action startAction = null, System.Action endAction = null ) {
		if ( Instance.m_isLoadLevel == true ) {
			return false;
		}
		// Re-selects the user's current stage of the same kind (EFC or Normal); other stage types
		// keep the existing selection.
		if ( Stage.selectStageData.stageType == StageData.StageType.EFC ) {
			Stage.SelectStage( User.myInfo.stage.currentEFCStageData );
		} else if ( Stage.selectStageData.stageType == StageData.StageType.Normal ) {
			Stage.SelectStage( User.myInfo.stage.currentStageData );
		}
		LobbyUIManager.SetLobbyState( LobbyUIManager.LobbyState.Ready );
		Instance.LoadLevel( SceneType.Lobby, startAction, endAction );
		return true;
	}

	public static bool LoadLobbySceneToWorldMap(System.Action startAction = null, System.Action endAction = null ) {
		if ( Instance.m_isLoadLevel == true ) {
			return false;
		}

		if ( Stage.selectStageData.stageType == StageData.StageType.EFC ) {
			LobbyUIManager.SetLobbyState( LobbyUIManager.LobbyState.EFC );
		} else {
			LobbyUIManager.SetLobbyState( LobbyUIManager.LobbyState.Map );
		}
		Instance.LoadLevel( SceneType.Lobby, startAction, endAction );
		return true;
	}

	/// <summary>
	/// Checks only the additive flag, so this may run during a full load, in which case
	/// LoadAdditiveLevel skips its own effects. It selects the current stage if it is valid, else
	/// the last cleared stage.
	/// </summary>
	public static bool LoadWorldMapAdditive(System.Action startAction = null, System.Action endAction = null ) {
		if ( Instance.m_isLoadAdditiveLevel == true ) {
			return false;
		}

		if (Stage.ValidStage(User.myInfo.stage.currentStageId, User.myInfo)) {
			User.myInfo.stage.SelectWorldMapStage(User.myInfo.stage.currentStageId);
		} else {
			User.myInfo.stage.SelectWorldMapStage(User.myInfo.stage.clearStageId);
		}
		Instance.LoadAdditiveLevel( SceneType.WorldMap, startAction, endAction );
		return true;
	}

	/// <summary>
	/// Hides the map UI and unloads the scene by name; the load flags are left as they are.
	/// </summary>
	public static void UnloadWorldMap() {
		if ( WorldMapScript.Instance != null ) {
			WorldMapScript.Instance.HideUI();
		}
		UnityEngine.SceneManagement.SceneManager.UnloadScene(SceneType.WorldMap.ToString());
	}
}
