using UnityEngine;

// 結果画面のボタン: ロビーのメイン、ワールドマップ (EFC はランキング)、もう一度 (準備画面)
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
