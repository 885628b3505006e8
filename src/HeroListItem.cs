using UnityEngine;

// 영웅 목록의 셀 하나
public class HeroListItem : inventoryItemObjectBase
{
	public UILabel nameLabel;
	public UILabel levelLabel;

	protected override void _ApplyData()
	{
		Hero hero = m_inventoryItem as Hero;
		gameObject.SetActive(hero != null);
		if(hero == null)
		{
			return;
		}

		nameLabel.text = hero.unitData.name;
		levelLabel.text = hero.level.ToString();
	}
}
