/*
 * Fades the alpha of an NGUI widget, or of a SpriteRenderer when no widget is found, along an
 * animation curve after an optional delay. Awake picks the target and sets the init flag, OnEnable
 * plays when isAuto is set, and OnDisable stops. Update advances a delay timer and then an
 * animation timer each frame. At the end of each cycle it either stops (Once) or starts the next
 * one. With syncObj set, the timers are read from that object so several faders can share one
 * clock.
 */
using UnityEngine;

public class AutoAlpaAnimte : MonoBehaviour
{
    public AutoAlpaAnimte syncObj;
    public float AnimationTIme;
    public AnimationCurve curveAlpha;
    public float DelayTime;
    public bool isHide;
    private float m_animationTImer;
    private float m_delalyTimer;
    private bool m_Init;
    private bool m_isPlaying;
    public bool isAuto;
    public bool isRandomDelay;
    public int minDelayTime;
    public int maxDelayTime;

    public bool isNoDelay = true;
    public PlayMode m_playMode;
    public UIWidget targetSprite;
    public SpriteRenderer spriteRenderer;
    private Color color;
    bool isNgui = true;
    public enum PlayMode { Loof, Once }
    /// <summary>
    /// When syncObj is set, the getter returns the other object's timer but the setter writes this
    /// object's private field, so reads such as the increment in Update follow syncObj's clock.
    /// </summary>
    public float animationTImer { get { return syncObj != null ? syncObj.animationTImer : m_animationTImer; } set { m_animationTImer = value; } }
    public float delalyTimer { get { return syncObj != null ? syncObj.delalyTimer : m_delalyTimer; } set { m_delalyTimer = value; } }
    /// <summary>
    /// The widget is preferred. The SpriteRenderer is looked up only when no widget exists and none
    /// was assigned, and its colour is cached so later alpha writes keep its RGB.
    /// </summary>
    public void Awake()
    {
        if (targetSprite == null)
        {
            targetSprite = GetComponent<UIWidget>();
        }

        if (targetSprite == null && spriteRenderer == null)
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        if (spriteRenderer != null)
        {
            color = spriteRenderer.color;
        }

        isNgui = targetSprite != null;

        // Play and Stop do nothing until this flag is set, so calls made before Awake are ignored.
        m_Init = true;
    }
    public void OnEnable()
    {
        if (isAuto)
            Play();
    }
    public void OnDisable()
    {
        if (m_Init)
            Stop();
    }
    public void Play()
    {
        if (m_Init && !m_isPlaying)
        {
            m_isPlaying = true;
            if (isRandomDelay)
            {
                DelayTime = Util.RandFloat(minDelayTime, maxDelayTime);
            }
            // Starting the delay timer at DelayTime means the first Update's increment already
            // exceeds it, so the fade begins at once.
            if (isNoDelay)
                delalyTimer = DelayTime;
            else
                delalyTimer = 0;

            animationTImer = 0;
            if (isNgui && targetSprite != null)
            {
                targetSprite.alpha = 0;
            }
            else if (spriteRenderer != null)
            {
                color.a = 0;
                spriteRenderer.color = color;
            }
            if (isHide)
                Util.Active(this.gameObject);
        }
    }
    public void Stop()
    {
        if (m_Init)
        {
            m_isPlaying = false;
            animationTImer = 0;
            delalyTimer = 0;
            if (isHide)
                Util.Deactive(this.gameObject);
        }
    }
    public void Update()
    {
        if (m_isPlaying)
        {
            // While syncObj is set, this adds the frame time to syncObj's delay value and stores
            // the sum in this object's own field.
            delalyTimer += Time.deltaTime;
            if (delalyTimer > DelayTime)
            {
                animationTImer += Time.deltaTime;
                if (animationTImer < AnimationTIme)
                {
                    // The curve is sampled on a 0 to 1 scale; with AnimationTIme 2 and
                    // animationTImer 0.5 it is evaluated at 0.25.
                    float currentAlpha = curveAlpha.Evaluate(animationTImer / AnimationTIme);
                    if (isNgui && targetSprite != null)
                    {
                        targetSprite.alpha = currentAlpha;
                    }
                    else if (spriteRenderer != null)
                    {
                        color.a = currentAlpha;
                        spriteRenderer.color = color;
                    }


                }
                else
                {
                    // The final frame snaps to the curve's value at 1, so the fade ends on its
                    // exact end value even when a frame overshoots.
                    float currentAlpha = curveAlpha.Evaluate(1);
                    if (isNgui && targetSprite != null)
                    {
                        targetSprite.alpha = currentAlpha;
                    }
                    else if (spriteRenderer != null)
                    {
                        color.a = currentAlpha;
                        spriteRenderer.color = color;
                    }
                    animationTImer = 0;
                    // With isNoDelay the delay timer is left running past DelayTime, so looping
                    // cycles follow each other with no pause. Otherwise the delay restarts, and is
                    // re-rolled when random.
                    if (!isNoDelay)
                    {
                        delalyTimer = 0;
                        if (isRandomDelay)
                        {
                            DelayTime = Util.RandFloat(minDelayTime, maxDelayTime);
                        }
                    }
                    if (m_playMode == PlayMode.Once)
                        Stop();
                }
            }
        }
    }
    public bool IsPlaying { get { return m_isPlaying; } }
}
