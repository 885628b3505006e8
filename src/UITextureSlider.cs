/*
 * Shows a fraction of a UITexture as a bar by cropping its UV rect, scaling it horizontally and
 * shifting it so the Left or Right edge stays put. A value set before Start is stored and drawn
 * when init runs.
 */
using UnityEngine;

public class UITextureSlider : MonoBehaviour {

    private float m_size;
    private Vector3 m_scale;
    private bool m_isInit = false;
    private Vector3 m_sliderImgPosition = Vector3.zero;
    private Transform sliderImgTransform;

    public UITexture SliderImg;
    public enum Align { Left, Right };
    public Align align = Align.Left;

    private float m_value = 1.0f;
    private Rect uvRect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);

    public void SetValue(float v) {
        // The change check uses the raw argument, while the stored value is clamped to 0..1.
        if (m_value != v) {
            m_value = Mathf.Clamp01(v);
            ReDraw();
        }
    }

   public float GetValue() {
       return m_value;
   }

    void Start() {
        init();
    }

    private void init() {
        if (m_isInit) {
            return;
        }

        m_isInit = true;
        m_size = SliderImg.width;
        m_scale = Vector3.one;
        sliderImgTransform = SliderImg.transform;
        m_sliderImgPosition = sliderImgTransform.localPosition;
        ReDraw();
    }

    private void ReDraw() {
        if (!m_isInit) {
            return;
        }
        m_value = Mathf.Clamp(m_value, 0.0f, 1.0f);
        
        if( m_value == 0.5f) {
            m_value = 0.51f;
        }

        switch (align) {
            case Align.Left: {
                uvRect.x = 0.0f;
                uvRect.width = m_value;
                m_scale.x = m_value;
                // Left alignment keeps the left edge fixed: with size 200 and value 0.6, ceil(-40)
                // gives x = -40. The original x is overwritten; only y and z are kept.
                m_sliderImgPosition.x = Mathf.CeilToInt(m_size * (m_value - 1.0f) * 0.5f);
            }
            break;

            case Align.Right: {
                // Right alignment mirrors this with a negative UV x offset; the same inputs give
                // floor(40), so x = 40.
                uvRect.x = -(m_value);
                uvRect.width = m_value;
                m_scale.x = m_value;
                m_sliderImgPosition.x = Mathf.FloorToInt(-m_size * (m_value - 1.0f) * 0.5f);
            }
            break;
        }

        SliderImg.uvRect = uvRect;
        sliderImgTransform.localPosition = m_sliderImgPosition;
        sliderImgTransform.localScale = m_scale;
    }
}
