/*
 * Shows a float number of seconds as hours, minutes, seconds and hundredths on whichever labels
 * are assigned, and can animate from the shown value to a new one. ChangeTimer stores the previous
 * and target values and starts playing. Update then interpolates linearly over the animation time,
 * scaled by PrefixPlaySpeed, and redraws each frame. On completion it snaps to the target and
 * clears both flags, while setTimerUI(float) jumps straight to a value.
 */
using UnityEngine;

public class TimerUI : MonoBehaviour
{
	public UILabel hourLabel;
	public UILabel minuteLabel;
	public UILabel secondLabel;
	public UILabel msLabel;

	float m_gameFinissIncreaseNumberAnimationTime = 0.7f;
	float m_prefixPlaySpeed = 1f;

	float prevValue = 0f;
	float currentValue = 0f;

	float nextValue = 0f;

	bool m_isChangeValue = false;

	float m_gameFinissIncreaseNumberAnimationTimer = 0f;

	bool m_isPlaying = false;

	public float CurrentValue { get { return currentValue; } }

	public float NextValue { get { return nextValue; } }

	public bool IsChangeValue { get { return m_isChangeValue; } }

	public float GameFinissIncreaseNumberAnimationTime
	{
		get { return m_gameFinissIncreaseNumberAnimationTime; }
		set { m_gameFinissIncreaseNumberAnimationTime = value; }
	}

	public float PrefixPlaySpeed
	{
		set { m_prefixPlaySpeed = value; }
	}

	public bool IsPlaying
	{
		get { return m_isPlaying; }
	}

	public void Update()
	{
		if (m_isPlaying == true && m_isChangeValue == true)
		{
			// The first playing frame only starts the timer and does not redraw, so visible motion
			// begins on the next frame.
			if (m_gameFinissIncreaseNumberAnimationTimer == 0f)
			{
				m_gameFinissIncreaseNumberAnimationTimer += Time.deltaTime * m_prefixPlaySpeed;
			}
			else if (m_gameFinissIncreaseNumberAnimationTimer < m_gameFinissIncreaseNumberAnimationTime)
			{
				m_gameFinissIncreaseNumberAnimationTimer += Time.deltaTime * m_prefixPlaySpeed;

				// Example: from 10 to 20 over 0.7 s, a timer of 0.35 gives a percent of 0.5 and a
				// currentValue of 15.
				float percent = m_gameFinissIncreaseNumberAnimationTimer / m_gameFinissIncreaseNumberAnimationTime;
				if (percent > 1f)
				{
					percent = 1f;
				}
				currentValue = (prevValue) + ((nextValue - prevValue) * percent);

				setTimerUI();
			}
			else
			{
				currentValue = nextValue;
				setTimerUI();
				m_isChangeValue = false;
				m_isPlaying = false;
			}

		}
	}

	/// <summary>
	/// Resumes only while a change is pending, so Play does nothing after an animation has
	/// finished.
	/// </summary>
	public void Play()
	{
		if (m_isChangeValue)
		{
			m_isPlaying = true;

			gameObject.SetActive(true);
		}
	}

	public void Stop()
	{
		m_isPlaying = false;
	}

	/// <summary>
	/// Shows timer at once, and prevValue keeps the value that was shown before the jump.
	/// </summary>
	public void setTimerUI(float timer)
	{
		nextValue = timer;
		prevValue = currentValue;
		currentValue = nextValue;
		setTimerUI();
	}

	public void ChangeTimer(float value)
	{
		// A target equal to the shown value, or to the pending target, only redraws, so repeated
		// calls with the same value don't restart the animation.
		if ((!m_isChangeValue && currentValue == value) || (m_isChangeValue && nextValue == value))
		{
			setTimerUI();
		}
		else
		{
			nextValue = value;
			prevValue = currentValue;
			m_isChangeValue = true;
			m_gameFinissIncreaseNumberAnimationTimer = 0;

			m_isPlaying = true;
		}
	}

	public void ChangeTimer(float value, float time)
	{
		if ((!m_isChangeValue && currentValue == value) || (m_isChangeValue && nextValue == value))
		{
			setTimerUI();
		}
		else
		{
			nextValue = value;
			prevValue = currentValue;
			m_isChangeValue = true;
			m_gameFinissIncreaseNumberAnimationTimer = 0;
			m_gameFinissIncreaseNumberAnimationTime = time;

			m_isPlaying = true;
		}
	}

	public void SetAnimationTime(float time)
	{
		m_gameFinissIncreaseNumberAnimationTime = time;
	}

	public void ResetText()
	{
		prevValue = 0f;
		currentValue = 0f;
		setTimerUI();

		m_isChangeValue = false;
	}

	public void setTimerUI()
	{
		// Example with all labels set: 3725.5 gives hour 1, minute 2, second 5 and ms 50. Minute
		// and second subtract only the parts whose labels exist, so without hourLabel the same
		// value shows minute 62.
		long totalSeconds = (long)Mathf.FloorToInt(currentValue);

		int hour = 0;
		int minute = 0;
		int second = 0;
		int ms = Mathf.FloorToInt(currentValue * 100) % 100;

		if (hourLabel != null)
		{
			// totalSeconds / 60 is integer division on a long before it is converted for
			// FloorToInt.
			hour = Mathf.FloorToInt(Mathf.FloorToInt(totalSeconds / 60) / 60);
			hourLabel.text = string.Format("{0:d2}", hour);
		}

		if (minuteLabel != null)
		{
			minute = Mathf.FloorToInt((totalSeconds - hour * 60 * 60) / 60);
			minuteLabel.text = string.Format("{0:d2}", minute);
		}

		if (secondLabel != null)
		{
			second = Mathf.FloorToInt(totalSeconds - hour * 60 * 60 - minute * 60);
			secondLabel.text = string.Format("{0:d2}", second);
		}

		if (msLabel != null)
		{
			msLabel.text = string.Format("{0:d2}", ms);
		}
	}
}
