/*
 * Shows a stage's speed-up reward icon. SetStageData compares the stage ID with the
 * GameStatusTable unlock stages and, on a match, builds a "play_x" texture name. It loads that
 * texture from the texture bundle under "WorldMap/" and wraps it in a centred sprite on icon. The
 * GameObject stays visible only when a match was found.
 */
using UnityEngine;

public class StageSpeedReward : MonoBehaviour 
{
	#region Inspector Variable
	
	public SpriteRenderer icon;

	#endregion Inspector Variable

	#region Function

	//===============================================================
	public bool SetStageData(StageData stage)
	{
		bool result = false;

		if (stage != null)
		{
			result = true;

			string speedSpriteName = string.Empty;
			
			// The checks run in order and the first match wins; e.g. a stage whose ID equals
			// OpenStageLv_GameSpeedUp_3 gives "WorldMap/play_x30".
			if (stage.stageID == GameStatusTable.OpenStageLv_GameSpeedUp_3)
			{
				speedSpriteName = string.Format("play_x{0}", 30);
			}
			else if (stage.stageID == GameStatusTable.OpenStageLv_GameSpeedUp_5)
			{
				speedSpriteName = string.Format("play_x{0}", 50);
			}
			else if (stage.stageID == GameStatusTable.OpenStageLv_GameSpeedUp_10)
			{
				speedSpriteName = string.Format("play_x{0}", 100);
			}
			else if (stage.stageID == GameStatusTable.OpenStageLv_GameSpeedUp_12)
			{
				speedSpriteName = string.Format("play_x{0}", 120);
			}
			else if (stage.stageID == GameStatusTable.OpenStageLv_GameSpeedUp_15)
			{
				speedSpriteName = string.Format("play_x{0}", 150);
			}
			else if (stage.stageID == GameStatusTable.OpenStageLv_GameSpeedUp_20)
			{
				speedSpriteName = string.Format("play_x{0}", 200);
			}
			else
			{
				result = false;
			}
			
			if (result == true)
			{
				Texture2D icon_tex = ResourcesManager.LoadAsset<Texture2D>(AssetManager.AssetBundleType.Texture, string.Format("WorldMap/{0}", speedSpriteName));
				
				icon.sprite = Sprite.Create(icon_tex, new Rect(0, 0, icon_tex.width, icon_tex.height), new Vector2(0.5f, 0.5f));
			}
		}
	
		// A null stage or an unmatched ID leaves result false, which hides the object and reports
		// false to the caller.
		gameObject.SetActive(result);
		
		return result;
	}

	//===============================================================

	#endregion Function
}
