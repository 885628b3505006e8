/*
 * Particle-system effect that plays on show and, for non-looping systems, hides itself once the
 * particles can have finished.
 */
using UnityEngine;
using System.Collections;

public class ParticleEffect : EffectObject {
	private ParticleSystem m_particle;

	void Awake() {
		m_particle = GetComponent<ParticleSystem>();
		if ( m_particle == null ) {
			m_particle = gameObject.AddComponent<ParticleSystem>();
		}
	}

    public override void ShowObject( endEventListner eventTrigger = null ) {
        base.ShowObject( eventTrigger );
        if ( m_particle != null ) {
            m_particle.Play();
            if ( m_particle.loop == false ) {
                // The hide delay is startLifetime plus duration, so a 1 s lifetime and 2 s
                // duration hide after 3 s. Looping systems stay until HideObject is called.
                StartCoroutine( delayHideObject( m_particle.startLifetime + m_particle.duration ) );
            }
        }
    }

	IEnumerator delayHideObject( float time ) {
		yield return new WaitForSeconds( time );
		HideObject();
	}

	public override void HideObject() {
		// Returning early keeps the delayed hide and an explicit hide from both stopping and
		// re-pooling the effect.
		if ( m_isShow == false ) {
			return;
		}
		base.HideObject();
        if ( m_particle != null ) {
			m_particle.Stop ();
			m_particle.Clear ();
			m_particle.IsAlive ();
        }
	}
}
