/*
 * Shows captured towers as a coloured count over the maximum, for example 2/5. SetMaxTowerCount
 * must run first.
 */
using UnityEngine;

public class TowerMissionUI : MonoBehaviour
{

	public UILabel descLabel;

	int m_maxTowerCount;

	public int maxTowerCount { get { return m_maxTowerCount; } }

	public void SetMaxTowerCount(int count)
	{
		m_maxTowerCount = count;
	}

	public void SetTowerCaptureCount(int count)
	{
		descLabel.text = string.Format("[05d3ae]{0}[-]/{1}", count, maxTowerCount);
	}
}
