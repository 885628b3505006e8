/*
 * Runs a unit's health bar. SetUnitObject prepares the materials and alignment for a unit.
 * ShowGauge starts a fade-in and an animated move toward the current health ratio, and Update
 * drives both each frame while the gauge is active. Non-boss gauges begin fading out by themselves
 * once fully visible past m_isShowTime, while boss gauges wait for HideGauge. After a fade-out
 * completes and the timer passes m_isShowTime again, Hide stops all updates.
 */
using UnityEngine;

public class UnitHPGauge : MonoBehaviour
{
    public enum SliderMeshType
    {
        Back, Basic, Front, OutOfIndex
    }

    public UIMeshSlider slider;
    UnitObject m_targetUnit;

    bool m_isActive; // 켜짐꺼짐
    bool m_isShow; // 나타남 사라짐
    bool m_isShowAlphaAnimate; // 알파값 나타나고 사라지는 녀석.

    /// <summary>
    /// Accumulates while the gauge is active and is reset whenever a fade-out begins.
    /// </summary>
    float m_isShowTimer; // 나타나있는 시간.
    float m_isShowTime = 3.0f;
    float m_alpha;
    /// <summary>
    /// Alpha units per second, so a full fade at 6 takes about 0.17 s.
    /// </summary>
    float m_alphaSpeed = 6;


    /// <summary>
    /// The bar animates from m_prevSliderValue to m_nextSliderValue as m_valueTimer goes from 0 to
    /// 1.
    /// </summary>
    float m_prevSliderValue;
    float m_currentSliderValue;
    float m_nextSliderValue;
    float m_valueTimer;

    bool m_isBoss;
    public MeshRenderer[] sliderMeshs;

    /// <summary>
    /// m_valueTimer advances by this much per second, so a value change completes in about 0.1 s.
    /// </summary>
    float m_valueSpeed = 10;

    public void SetUnitObject(UnitObject unitObject)
    {
        m_targetUnit = unitObject;
        if (m_targetUnit.currentCamp == TObject.CampType.Enemy)
            slider.align = UIMeshSlider.Align.Right;
        else
            slider.align = UIMeshSlider.Align.Left;

        m_isBoss = unitObject.isBoss;

        m_alpha = 0;

        for (int i = 0; i < sliderMeshs.Length; ++i)
        {
            // Array indices map onto SliderMeshType in order. Entries from index 3 on get no
            // material but are still scaled and made transparent.
            switch ((SliderMeshType)i)
            {
                case SliderMeshType.Back:
                    sliderMeshs[i].material = ResourcesManager.LoadAsset<Material>(AssetManager.AssetBundleType.None, string.Format("UITexture/Material/gauge_{0}back", m_isBoss? "energy_boss_" : "energy_"));
                    break;
                case SliderMeshType.Basic:
                    sliderMeshs[i].material = ResourcesManager.LoadAsset<Material>(AssetManager.AssetBundleType.None, string.Format("UITexture/Material/gauge_{0}basic", m_isBoss ? "energy_boss_" : "energy_"));
                    break;
                case SliderMeshType.Front:
                    sliderMeshs[i].material = ResourcesManager.LoadAsset<Material>(AssetManager.AssetBundleType.None, string.Format("UITexture/Material/gauge_{0}front", m_isBoss ? "energy_boss_" : "energy_"));
                    break;
            }

            if(m_isBoss)
                sliderMeshs[i].transform.localScale = new Vector3(0.13f, 1, 0.02f);
            else
                sliderMeshs[i].transform.localScale = new Vector3(0.09F, 1, 0.016f);

            // Each material starts fully transparent so the gauge fades in after ShowGauge.
            Color c = sliderMeshs[i].material.color;
            c.a = 0;
            sliderMeshs[i].material.color = c;
        }
        m_prevSliderValue = 1.0f;
        slider.Reset();
    }

    public void ShowGauge()
    {
        m_isActive = true;
        m_prevSliderValue = slider.value;
        m_currentSliderValue = slider.value;
        // The target is the health ratio floored at 0; for example, 30 of 120 hit points gives
        // 0.25. The animation restarts from wherever the bar currently is.
        m_nextSliderValue = Mathf.Max((float)m_targetUnit.unitObjData.currentHitPoint / (float)m_targetUnit.unitObjData.currentMaxHitPoint, 0);
        m_valueTimer = 0;

        m_isShow = true;
    }
    public void HideGauge()
    {
        m_isShow = false;
        // Resetting the timer makes Hide wait m_isShowTime seconds from the start of the fade-out.
        m_isShowTimer = 0;
    }

    public void Hide()
    {
        m_isActive = false;
    }

    void Update()
    {
        if(m_isActive)
        {
            m_isShowTimer += Time.deltaTime;
            if(m_isShow)
            {
                // Alpha is clamped to exactly 1 so this equality check ends the fade-in.
                if(m_alpha != 1.0f)
                {
                    m_alpha += Time.deltaTime * m_alphaSpeed;
                        if (m_alpha > 1)
                            m_alpha = 1;
                    for (int i = 0; i < sliderMeshs.Length; ++i)
                    {
                        Color c = sliderMeshs[i].material.color;
                        c.a = m_alpha;
                        sliderMeshs[i].material.color = c;
                    }
                }
                else
                {
                    // Only non-boss gauges start fading out on their own.
                    if(!m_isBoss && m_isShowTimer > m_isShowTime)
                    {
                        m_isShow = false;
                        m_isShowTimer = 0;
                    }
                }
            }
            else
            {
                if(m_alpha != 0)
                {
                    m_alpha -= Time.deltaTime * m_alphaSpeed;
                    if (m_alpha < 0)
                        m_alpha = 0;
                    for (int i = 0; i < sliderMeshs.Length; ++i)
                    {
                        Color c = sliderMeshs[i].material.color;
                        c.a = m_alpha;
                        sliderMeshs[i].material.color = c;
                    }
                }
                else
                {
                    if(m_isShowTimer > m_isShowTime)
                    {
                        m_isShowTimer = 0;
                        Hide();
                    }
                }
            }

            if(m_currentSliderValue != m_nextSliderValue)
            {
                m_valueTimer += Time.deltaTime * m_valueSpeed;
                if (m_valueTimer > 1)
                    m_valueTimer = 1;
                m_currentSliderValue = Mathf.Lerp(m_prevSliderValue, m_nextSliderValue, m_valueTimer);
                slider.SetValue(m_currentSliderValue);
            }
        }
    }
}
