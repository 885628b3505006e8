using UnityEngine;

// 결과 화면 버튼: 로비 메인, 월드맵 (EFC 는 랭킹), 한 번 더 (준비 화면)
public class ResultButtons : MonoBehaviour
{
	public void OnClickMain()
	{
		SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString(), false);
		SceneManager.LoadLobbySceneToMainScreen();
	}

	public void OnClickWorldMap()
	{
		SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString(), false);
		SceneManager.LoadLobbySceneToWorldMap();
	}

	public void OnClickRetry()
	{
		SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString(), false);
		SceneManager.LoadLobbySceneToGameReady();
	}
}
