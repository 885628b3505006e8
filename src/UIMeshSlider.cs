/*
 * Shows a fill level from 0 to 1 by shifting a mesh's texture and moving the mesh sideways. Awake
 * records the mesh's starting local scale once, and SetValue and Reset store a value and then
 * redraw using that scale.
 */
using UnityEngine;

public class UIMeshSlider : MonoBehaviour
{
    public enum Align
    {
        Left,
        Right,
    }

    private Vector3 m_size;
    private bool m_isInit = false;
    private float m_value = 1.0f;

    public MeshRenderer SliderImg;
    public Align align = Align.Left;

    public float value
    {
        get
        {
            return m_value;
        }
    }

    public void SetValue(float v)
    {
        // Redraws only on change; out-of-range values are stored as given and clamped inside
        // ReDraw.
        if (m_value != v)
        {
            m_value = v;
            ReDraw();
        }
    }

    void Awake()
    {
        init();
    }

    void init()
    {
        if (m_isInit)
            return;

        m_isInit = true;
        m_value = 1.0f;
        m_size = SliderImg.transform.localScale;
        ReDraw();
    }

    public void Reset()
    {
        m_value = 1.0f;
        // Unlike init, this re-reads the current scale, so a rescale after Awake is used.
        m_size = SliderImg.transform.localScale;
        ReDraw();
    }

    private void ReDraw()
    {
        m_value = Mathf.Clamp(m_value, 0, 1);
        // tmp is the empty fraction: a value of 0.75 gives 0.25, which Left negates to -0.25 for
        // both the texture offset and an x position of scale.x*10*-0.25, while Right keeps +0.25.
        float tmp = 1.0f - m_value;
        switch (align)
        {
            case Align.Left:
                tmp *= -1;
                SliderImg.material.mainTextureOffset = new Vector2(tmp, 0);
                // This overwrites x absolutely and keeps y and z.
                SliderImg.transform.localPosition = new Vector3(m_size.x * 10 * tmp, SliderImg.transform.localPosition.y, SliderImg.transform.localPosition.z);
                break;
            case Align.Right:
                SliderImg.material.mainTextureOffset = new Vector2(tmp, 0);
                SliderImg.transform.localPosition = new Vector3(m_size.x * 10 * tmp, SliderImg.transform.localPosition.y, SliderImg.transform.localPosition.z);
                break;
        }
    }
}
