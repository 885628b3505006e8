using UnityEngine;

// 유닛·영웅 스테이터스 표시 패널
public class StatusPanel : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel descLabel;
	public UILabel hitPointLabel;
	public UILabel attackLabel;
	public UILabel specialAttackLabel;
	public UILabel unitTypeLabel;
	public UILabel attackSpeedLabel;
	public UILabel costLabel;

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

		hitPointLabel.text = unit.GetHitPoint().ToString();
		attackLabel.text = unit.GetAttack().ToString();
		specialAttackLabel.text = unit.GetSpecialAttack().ToString();
		unitTypeLabel.text = unit.GetUnitTypeText();
		attackSpeedLabel.text = unit.GetAttackSpeedText();
		costLabel.text = unit.GetSpendResource().ToString();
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
