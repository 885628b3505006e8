using UnityEngine;
using System.Collections;

// ワールドマップシーン (ロビーに追加読み込みされる)
public class WorldMapScript : MonoBehaviour
{
	private static WorldMapScript s_instance = null;
	public static WorldMapScript Instance
	{
		get { return s_instance; }
	}

	void Awake()
	{
		s_instance = this;
	}

	void OnDestroy()
	{
		if(s_instance == this)
		{
			s_instance = null;
		}
	}

	// シーン読み込み直後: ステージのオブジェクトを現在の状態に更新する
	public IEnumerator init()
	{
		gameObject.SetActive(true);
		RefreshStageObjects(transform);
		yield return null;
	}

	// 新しくクリアしたステージがあればそこへ移動する演出
	public void CheckMoveClearStage()
	{
		// TODO [worldmap]: MainUI.userClearStage と User.myInfo.stage.clearStageId を比べてカメラ移動・解放演出
	}

	public void HideUI()
	{
		gameObject.SetActive(false);
	}

	private static void RefreshStageObjects(Transform parent)
	{
		foreach(Transform child in parent)
		{
			StageObjectBase stageObject = child.GetComponent<StageObjectBase>();
			if(stageObject != null)
			{
				stageObject.Refresh();
			}
			RefreshStageObjects(child);
		}
	}
}
