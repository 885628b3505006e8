/*
 * Shows a countdown in seconds as minutes:seconds, redrawing only when the value changes and
 * wrapping the last ten seconds in NGUI colour markup.
 */
using UnityEngine;

public class TimeMission : MonoBehaviour
{
	public UILabel descLabel;
	float m_prevSecond = -1;

	public void SetTimeCount(int second)
	{
		if (m_prevSecond != second)
		{
			if (second <= 10)
			{
				descLabel.text = string.Format("[f2040e]{0}:{1:00}[-]", 0, second);
			}
			else
			{
				descLabel.text = string.Format("{0}:{1:00}", Mathf.FloorToInt(second / 60f), (second % 60));
			}
			m_prevSecond = second;
		}
	}
}
