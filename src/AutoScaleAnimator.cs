/*
 * Scales a transform by multiplying originalScale by values read from animation curves, either per
 * axis or with curveX applied to all three. Start fixes the base scale and, in Auto mode, begins
 * playback. Otherwise Play starts it, optionally swapping the sprite first. Update advances a
 * timer scaled by PrefixPlaySpeed. At the end of each cycle the timer resets to 0, and Once mode
 * calls Stop, which restores the base scale.
 */
using UnityEngine;

public class AutoScaleAnimator : MonoBehaviour
{
    public float duration = 1;
    public AnimationCurve curveX;
    public float curveXLength = 1;
    public AnimationCurve curveY;
    public float curveYLength = 1;
    public AnimationCurve curveZ;
    public float curveZLength = 1;
    public bool isScaleSame = false;
    public enum PlayMode { Once, Auto, Loop }
    public PlayMode m_playMode = PlayMode.Auto;

    Vector3 m_defaultScale = Vector3.zero;
    private Transform m_transformObject;
    private Vector3 m_scale = Vector3.one;
    private float m_prefixPlaySpeed = 1.0f;
    public bool isDisappear = false;
    private bool m_isPlaying = false;
    private bool isPause = false;


    public Vector3 originalScale ;

    private Vector3 m_position = Vector3.zero;

    private float timer = 0;

    public UISprite targetSprite;
    public void Awake()
    {
    m_transformObject = base.transform;
    }
    public void Play(string name = "")
    {
    if (name != string.Empty && targetSprite != null)
    {
        targetSprite.spriteName = name;
        targetSprite.MakePixelPerfect();
    }
    isPause = false;
    m_isPlaying = true;
    timer = 0;
    gameObject.SetActive(true);
    if (isDisappear)
    {
        gameObject.SetActive(true);
    }
    }
    public void Start()
    {
        m_defaultScale = originalScale;
        
        // Any zero axis of originalScale is replaced by 0.0001, so the base scale, and the scale
        // Stop restores, never has an exactly zero component.
        m_defaultScale.Set(originalScale.x != 0 ? originalScale.x : 0.0001f, originalScale.y != 0 ? originalScale.y : 0.0001f, originalScale.z != 0 ? originalScale.z : 0.0001f);
        if (m_playMode == PlayMode.Auto)
        {
            m_isPlaying = true;

        }
        else if (isDisappear)
        {
            gameObject.SetActive(false);
        }

        m_position = m_transformObject.localPosition;
    }
    public void Stop()
    {
        if (isDisappear)
        {
            gameObject.SetActive(false);
        }
        m_transformObject.localScale = m_defaultScale;
        m_isPlaying = false;
        isPause = false;
    }
    public void Pause(bool isPause)
    {
        if (m_isPlaying)
        {
            this.isPause = isPause;
        }
    }
    public void Update()
    {
        if (m_isPlaying && !isPause)
        {
            timer += Time.deltaTime * m_prefixPlaySpeed;

            if (timer < duration)
            {
                float percentage = timer / duration;
                if (isScaleSame)
                {
                    // With isScaleSame only curveX is read, so the object keeps its proportions: a
                    // curve value of 1.2 on base (1, 2, 1) gives (1.2, 2.4, 1.2).
                    float scaleSame = curveX.Evaluate(percentage * curveXLength);
                    m_scale.Set(m_defaultScale.x * scaleSame, m_defaultScale.y * scaleSame, m_defaultScale.z * scaleSame);
                }
                else
                {
                    m_scale.Set(m_defaultScale.x * curveX.Evaluate(percentage * curveXLength),
                                m_defaultScale.y * curveY.Evaluate(percentage * curveYLength),
                                m_defaultScale.z * curveZ.Evaluate(percentage * curveZLength));
                }

                // Zero results from a curve are replaced by 0.0001 so no axis of the applied scale
                // is exactly zero.
                m_scale.Set(m_scale.x != 0 ? m_scale.x : 0.0001f, m_scale.y != 0 ? m_scale.y : 0.0001f, m_scale.z != 0 ? m_scale.z : 0.0001f);
                m_transformObject.localScale = m_scale;
            }
            else
            {
                // The timer resets to 0 rather than wrapping, and no scale is applied on this
                // frame, so the next cycle starts from the curve's beginning. In Auto and Loop
                // playback just continues.
                timer = 0;
                if (m_playMode == PlayMode.Once)
                {
                    Stop();
                }
            }
        }
    }
    public bool IsPlaying { get { return m_isPlaying; } }
    public float PrefixPlaySpeed { set { m_prefixPlaySpeed = value; } }
}
