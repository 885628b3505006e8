/*
 * Moves a scroll bar's transform along one local axis to match a scroll value, keeping it within a
 * span of scrollLength centred on zero.
 */
using UnityEngine;

public class ListScrollBar : MonoBehaviour 
{
    public enum ScrollDir
    {
        Horizontal,
        Vertical
    }

    private Transform m_cachedTransform;
    public Transform cachedTransform
    {
        get 
        {
            if (m_cachedTransform == null)
            {
                m_cachedTransform = transform;
            }
            return m_cachedTransform;
        }
    }

    /// <summary>
    /// 滚动条的方向
    /// </summary>
    public ScrollDir scrollDir;
    /// <summary>
    /// 滚动条的长度
    /// </summary>
    public float scrollLength;
    
	public void SetValue(float value)
    {
        float y=0.0f;
        // Both branches reduce to y = scrollLength * (0.5 - value); with scrollLength 100, value 0
        // gives 50, 0.25 gives 0.5*100*(1-0.5)=25, 1 gives -50, and values outside 0 to 1 are not
        // clamped.
        if (value < 0.5)
        {
            y = 0.5f * scrollLength * (1.0f - (value / 0.5f));
        }
        else
        {
            y = -0.5f * scrollLength * (((value-0.5f) / 0.5f) );
        }

        if (scrollDir == ScrollDir.Horizontal)
        {
            cachedTransform.localPosition = new Vector3(y, 0.0f,0.0f);
        }
        else
        {
            cachedTransform.localPosition = new Vector3(0.0f, y, 0.0f);
        }
    }
}
