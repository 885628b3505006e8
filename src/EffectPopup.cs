/*
 * Shows animated effect popups one at a time through a single shared instance. ShowPopup creates
 * the instance from a prefab under the current UI camera, or else the lobby UI, or else the
 * in-game UI. If none of these exists, the request is dropped. While a popup plays, further
 * requests wait in a queue of at most three. Each popup plays its Spine animation once, with
 * sounds on its events; when it ends, the next queued request starts or the instance is destroyed.
 */
using UnityEngine;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;

public class EffectPopup : MonoBehaviour {
    public struct Info {
        public string effectName;
        public string text;
    }

    private bool m_showAnim = false;
    public float m_showAnimTime = 0.3f;
    private float m_showAnimTimer = 0.0f;
    private bool m_hideAnim = false;
    public float m_hideAnimTime = 0.3f;
    private float m_hideAnimTimer = 0.0f;

    public UITexture backGround;
    public SkeletonAnimation effectObj;
    public UILabel textLabel;

    private Queue<Info> infoQueue = new Queue<Info>();
    private static EffectPopup m_instance;

    /// <summary>
    /// The three branches differ only in the parent transform. A new instance starts playing at
    /// once through init, while an existing one just queues the request. Past three waiting entries
    /// the oldest is dropped: with A, B and C waiting, adding D discards A.
    /// </summary>
    private static void CheckInstance( string effectName, string text = "" ) {
        Info info;
        info.effectName = effectName;
        info.text = text;
        if ( UICamera.currentCamera != null ) {
            if ( m_instance == null ) {
                m_instance = Object.Instantiate<GameObject>( 
                    ResourcesManager.LoadAsset<GameObject>( AssetManager.AssetBundleType.Prefab, "UI/EffectPopup/EffectPopup" )
                    ).GetComponent<EffectPopup>();
                m_instance.transform.parent = UICamera.currentCamera.transform;
                m_instance.transform.localPosition = Vector3.zero;
                m_instance.transform.localScale = Vector3.one;
                m_instance.infoQueue.Enqueue( info );
                m_instance.init();
            } else {
                m_instance.infoQueue.Enqueue( info );
                if ( m_instance.infoQueue.Count > 3 ) {
                    m_instance.infoQueue.Dequeue();
                }
            }
        } else if ( LobbyUIManager.Instance ) {
            if ( m_instance == null ) {
                m_instance = Object.Instantiate<GameObject>(
                    ResourcesManager.LoadAsset<GameObject>( AssetManager.AssetBundleType.Prefab, "UI/EffectPopup/EffectPopup" )
                    ).GetComponent<EffectPopup>();
                m_instance.transform.parent = LobbyUIManager.Instance.transform;
                m_instance.transform.localPosition = Vector3.zero;
                m_instance.transform.localScale = Vector3.one;
                m_instance.infoQueue.Enqueue( info );
                m_instance.init();
            } else {
                m_instance.infoQueue.Enqueue( info );
                if ( m_instance.infoQueue.Count > 3 ) {
                    m_instance.infoQueue.Dequeue();
                }
            }
        } else if ( IngameUIManager.Instance ) {
            if ( m_instance == null ) {
                m_instance = Object.Instantiate<GameObject>(
                    ResourcesManager.LoadAsset<GameObject>( AssetManager.AssetBundleType.Prefab, "UI/EffectPopup/EffectPopup" )
                    ).GetComponent<EffectPopup>();
                m_instance.transform.parent = IngameUIManager.Instance.transform;
                m_instance.transform.localPosition = Vector3.zero;
                m_instance.transform.localScale = Vector3.one;
                m_instance.infoQueue.Enqueue( info );
                m_instance.init();
            } else {
                m_instance.infoQueue.Enqueue( info );
                if ( m_instance.infoQueue.Count > 3 ) {
                    m_instance.infoQueue.Dequeue();
                }
            }
        }
    }

    public static void ShowPopup( string effectName, string text = "" ) {
        CheckInstance( effectName, text );
    }

    private void init() {
        m_showAnim = true;
        m_showAnimTime = 0.3f;
        m_showAnimTimer = 0.0f;

        m_hideAnim = false;
        m_hideAnimTimer = 0.0f;
        m_hideAnimTime = 0.3f;

        Info info = infoQueue.Dequeue();

        backGround.alpha = 0.7f;

        // An empty text hides the label entirely.
        textLabel.gameObject.SetActive( info.text != string.Empty );
        textLabel.text = info.text;

        // Loads the skeleton from "UI/<effectName>/SkeletonData". It uses a skin named after the
        // current language in lower case when the data has one, and "default" otherwise.
        effectObj.skeletonDataAsset = ResourcesManager.LoadAsset<SkeletonDataAsset>( AssetManager.AssetBundleType.None, string.Format( "UI/{0}/SkeletonData", info.effectName ) );
        if ( effectObj.skeletonDataAsset.GetSkeletonData( true ).FindSkin( LangPack.langType.ToString().ToLower() ) != null ) {
            effectObj.initialSkinName = LangPack.langType.ToString().ToLower();
        } else {
            effectObj.initialSkinName = "default";
        }
        effectObj.Initialize( true );

        // These handlers are removed in AnimationEndEvent before the next init adds them again, so
        // only one pair is ever subscribed.
        effectObj.state.Event += AnimationEventListener;
        effectObj.state.End += AnimationEndEvent;

        // Plays "animation" on track 0 without looping, so its End event fires and drives the
        // queue.
        effectObj.state.SetAnimation( 0, "animation", false );
    }

    public static EffectPopup Instance {
        get {
            return m_instance;
        }
    }

    /// <summary>
    /// On end, plays the next queued entry on the same instance, or destroys it and clears
    /// m_instance so the next ShowPopup builds a new one.
    /// </summary>
    public void AnimationEndEvent( Spine.AnimationState state, int trackIndex ) {
        effectObj.state.Event -= AnimationEventListener;
        effectObj.state.End -= AnimationEndEvent;

        if ( infoQueue.Count > 0 ) {
            m_instance.init();
        } else {
            Destroy( m_instance.gameObject );
            m_instance = null;
        }
    }

    /// <summary>
    /// Routes Spine events by name to a sound type, using the event's string as the sound name;
    /// other event names are ignored.
    /// </summary>
    public void AnimationEventListener( Spine.AnimationState state, int trackIndex, Spine.Event e ) {
        switch ( e.Data.Name ) {
            case "effectsound" :
                SoundManager.instance.PlayUISound( SoundManager.SoundType.effect, e.String );
                break;
            case "charactersound" :
                SoundManager.instance.PlayUISound( SoundManager.SoundType.character, e.String );
                break;
            case "ingamesound" :
                SoundManager.instance.PlayUISound( SoundManager.SoundType.ingame, e.String );
                break;
        }
    }
}
