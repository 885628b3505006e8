/*
 * Lays out the active entries of AlignItems in one row along local x, either packed from the
 * origin to the right, centred on it, or packed from it to the left, with a fixed gap between
 * neighbours. Every public entry point ends in SetAllign(type, interval), which starts a coroutine
 * only while the object is active in the hierarchy. The coroutine waits for the end of the frame,
 * rebuilds m_activeAlignItems from scratch and writes only x, keeping each item's y and z.
 * OnEnable repeats the default layout whenever the object is turned on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AlignTools : MonoBehaviour {

    /// @brief 정렬 시키기위한 항목들
	public List< AlignItem > AlignItems = new List< AlignItem >();

    /// @brief 정립 타입
    /// - Left = 0
    /// - Right = 1
    /// - Center = 2
	public enum Align
	{
		Left = 0,
		Right = 1,
		Center = 2
	}
	
    /// @brief 마진 간격
	public float margin = 30;
	
    /// @brief 처음 실행될때 사용될 정렬 설정
	public Align defaultAlign;
	
    /// @brief 왼쪽 위치
	private float m_leftPosition;
    /// @brief 오른쪽 위치
	private float m_rightPosition;

    /// @brief 간격 값
	private float m_interval;

    /// @brief init 여부
    private bool m_inited = false;

    /// @brief 활성화된 항목 리스트
    private List< AlignItem > m_activeAlignItems = new List< AlignItem >();
	
	public void OnEnable()
	{
		SetAllign(defaultAlign, margin);
	}
	
	public void SetAllign() {
		SetAllign(defaultAlign, margin);
	}
	
	public void SetAllign(Align type)
	{
		SetAllign(type, margin);
	}
	
	private IEnumerator LateSetAlign(Align type, float interval, bool isUniform = false)
	{
        // Because positions are computed only after the frame ends, item widths and active flags
        // changed earlier in the same frame are already in place.
        yield return new WaitForEndOfFrame();
		
		int alignTotalCount = 0;
		
		float totalWidth = 0.0f;
		
		m_interval = interval;
		
		m_activeAlignItems.Clear();
		
		for (int i = 0; i < AlignItems.Count; i++)
        {
            if (AlignItems[i].IsActive)
            {
                m_activeAlignItems.Add( AlignItems[i] );
				
				totalWidth += AlignItems[i].Width;
			}
			
			// The back-reference is set on every item, whether it is active or not.
			AlignItems[i].alignTools = this;
        }
		
		alignTotalCount = m_activeAlignItems.Count;
		
		// With no active items nothing is moved, and the previous positions stay.
		if ( alignTotalCount == 0 )
			yield break;
		
		switch(type)
		{
            case Align.Left:
			{
				// Left: the first item's left edge sits at x = 0, and each next centre advances by
				// half of both widths plus the gap; widths 40 and 60 with gap 30 give centres 20
				// and 100.
				float adjustPosXbyLeft = m_activeAlignItems[0].Width / 2f;
				m_activeAlignItems[0].cachedTransform.localPosition = new Vector3( adjustPosXbyLeft, 
				                                                                   m_activeAlignItems[0].cachedTransform.localPosition.y,
				                                                                   m_activeAlignItems[0].cachedTransform.localPosition.z);
				
				for( int i = 1; i < alignTotalCount; ++ i )
				{
					adjustPosXbyLeft += (m_activeAlignItems[i-1].Width + m_activeAlignItems[i].Width) / 2f + interval;
					
					m_activeAlignItems[i].cachedTransform.localPosition = new Vector3( adjustPosXbyLeft, 
                        																m_activeAlignItems[i].cachedTransform.localPosition.y,
                        																m_activeAlignItems[i].cachedTransform.localPosition.z);
				}
			}
			break;
			
            case Align.Center:
			{
                // Center: start at minus half the full row length (widths plus gaps), then step as
                // in Left. Widths 40 and 60 with gap 30 give -65 + 20 = -45 and -45 + 50 + 30 =
                // 35, so the row spans -65 to 65.
                float adjustPosXbyLeft = -(totalWidth + (interval * Mathf.Max(0, alignTotalCount - 1)) ) / 2f;
				adjustPosXbyLeft += m_activeAlignItems[0].Width / 2f;		// 중앙으로 설정한다.
				
				m_activeAlignItems[0].cachedTransform.localPosition = new Vector3( adjustPosXbyLeft, 
				                                                                   m_activeAlignItems[0].cachedTransform.localPosition.y,
				                                                                   m_activeAlignItems[0].cachedTransform.localPosition.z);
				
					for( int i = 1; i < alignTotalCount; ++ i )
					{
						adjustPosXbyLeft += (m_activeAlignItems[i-1].Width + m_activeAlignItems[i].Width) / 2f + interval;
						
						m_activeAlignItems[i].cachedTransform.localPosition = new Vector3( adjustPosXbyLeft, 
						                                                                 m_activeAlignItems[i].cachedTransform.localPosition.y,
						                                                                 m_activeAlignItems[i].cachedTransform.localPosition.z);
					}
			}
			break;
			
            case Align.Right:
			{
                // Right: walk backwards from the last item so that its right edge sits at x = 0;
                // widths 40 and 60 with gap 30 give centres -30 and -110.
                float adjustPosXbyRight = -m_activeAlignItems[m_activeAlignItems.Count - 1].Width / 2f;
				
				m_activeAlignItems[m_activeAlignItems.Count-1].transform.localPosition = new Vector3( adjustPosXbyRight, 
				                                                                                      m_activeAlignItems[m_activeAlignItems.Count - 1].cachedTransform.localPosition.y,
				                                                                                      m_activeAlignItems[m_activeAlignItems.Count - 1].cachedTransform.localPosition.z);
				
					for( int i = m_activeAlignItems.Count-2; i > -1; -- i )
					{
						adjustPosXbyRight -= (m_activeAlignItems[i + 1].Width + m_activeAlignItems[i].Width) / 2f + interval;
						
						m_activeAlignItems[i].cachedTransform.localPosition = new Vector3( adjustPosXbyRight, 
						                                                                 m_activeAlignItems[i].cachedTransform.localPosition.y, 
						                                                                 m_activeAlignItems[i].cachedTransform.localPosition.z );
					}
			}
			break;
		}
	}

    /// @brief 원하는 정렬 방식으로 정렬 시킨다.
    /// @param[in] type 정렬방식
    /// @param[in] interval 간격
	public void SetAllign(Align type, float interval, bool isUniform = false)
	{
        // An inactive object starts no coroutine, so the call is dropped; OnEnable later lays the
        // row out with defaultAlign and margin instead of the requested values.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(LateSetAlign(type, interval, isUniform));
        }
	}
}
