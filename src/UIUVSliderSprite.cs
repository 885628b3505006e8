/*
 * Shrinks a UITexture horizontally to a 0..1 fraction of its starting scale and crops its
 * material's texture scale to match. It then moves the texture so the chosen alignment holds.
 */
using UnityEngine;

public class UIUVSliderSprite : MonoBehaviour {
    private float m_value = 1.0f;
    private Vector3 m_size;
    private bool m_isInit = false;

    public UITexture SliderImg;
    public enum Align { Left, Center, Right  };
    public Align align = Align.Center;

    public void SetValue(float v) {
        if (m_value != v) {
            m_value = v;
            ReDraw();
        }
    }


    private void Awake() {
        init();
    }

    private void init() {
        if (m_isInit) {
            return;
        }
        m_isInit = true;
        // Awake resets the value to full and captures the full-size scale that every redraw
        // measures from.
        m_value = 1.0f;
        m_size = SliderImg.transform.localScale;

        ReDraw();
    }

    void ReDraw() {
        m_value = Mathf.Clamp(m_value, 0.0f, 1.0f);
        var tempSize = m_size.x * m_value;
        SliderImg.transform.localScale = new Vector3(tempSize, m_size.y, m_size.z);
        // A texture scale x equal to the value shows only that fraction of the texture rather than
        // squashing the whole image.
        SliderImg.material.mainTextureScale = new Vector2(m_value, 1.0f);

        // With a full width of 2 and value 0.5, the shown width is 1, so x becomes -0.5 for
        // Center, -1 for Left and 1 for Right; y and z are kept.
        switch(align) {
            case Align.Center:
                SliderImg.transform.localPosition = new Vector3(-(m_size.x - tempSize) / 2.0f, SliderImg.transform.localPosition.y, SliderImg.transform.localPosition.z);
                break;
            case Align.Left:
                SliderImg.transform.localPosition = new Vector3(-(m_size.x - tempSize), SliderImg.transform.localPosition.y, SliderImg.transform.localPosition.z);
                break;
            case Align.Right:
                SliderImg.transform.localPosition = new Vector3((m_size.x - tempSize), SliderImg.transform.localPosition.y, SliderImg.transform.localPosition.z);
                break;
        }
    }
}
