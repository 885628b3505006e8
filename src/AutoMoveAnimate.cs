/*
 * Moves a transform's local position from originalPosition by offsets read from two animation
 * curves, scaled by power. Start takes the base position and, in Auto mode, starts playback.
 * Otherwise Play starts it, optionally swapping the sprite first. Update advances a timer scaled
 * by PrefixPlaySpeed. Once mode ends with Stop, which restores the base position; the other modes
 * wrap the timer and keep going. Pause is honoured only while playing.
 */
using UnityEngine;

public class AutoMoveAnimate : MonoBehaviour
{
    public float duration = 1;

    public AnimationCurve curveX;
    public float curveXLength;
    public AnimationCurve curveY;
    public float curveYLength;
    public float power = 6;

    Vector3 m_defaultPosition = Vector3.zero;

    public enum PlayMode { Once, Auto, Loop }
    public PlayMode m_playMode = PlayMode.Auto;

    private Transform m_transformObject;
    private Vector3 m_position = Vector3.zero;
    private float m_prefixPlaySpeed = 1.0f;
    public bool isDisappear = false;
    private bool m_isPlaying = false;
    private bool isPause = false;


    public Vector3 originalPosition;

    private float timer = 0;

    public UISprite targetSprite;
    public void Awake()
    {
        m_transformObject = base.transform;
    }
    public void SetOriginalPosition(Vector3 orignalPosition)
    {
        this.originalPosition = orignalPosition;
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
        // The base position is copied only here, so Stop called before Start returns the transform
        // to Vector3.zero.
        m_defaultPosition = originalPosition;
        if (m_playMode == PlayMode.Auto)
        {
            m_isPlaying = true;

        }
        else if (isDisappear)
        {
            gameObject.SetActive(false);
        }
    }
    public void Stop()
    {
        if (isDisappear)
        {
            gameObject.SetActive(false);
        }
        m_transformObject.localPosition = m_defaultPosition;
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
            // PrefixPlaySpeed scales time: at 2 a one-second duration completes in half a second.
            timer += Time.deltaTime * m_prefixPlaySpeed;

            if (timer < duration)
            {
                float percentage = timer / duration;
                if (curveX != null)
                {
                    // The curve input runs from 0 to curveXLength. With duration 1, timer 0.5 and
                    // curveXLength 2 it samples at 1.0, and a result of 0.3 with power 6 moves x
                    // 1.8 from the base. An axis whose curve is null keeps its last m_position
                    // value, and z is never set, so it stays 0.
                    float dx = curveX.Evaluate(percentage * curveXLength);
                    m_position.x = m_defaultPosition.x + dx * power;
                }
                if (curveY != null)
                {
                    float dy = curveY.Evaluate(percentage * curveYLength);
                    m_position.y = m_defaultPosition.y + dy * power;
                }
                m_transformObject.localPosition = m_position;
            }
            else if (m_playMode == PlayMode.Once)
            {
                timer = 0;
                // Stop restores the base position and hides the object when isDisappear is set.
                Stop();
            }
            else
            {
                // Auto and Loop both wrap the timer rather than reset it, so overshoot carries
                // over: timer 1.3 with duration 1 continues at 0.3.
                timer = timer % duration;
                float percentage = timer / duration;
                if (curveX != null)
                {
                    float dx = curveX.Evaluate(percentage * curveXLength);
                    m_position.x = m_defaultPosition.x + dx * power;
                }
                if (curveY != null)
                {
                    float dy = curveY.Evaluate(percentage * curveYLength);
                    m_position.y = m_defaultPosition.y + dy * power;
                }
                m_transformObject.localPosition = m_position;

            }
        }
    }
    public bool IsPlaying { get { return m_isPlaying; } }
    public float PrefixPlaySpeed { set { m_prefixPlaySpeed = value; } }
}
