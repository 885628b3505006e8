using UnityEngine;

// ルーンのステータス表示
public class RuneStatusInfoUI : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel descLabel;

	private EKRuneData m_runeData;
	public EKRuneData runeData { get { return m_runeData; } }

	public void ShowUI(Rune rune)
	{
		ShowUI(rune != null ? rune.runeData : null);

		if(rune != null)
		{
			levelLabel.text = rune.level.ToString();
			descLabel.text = rune.descript;
		}
	}

	public void ShowUI(EKRuneData runeData)
	{
		m_runeData = runeData;
		gameObject.SetActive(true);

		if(runeData == null)
		{
			return;
		}
		nameLabel.text = runeData.name;
		levelLabel.text = string.Empty;
		descLabel.text = string.Empty;

		// TODO [lobby]: ルーンのアイコンと効果の表示
	}

	public void HideUI()
	{
		m_runeData = null;
		gameObject.SetActive(false);
	}
}
