/*
 * Spine-animated effect that plays its single animation on show. A non-looping one runs the
 * caller's end callback when the animation ends, then hides itself.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class SpineEffect : EffectObject {
    private SpineAnimationManager m_spineAnimationManager;
	public bool isLoop = false;

	void Awake() {
		m_spineAnimationManager = GetComponent<SpineAnimationManager>();
		if ( m_spineAnimationManager == null ) {
			m_spineAnimationManager = gameObject.AddComponent<SpineAnimationManager>();
		}
	}

    public override void ShowObject( endEventListner eventTrigger = null ) {
        base.ShowObject( eventTrigger );
        // Only WorldMapBombEffect adds a sound.
        switch ( effectType ) {
            case EffectType.WorldMapBombEffect:
                {
                    SoundManager.instance.PlaySound( SoundManager.SoundType.character, SoundManager.characterSoundName.hit_yellow.ToString() );
                }
            break;
        }

        m_spineAnimationManager.CrossFadeAuto( "animation", isLoop, 1.0f );

        if ( isLoop == false ) {
            // The trigger clears itself and the stored callback, so each show fires the callback
            // at most once; looping effects never fire it.
            m_spineAnimationManager.EndEventTrigger = delegate(){
                m_spineAnimationManager.EndEventTrigger = null;
                if ( m_eventTrigger != null ) {
                    m_eventTrigger();
                    m_eventTrigger = null;
                }
                // Hiding waits one frame, so stopping and pooling happen outside the animation's
                // end callback.
                StartCoroutine( delayHideObject() );
            };
        }
    }

	IEnumerator delayHideObject() {
		yield return null;
		HideObject();
	}

	public override void HideObject() {
		// The guard keeps a double hide from stopping and re-pooling the effect twice.
		if ( m_isShow == false ) {
			return;
		}
		base.HideObject();
        m_spineAnimationManager.Stop();
	}
}
