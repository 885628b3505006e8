using UnityEngine;

// 룬 스테이터스 표시
public class RuneStatusInfoUI : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel descLabel;
	public UITexture iconTexture;
	public UISprite runeTypeIcon;
	public UILabel runeTypeLabel;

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

		iconTexture.mainTexture = runeData.GetIcon();
		runeTypeIcon.spriteName = runeData.runeTypeIcon;
		runeTypeLabel.text = runeData.runeTypeDesc;
	}

	public void HideUI()
	{
		m_runeData = null;
		gameObject.SetActive(false);
	}
}
