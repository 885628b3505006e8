using UnityEngine;

// 튜토리얼 화면: 처음 한 번(또는 도움말 버튼으로 강제로) 보여 주고, 닫히면 콜백을 부른다.
public static class TutorialScreen
{
	public enum TutorialType
	{
		IngameTutorial,
	}

	public static void ShowTutorial(TutorialType tutorialType, Transform parent, bool isForce, System.Action onClose)
	{
		string key = string.Format("Tutorial_{0}", tutorialType);
		if (!isForce && PlayerPrefs.GetInt(key, 0) == 1)
			return;

		PlayerPrefs.SetInt(key, 1);
		PlayerPrefs.Save();

		// TODO [battle] 튜토리얼 화면(프리팹)을 띄우고 닫힐 때 onClose 를 부른다. 지금은 바로 닫힌 것으로 본다.
		if (onClose != null)
		{
			onClose();
		}
	}
}
