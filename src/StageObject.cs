using UnityEngine;

// ワールドマップ上のステージ (ボタン): ロック、星の数、英雄・スピード報酬を表示し、押すと出撃準備へ
public class StageObject : StageObjectBase
{
	public GameObject lockObject;
	public GameObject currentMark;
	public StageScore score;
	public StageHeroReward heroReward;
	public StageSpeedReward speedReward;

	// 新しく解放されたステージは、解放演出 (WorldMapScript.CheckMoveClearStage) まで鍵を掛けたまま見せる
	private bool isOpening
	{
		get { return stageId > MainUI.userClearStage + 1 && !Stage.isLock(stageId); }
	}

	public override void Refresh()
	{
		if(!StageTable.stageDataList.ContainsKey(stageId) || User.myInfo == null)
		{
			gameObject.SetActive(false);
			return;
		}
		gameObject.SetActive(true);

		StageData stageData = StageTable.stageDataList[stageId];
		bool isLock = Stage.isLock(stageId) || isOpening;

		lockObject.SetActive(isLock);
		currentMark.SetActive(stageId == User.myInfo.stage.currentWorldStageId);
		score.gameObject.SetActive(!isLock);
		score.RefreshUI(User.myInfo.stage.GetScore(stageId));
		heroReward.SetStageData(stageData);
		speedReward.SetStageData(stageData);
	}

	// 解放演出: 鍵を外す
	public void Open()
	{
		lockObject.SetActive(false);
		score.gameObject.SetActive(true);
	}

	public void OnClick()
	{
		SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString(), false);

		if(Stage.isLock(stageId) || !StageTable.stageDataList.ContainsKey(stageId))
		{
			return;
		}

		User.myInfo.stage.SelectWorldMapStage(stageId);
		Stage.SelectStage(StageTable.stageDataList[stageId]);
		LobbyUIManager.SetLobbyState(LobbyUIManager.LobbyState.Ready);
	}
}
