using UnityEngine;

// ユニット・英雄のステータス表示パネル
public class StatusPanel : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel descLabel;

	private Unit m_unit;
	public Unit unit { get { return m_unit; } }

	public void ShowUI(Unit unit)
	{
		m_unit = unit;
		gameObject.SetActive(true);

		if(unit == null)
		{
			return;
		}
		nameLabel.text = unit.unitData.name;
		levelLabel.text = unit.level.ToString();
		descLabel.text = unit.unitData.descript;

		// TODO [lobby]: 能力値 (攻撃力・体力など) とスキルの表示
	}

	public void ShowUI(Hero hero)
	{
		ShowUI((Unit)hero);
	}

	public void HideUI()
	{
		m_unit = null;
		gameObject.SetActive(false);
	}
}
