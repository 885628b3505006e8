/*
 * Shows an icon for the first reward unit whose card id lies from 5001 to 8000, building the
 * sprite from that hero's appear icon. The object is hidden when no unit qualifies or the stage is
 * null.
 */
using UnityEngine;

public class StageHeroReward : MonoBehaviour
{
	public SpriteRenderer icon;

	public bool SetStageData(StageData stage)
	{
		bool isreward = false;

		if(stage != null)
		{
			for (int i=0;i<stage.se_rewardUnit.Length;i++)
			{
				// A null entry becomes -1, which falls outside the range.
				int cardId = stage.se_rewardUnit[i] != null ? stage.se_rewardUnit[i].Get() : -1;
				if(cardId >= 5001 && cardId < 8001)
				{
					HeroData heroData = HeroTable.GetData(cardId);

					Texture2D iconTexture = heroData.GetAppearIcon();

					icon.sprite = Sprite.Create(iconTexture, new Rect(0, 0, iconTexture.width, iconTexture.height), new Vector2(0.5f,0.5f));
					
					isreward = true;

					break;
				}
			}
		}
		gameObject.SetActive(isreward);

		return isreward;
	}
}
