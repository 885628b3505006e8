using UnityEngine;

public class ChangeSliderAnimate : MonoBehaviour
{
	/// 이전 값
	float prevValue;
	public float PrevValue
	{
		get { return prevValue; }
	}
	
	/// 현재 값
	float currentValue;
	public float CurrentValue
	{
		get { return currentValue; }
	}
	
	/// 변경 될 값
	float nextValue;
	public float NextValue
	{
		get { return nextValue; }
	}
	
	/// 값 변경 여부
	bool m_isChangeValue = false;
	public bool IsChangeValue
	{
		get { return m_isChangeValue; }
	}
	
	/// 값 변경에 걸리는 시간
	float m_changeValueTime = 0.4f;
	public float ChangeValueTime
	{
		get { return m_changeValueTime; }
		set { m_changeValueTime = value; }
	}
	
	/// 값 변경 시간 계산용 타이머
	float m_changeValueTimer;
	
	/// 변화가 시작되면 그 전단계 몇 단계의 이미지를 보여줌
	/// 그 전단계 이미지 플레이 속도.
	float m_prefixPlaySpeed = 1.0f;
	public float PrefixPlaySpeed
	{
		// Multiplies elapsed time: a value of 2 finishes a 0.4 s change in 0.2 s.
		set { m_prefixPlaySpeed = value; }
	}
	
	/// 애니메이션 재생 여부
	bool m_isPlaying = false;
	public bool IsPlaying
	{
		get { return m_isPlaying; }
	}
	
	/// 타겟 슬라이더 위젯
	UISlider uiSlider;
	
	void Awake()
	{
		uiSlider = GetComponent<UISlider>();
	}
	
	public void Update()
	{
		if( m_isPlaying && m_isChangeValue )
		{
			// The first tick after ChangeValue only starts the timer. The bar first moves on the
			// next tick.
			if( m_changeValueTimer == 0.0f )
			{
				m_changeValueTimer += Time.deltaTime * m_prefixPlaySpeed;
			}
			else if( m_changeValueTimer < m_changeValueTime )
			{
				m_changeValueTimer += Time.deltaTime * m_prefixPlaySpeed;
				
				// With a time of 0.4 and a timer of 0.1, the bar is a quarter of the way from
				// prevValue to nextValue.
				float valueRate = m_changeValueTimer / m_changeValueTime;
				if( valueRate > 1.0f )
					valueRate = 1.0f;
				
				currentValue = prevValue + ((nextValue - prevValue) * valueRate);
				
				_SetSliderValue();				
			}
			else
			{
				currentValue = nextValue;
				
				_SetSliderValue();
				
				m_isChangeValue = false;
				
				m_isPlaying = false;
			}
		}
	}
	
	/// 값 변경 애니메이션 실행
	public void Play()
	{
		if( m_isChangeValue )
		{
			m_isPlaying = true;
			
			// Reactivates the object so that Update runs again.
			gameObject.SetActive(true);
		}
	}
	
	/// 값 변경 애니메이션 정지
	public void Stop()
	{
		m_isPlaying = false;
	}
	
	/// 슬라이더의 값을 해당 값으로 변경한다.
	public void SetValue( float value )
	{
		nextValue = value;
		prevValue = currentValue;
		// Jumps at once and cancels any running change.
		currentValue = nextValue;
		
		_SetSliderValue();
		
		m_isChangeValue = false;
		
		m_isPlaying = false;
	}
	
	/// 값 변경 애니메이션과 함께 값을 변경한다.
	public void ChangeValue( float value )
	{
		// While a change is running, a repeated target is ignored; otherwise a target equal to the
		// current value is ignored.
		if( m_isChangeValue ? ( nextValue == value ) : ( currentValue == value ) )
			return;
		
		nextValue = value;
		// Starts from wherever the bar is now, so a new target during an animation continues
		// without a jump.
		prevValue = currentValue;
		
		m_isChangeValue = true;
		m_changeValueTimer = 0.0f;
		
		m_isPlaying = true;
	}
	
	/// 값 변경 애니메이션과 함께 값을 변경한다.
	public void ChangeValue( float value, float time )
	{
		if( m_isChangeValue ? ( nextValue == value ) : ( currentValue == value ) )
			return;
		
		nextValue = value;
		prevValue = currentValue;
		m_isChangeValue = true;
		
		m_changeValueTimer = 0.0f;
		
		m_changeValueTime = time;
		
		m_isPlaying = true;
	}
	
	/// 값 변경 시간을 설정 한다.
	public void SetAnimationTime( float time )
	{
		m_changeValueTime = time;
	}
	
	/// 모든 값을 초기화 한다.
	public void ResetValue()
	{
		prevValue = 0.0f;
		currentValue = 0.0f;
		
		_SetSliderValue();
		
		// Clearing this flag also stops Update, even though m_isPlaying stays set.
		m_isChangeValue = false;
	}
	
	/// 현재 값을 슬라이더 이미지로 표시
	private void _SetSliderValue()
	{
		uiSlider.value = currentValue;
	}
}
