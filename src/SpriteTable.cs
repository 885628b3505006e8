/*
 * Draws a non-negative integer, or a count of icons, as a row of sprite items laid out right to
 * left from the table's origin. It then moves the table itself so the row is left-, centre- or
 * right-anchored at its starting position. spriteItemArray is ordered from the rightmost slot, so
 * the Number items receive digits least significant first. SetNumber only marks items active; the
 * next Update while the table is enabled switches their game objects on, and with IsPlayAnimation
 * it then settles the animated digits one by one, re-laying the row each frame. ShowIcon works on
 * the Icon subset collected by _init and switches objects on at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteTable : MonoBehaviour
{
	public enum Align
	{
		Left = 0,
		Right,
		Center,
	};
	
	/// 설정된 숫자
	int m_num;
	
	/// 설정된 숫자를 얻어온다.
	public int Num
	{
		get { return m_num; }
	}
	
	/// 현재 전체 폭
	float m_totalWidth;
	
	/// 테이블의 전체 폭을 얻어온다.
	public float TotalWidth
	{
		get { return m_totalWidth; }
	}
	
	/// 업데이트 여부
	bool m_isUpdate;
	
	/// 스프라이트 항목 리스트
	public List< SpriteTableItem > spriteItemArray = new List< SpriteTableItem >();
	
	/// 스프라이트 아이콘 항목 리스트
	List< SpriteTableItem > spriteIconItemArray = new List< SpriteTableItem >();
	
	/// 숫자 스프라이트 이미지의 prefix이름
	public string strSpriteNumNamePrefix = "score_num_";
	
	/// 숫자 스프라이트 이미지의 postfix이름
	public string strSpriteNumNamePostfix = string.Empty;
	
	/// 숫자 정렬 설정
	public Align align = Align.Center;
	
	/// 숫자 변경 설정 여부
	bool m_isNumberSet = false;
	
	/// 숫자 증가 중?
	bool m_isScoring = false;
	
	/// 숫자 증가 중인지 여부
	public bool IsScoring
	{
		get { return m_isScoring; }
	}
	
	/// 숫자 스프라이트 이미지의 너비 비율 설정 값
	public float WidthRate = 1.0f;

	/// 숫자 증가중 표현 여부
	public bool IsPlayAnimation = false;
		
	/// 숫자 증가 시간
	float m_scoringTime = 0.4f;
	
	/// 숫자 증가 타이머
	float m_scoringTimer;
	
	/// 숫자 증가 인덱스
	int m_scoringIndex;
	
	public float xScale = 1.0f; 
	
	/// 초기화 여부
	bool m_isInited = false;
	
	/// <summary>
	/// Captured once in _init; every alignment offset is added to this x, so realigning never
	/// drifts.
	/// </summary>
	Vector3 defaultLocalPosition = Vector3.zero;
		
	/// 초기화
	public void Awake()
	{
		// ShowIcon and SetNumber also call _init, so either may run before Awake; m_isInited keeps
		// initialisation to a single run.
		if ( !m_isInited )
		{
			_init();
		}
	}
	
	/// 초기화 함수
	private void _init()
	{
		for ( int i = 0; i < spriteItemArray.Count; i ++ )
		{
			spriteItemArray[i].Init();
			if( spriteItemArray[i].Type == SpriteTableItem.ItemType.Icon )
			{
				spriteIconItemArray.Add( spriteItemArray[i] );
			}
		}
		
		defaultLocalPosition = transform.localPosition;
		
		m_isInited = true;
	}
	
	/// 숫자 아이콘을 보여준다.
	public void ShowIcon( int n )
	{
		if ( !m_isInited )
		{
			_init();
		}
		
		// n counts icons from index 0; n = 0 hides all icons and leaves a total width of 0.
		if( n < 0	||	n > spriteIconItemArray.Count)	return;
		
		// 모두 끄기
		for( int i = 0; i < spriteIconItemArray.Count; i ++ )
		{
			spriteIconItemArray[i].IsActive = false;
			spriteIconItemArray[i].gameObject.SetActive( false );
		}

		m_totalWidth = 0;
		float widthSum = 0;
		
		SpriteTableItem lastItem = null;
		float firstItemWidth = 0;
		
		// Walking from n-1 downward puts the highest-index icon rightmost, so firstItemWidth is
		// that icon's width and lastItem is icon 0.
		for( int i = n-1; i >= 0; i-- )
		{
			spriteIconItemArray[i].Width = spriteIconItemArray[i].SpriteImage.GetAtlasSprite().width * WidthRate;
			spriteIconItemArray[i].IsActive = true;
			spriteIconItemArray[i].gameObject.SetActive( true );
			
			if (spriteIconItemArray[i].FixedMargin == false)
			{
				widthSum += spriteIconItemArray[i].Width / 2.0f;
			}
			else 
			{
				widthSum += spriteIconItemArray[i].RightMargin;
			}
			spriteIconItemArray[i].transform.localPosition = new Vector3(-widthSum, spriteIconItemArray[i].transform.localPosition.y, spriteIconItemArray[i].transform.localPosition.z);

			if (spriteIconItemArray[i].FixedMargin == false)
			{
				widthSum += spriteIconItemArray[i].Width / 2.0f;
			}
			else 
			{
				widthSum += spriteIconItemArray[i].LeftMargin;
			}

			lastItem = spriteIconItemArray[i];
			if( firstItemWidth == 0 )
			{
				firstItemWidth = spriteIconItemArray[i].Width;
			}
		}
		
		// With a fixed margin, the leftmost item's trailing LeftMargin is replaced by half its
		// width.
		if (lastItem != null && lastItem.FixedMargin == true)
		{
			m_totalWidth = widthSum - lastItem.LeftMargin + lastItem.Width/2.0f;
		}
		else 
		{
			m_totalWidth = widthSum;
		}

		float temp = 0.0f;
		switch (align)
		{
		case Align.Right:
		{
			temp = firstItemWidth / 2f;
			transform.localPosition = new Vector3(temp * xScale + defaultLocalPosition.x, transform.localPosition.y, transform.localPosition.z);
			break;
		}
			
		case Align.Center:
		{
			transform.localPosition = new Vector3(m_totalWidth / 2f * xScale + defaultLocalPosition.x, transform.localPosition.y, transform.localPosition.z);
			break;
		}
		case Align.Left:
		{
			temp = lastItem != null ? lastItem.Width / 2f : 0.0f;
			transform.localPosition = new Vector3((m_totalWidth - temp) * xScale + defaultLocalPosition.x, transform.localPosition.y, transform.localPosition.z);
			break;
		}
		}
	}

	/// 숫자를 보여준다.
	/// @param[in] n 보여줄 숫자
	public void SetNumber(int n)
	{
		if ( !m_isInited )
		{
			_init();
		}
		
		// m_num is stored even when negative, but a negative value changes nothing else.
		m_num = n;
		if (m_num < 0)
		{
			return;
		}
		
		m_isNumberSet = true;
		
		// 모두 끄기
		for ( int i = 0; i < spriteItemArray.Count; i ++ )
		{
			spriteItemArray[i].IsActive = false;			
		}
		
		m_totalWidth = 0;
		float widthSum = 0;
		SpriteTableItem lastItem = null;
		float firstItemWidth = 0;
		
		bool changeFlag = false;
		
		for (int i = 0; i < spriteItemArray.Count; i++)
		{
			if (changeFlag && spriteItemArray[i].Type != SpriteTableItem.ItemType.Icon)
			{
				continue;
			}
						
			// Digits are peeled off with % 10: for 305 the Number items get 5, 0 and 3. Once the
			// quotient reaches 0, every later non-Icon item is skipped and stays inactive, while
			// other items before that point still show. An input of 0 shows a single 0.
			if (spriteItemArray[i].Type == SpriteTableItem.ItemType.Number)
			{
				spriteItemArray[i].SingleDigit = n % 10;
				
				n = Mathf.FloorToInt(n / 10);
				
				if (n <= 0)
				{
					changeFlag = true;
				}
				
				spriteItemArray[i].SpriteImage.spriteName = strSpriteNumNamePrefix + spriteItemArray[i].SingleDigit + strSpriteNumNamePostfix;
				
				spriteItemArray[i].SpriteImage.MakePixelPerfect();
			}
			spriteItemArray[i].Width = spriteItemArray[i].SpriteImage.GetAtlasSprite().width * WidthRate;
			
			spriteItemArray[i].IsActive = true;
			
			// An unfixed item occupies its width centred at minus the running sum; widths 20 and
			// 20 give centres -10 and -30 and a sum of 40. A fixed item instead adds RightMargin
			// before its position is set and LeftMargin after.
			if (spriteItemArray[i].FixedMargin == false)
			{
				widthSum += spriteItemArray[i].Width / 2.0f;
			}
			else 
			{
				widthSum += spriteItemArray[i].RightMargin;
			}
			spriteItemArray[i].transform.localPosition = new Vector3(-widthSum, spriteItemArray[i].transform.localPosition.y, spriteItemArray[i].transform.localPosition.z);
			
			if (spriteItemArray[i].FixedMargin == false)
			{
				widthSum += spriteItemArray[i].Width / 2.0f;
			}
			else 
			{
				widthSum += spriteItemArray[i].LeftMargin;
			}
			
			lastItem = spriteItemArray[i];
			if( firstItemWidth == 0 )
			{
				firstItemWidth = spriteItemArray[i].Width;
			}
		}
		
		if (lastItem != null && lastItem.FixedMargin == true)
		{
			m_totalWidth = widthSum - lastItem.LeftMargin + lastItem.Width/2.0f;
		}
		else 
		{
			m_totalWidth = widthSum;
		}
		
		// Each shift is multiplied by xScale. Center moves the table by half the total, so widths
		// 20 and 20 span -20 to 20. Right moves it by half the first width, putting the rightmost
		// item's centre at the start x. Left moves it by the total minus half the last width,
		// putting the leftmost item's centre there.
		float temp = 0.0f;
		switch (align)
		{
		case Align.Right:
		{
			temp = firstItemWidth / 2f;
			transform.localPosition = new Vector3(temp * xScale + defaultLocalPosition.x, transform.localPosition.y, transform.localPosition.z);
			break;
		}
			
		case Align.Center:
		{
			transform.localPosition = new Vector3(m_totalWidth / 2f * xScale + defaultLocalPosition.x, transform.localPosition.y, transform.localPosition.z);
			break;
		}
			
		case Align.Left:
		{
			temp = lastItem.Width / 2f;
			transform.localPosition = new Vector3((m_totalWidth - temp) * xScale + defaultLocalPosition.x, transform.localPosition.y, transform.localPosition.z);
			break;
		}
		}
	}

	/// 테이블이 순서대로 다 켜졌을때 불리게 된다 .
	public void OnEnable()
	{
		// Activation in Update waits for this flag, so a number set while the table is disabled is
		// applied when it is enabled again.
		m_isUpdate = true;
	}
	
	public void OnDisable()
	{
		m_isUpdate = false;
	}

	/// <summary>
	/// The order matters: objects are activated and scoring starts before positions are recomputed
	/// in the same frame.
	/// </summary>
	public void Update()
	{
		
		if ( m_isInited )
		{
			_UpdateNumberListActive();
			_UpdateScoring();
			_UpdateNumPosition();
		}
	}
	
	private void _UpdateNumberListActive()
	{
		
		if (m_isUpdate && m_isNumberSet)
		{
			for (int i = 0; i < spriteItemArray.Count; i++)
			{
				if (spriteItemArray[i].IsActive)
				{
					spriteItemArray[i].gameObject.SetActive(true);
				}
				else
				{
					spriteItemArray[i].gameObject.SetActive(false);
				}
				
				if( IsPlayAnimation && spriteItemArray[i].IsAnimation )
				{
					spriteItemArray[i].SpriteAnim.currentIndex = spriteItemArray[i].SingleDigit;
				}
			}
			
			m_isNumberSet = false;
			
			// Scoring restarts from index 0 only when IsPlayAnimation is set; otherwise the layout
			// from SetNumber stays as it is.
			if( IsPlayAnimation )
			{
				m_isScoring = true;
				m_scoringIndex = 0;
			}
		}
	}
	
	/// 숫자의 변화를 시뮬레이션한다.
	private void _UpdateScoring()
	{
		if( m_isScoring	&&	IsPlayAnimation)
		{
			if( m_scoringIndex < spriteItemArray.Count )
			{
				// Inactive or non-animated items are passed over at once. An animated item is held
				// for at least m_scoringTime (0.4 s), and then until its animation frame equals
				// its digit; at that point its animation is stopped and the timer resets for the
				// next item.
				if( spriteItemArray[m_scoringIndex].IsActive && spriteItemArray[m_scoringIndex].IsAnimation )
				{
					m_scoringTimer += Time.deltaTime;
					
					if( m_scoringTimer > m_scoringTime )
					{
						if( spriteItemArray[m_scoringIndex].SpriteAnim.currentIndex == spriteItemArray[m_scoringIndex].SingleDigit )
						{
							spriteItemArray[m_scoringIndex].SpriteAnim.Stop();
							m_scoringIndex++;
							m_scoringTimer = 0.0f;
						}
					}
				}
				else
				{
					m_scoringIndex++;
				}
			}
			else
			{
				m_isScoring = false;
			}
		}
	}
	
	/// 숫자 변경 후 숫자 배치를 업데이트 한다.
	private void _UpdateNumPosition()
	{
		if(m_isScoring)
		{
			float widthSum = 0;
			
			for (int i = 0; i < spriteItemArray.Count; i++)
			{
				if (spriteItemArray[i].IsActive)
				{
					// Widths are re-read from the current atlas sprite each frame because
					// animation frames may differ in width. Only item positions change here; the
					// table's own alignment offset stays as it was set earlier.
					spriteItemArray[i].Width = spriteItemArray[i].SpriteImage.GetAtlasSprite().width * WidthRate;
					
					if (spriteItemArray[i].FixedMargin == false)
					{
						widthSum += spriteItemArray[i].Width / 2.0f;
					}
					else 
					{
						widthSum += spriteItemArray[i].RightMargin;
					}
					
					spriteItemArray[i].transform.localPosition = new Vector3(-widthSum, spriteItemArray[i].transform.localPosition.y, spriteItemArray[i].transform.localPosition.z);
					
					if (spriteItemArray[i].FixedMargin == false)
					{
						widthSum += spriteItemArray[i].Width / 2.0f;
					}
					else 
					{
						widthSum += spriteItemArray[i].LeftMargin;
					}
				}
			}
		}
	}
}
