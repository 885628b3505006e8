using UnityEngine;

// 월드맵 위의 스테이지 (버튼): 잠금, 별 개수, 영웅·스피드 보상을 표시하고, 누르면 출격 준비로
public class StageObject : StageObjectBase
{
	public GameObject lockObject;
	public GameObject currentMark;
	public StageScore score;
	public StageHeroReward heroReward;
	public StageSpeedReward speedReward;

	// 새로 해금된 스테이지는 해금 연출 (WorldMapScript.CheckMoveClearStage) 까지 잠근 채로 보인다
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

	// 해금 연출: 잠금을 푼다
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
