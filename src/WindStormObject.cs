/*
 * Runs the wind-storm item as a sweep across the field. The two-argument ShowItem chooses the
 * target side, the layer its trigger reacts to and the particle direction. After a one-second
 * delay, Update moves the storm toward that side's base, and while it runs, units it touches on
 * the target layer are sent the fly message. After it has stood at the base edge for half a
 * second, it asks ObjectManager.HideWindStorm to remove it.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindStormObject : ItemObject {
    public ParticleSystem particleObj;

    private bool m_isStart;
    private float m_moveDistance;
    private int targetLayer;
    private float moveSpeed = 8.0f;
    private float m_delayTimer;
    private float m_delayHideTimer;
    private float m_delayTime = 1.0f;
    private float m_delayHideTime = 0.5f;

    public float moveDistance { get { return m_moveDistance; } }

    /// <summary>
    /// This is the entry point. It activates the object and sets the side, then the single-argument
    /// override resets the timers, and the camera follows the storm.
    /// </summary>
    public void ShowItem(Vector3 position, TObject.CampType targetCampType) {
        gameObject.SetActive(true);
        targetType = targetCampType;
        if(targetType == TObject.CampType.Player) {
            targetLayer = LayerMask.NameToLayer("Player");
            particleObj.transform.localRotation = Quaternion.Euler(new Vector3(-90.0f, -90.0f, 0.0f));
        } else {
            targetLayer = LayerMask.NameToLayer("Enemy");
            particleObj.transform.localRotation = Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f));
        }
        ShowItem(position);
        CameraManObject.Instance.AttachFollowTarget(cachedTransform, 12.0f, 8.0f, 50.0f, 999.0f, true, 5.0f);

    }
    public override void ShowItem(Vector3 position) {
        base.ShowItem(position);
        particleObj.Play();

        // Resets all progress, so a storm shown again starts from its new position with the full
        // delay.
        m_isStart = true;
        m_delayTimer = 0.0f;
        m_delayHideTimer = 0.0f;
        m_moveDistance = 0.0f;
    }

    public override void Attack() {
        List<TObject> targetList = ObjectManager.Instance.GetAreaInUnits(targetType, range, m_targetPosition.x);
        for(int i=0;i<targetList.Count;i++) {
            // Damage is only rounded, with no level bonus, unlike the fire ball.
            targetList[i].OnDamage(Mathf.RoundToInt(damage), isPowful);
        }
    }

    void Update() {
        if(m_isStart) {
            m_delayTimer += Time.deltaTime;
            // The storm holds in place for the first m_delayTime (1 s) after being shown.
            if(m_delayTimer > m_delayTime) {
                // Moves in +x when targeting Enemy and in -x when targeting Player, at 8 units per
                // second. For example, a 0.02 s frame moves it 0.16 units.
                float posX = cachedTransform.position.x + ((targetType == TObject.CampType.Enemy) ? 1 : -1) * moveSpeed * Time.deltaTime;
                // The storm is clamped at the near edge of the target base, so it never passes it.
                if(targetType == TObject.CampType.Enemy) posX = Mathf.Min(posX, ObjectManager.Instance.enemyBaseCamp.leftXPos);
                else posX = Mathf.Max(posX, ObjectManager.Instance.playerBaseCamp.rightXPos);
                // This is the step actually taken this frame, and it becomes exactly 0 once the
                // storm sits on the clamp.
                m_moveDistance = posX - cachedTransform.position.x;
                cachedTransform.Translate(new Vector3(m_moveDistance, 0.0f, 0.0f));

                // After the storm has stood still for 0.5 s, HideWindStorm is requested on every
                // following frame until HideItem clears m_isStart.
                if(m_moveDistance == 0.0f) {
                    m_delayHideTimer += Time.deltaTime;
                    if(m_delayHideTimer > m_delayHideTime) {
                        ObjectManager.Instance.HideWindStorm(targetType);
                    }
                }
            }
        }
    }

    public override void HideItem () {
        base.HideItem();
        particleObj.Stop();
        particleObj.Clear();
        particleObj.IsAlive();
        m_isStart = false;
        // Unlike the base hide, the object is also deactivated, and the camera follow from
        // ShowItem is released.
        gameObject.SetActive(false);
        CameraManObject.Instance.ReleaseFollowTarget(cachedTransform);
    }

    public void OnTriggerEnter2D(Collider2D other) {    
        // Reacts only while running and only to colliders on the target side's layer. The TObject
        // is looked up on the collider's parent object.
        if(m_isStart && targetLayer == other.gameObject.layer) {
            TObject obj = other.transform.parent.gameObject.GetComponent<TObject>();
            if(obj) {
                CFSM.SendFSMMessage(obj, FSM_INPUT.FSM_INPUT_ID_FLY, 0.0f);
            }
        }
    }
}
