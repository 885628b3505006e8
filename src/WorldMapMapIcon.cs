/*
 * Shows the icon only when a listed stage id is missing from StageTable, and places it at the
 * position paired with the first missing id.
 */
using UnityEngine;

public class WorldMapMapIcon : MonoBehaviour
{
	public int[] stageIds;
	public Vector3[] positions;

	public void Refresh()
	{
		bool allStagesExist = true;
		
		for(int i = 0; i < stageIds.Length; i ++)
		{
			if(!StageTable.stageDataList.ContainsKey(stageIds[i]))
			{
				allStagesExist = false;
				transform.localPosition = positions[i];
				break;
			}
		}

		gameObject.SetActive(!allStagesExist);
	}
}
