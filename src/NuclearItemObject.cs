/*
 * Runs the nuclear item as a vertical drop followed by a blast. ShowItem places the bomb, attaches
 * the camera and starts a one-second wait. Update then lerps the bomb down to hitHeight over
 * downTime. On impact it swaps the tail for the hit particles, calls ObjectManager.HitNuclear,
 * releases the camera and schedules the hide 1.5 s later.
 */
using UnityEngine;
using System.Collections;

public class NuclearItemObject : ItemObject {
    public float downTime = 1.5f;
    public ParticleSystem tailParticle;
    public ParticleSystem hitParticle;
    public GameObject nuclear;
    public float hitHeight;

    private Vector3 m_startPosition;
    private Vector3 m_endPosition;
    private float m_downTimer;
    private bool m_isMove;

    public override void ShowItem(Vector3 position) {
        base.ShowItem(position);
		nuclear.SetActive(true);
        m_startPosition = position;
        m_endPosition = position;
        // The drop is straight down: the same x and z, ending at hitHeight.
        m_endPosition.y = hitHeight;
        m_downTimer = 0.0f;
        tailParticle.Play();
        m_isMove = false;
        
        CameraManObject.Instance.AttachFollowTarget(transform, 
            12.0f, 8.0f, 50.0f, 9999.0f, true, 3.0f);
		// Started by name so that the string-based StopCoroutine can cancel a wait still pending
		// from an earlier show. Showing again therefore restarts the one-second delay.
		StopCoroutine ("delayStartNuclear");
        StartCoroutine("delayStartNuclear", 1.0f);
    }
    IEnumerator delayStartNuclear (float time) {   
        yield return new WaitForSeconds(time);
        SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.item_nuclear_2.ToString(), false);
        // Update starts moving the bomb only after this flag is set.
        m_isMove = true;
    }

    public override void HideItem() {
        base.HideItem();
        tailParticle.Stop();
        tailParticle.Clear();
        tailParticle.IsAlive();
        hitParticle.Stop();
        hitParticle.Clear();
        hitParticle.IsAlive();
    }

    void Update() {
        if(m_isShow && m_isMove) {
            m_downTimer += Time.deltaTime;
            // With downTime 1.5, at 0.75 s t is 0.5 and the bomb is halfway down.
            float t = m_downTimer / downTime;
            if(t < 1.0f) {
                cachedTransform.position = Vector3.Lerp(m_startPosition, m_endPosition, t);   
            } else {
                // The impact branch runs once, because m_isMove is cleared at its end.
                cachedTransform.position = m_endPosition;
                tailParticle.Stop();
                tailParticle.Clear();
                tailParticle.IsAlive();
				nuclear.SetActive(false);
                hitParticle.Play();
                SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.item_nuclear_3.ToString(), false);
                ObjectManager.Instance.HitNuclear();
                CameraManObject.Instance.ReleaseFollowTarget(transform);
                m_isMove = false;
                // From the moment of showing, the item hides after 1 s of waiting, plus downTime,
                // plus 1.5 s.
                StartCoroutine(delayHide(1.5f));
            }
        }   
    }
}
