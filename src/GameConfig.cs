using UnityEngine;

// HSP Game Config: 시작할 때 한 번만 초기화하는 설정
public class GameConfig
{
	private static GameConfig s_instance;

	public static GameConfig Instance
	{
		get
		{
			if (s_instance == null)
				s_instance = new GameConfig();
			return s_instance;
		}
	}

	private bool isInit;

	public void Init()
	{
		if (isInit)
			return;
		isInit = true;
		Debug.Log("GameConfig.Init : server " + Config.BASE_URL + ", version " + Config.CURRENT_GAME_VERSION);
	}
}
