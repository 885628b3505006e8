using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lorneren
{
	// Google Play Games 서비스. 여기에는 Play Games 가 없으므로 로그인하지 않은 상태로 답하고,
	// 달성한 업적은 unlockedAchievements 에 기록한다.
	public class GameService : SA_Singleton<GameService>
	{
		public readonly HashSet<NativeAchievementType> unlockedAchievements = new HashSet<NativeAchievementType>();

		// 서버 인증 코드. Play Games 에 로그인하지 않았으므로 실패 (false, "") 를 돌려준다.
		public void GetServerAuthCode(Action<bool, string> callback)
		{
			if (callback != null)
				callback(false, string.Empty);
		}

		public void UnlockAchievement(NativeAchievementType type, Action<bool> callback)
		{
			unlockedAchievements.Add(type);
			Debug.Log("GameService.UnlockAchievement : " + type);
			if (callback != null)
				callback(true);
		}

		public static void Logout()
		{
			if (HasInstance)
				Instance.unlockedAchievements.Clear();
		}
	}
}
