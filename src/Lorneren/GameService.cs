using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lorneren
{
	// Google Play Games サービス。ここには Play Games がないので、サインインなしの状態で答え、
	// 解除した実績は unlockedAchievements に記録する。
	public class GameService : SA_Singleton<GameService>
	{
		public readonly HashSet<NativeAchievementType> unlockedAchievements = new HashSet<NativeAchievementType>();

		// サーバー認証コード。Play Games にサインインしていないので失敗 (false, "") を返す。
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
