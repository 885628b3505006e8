using System.Collections.Generic;
using UnityEngine;
using Xunit;

// World map, the tutorial's cut-scenes, account linking, rankings, events and logs (J03, J09, J12, J33, J34, J36).
public class WorldMapTests
{
	class MappingResult : HSPCore.HSPReMappingAndMemberNoCB
	{
		public HSPResult result;
		public void OnIdpIDMap(HSPResult hspResult, long prevMemberNo) { result = hspResult; }
	}

	// J36: the game's logs reach AppsFlyer and Toast; a price that is not a number is logged as 0.
	[Fact]
	public void LogsReachTheAnalyticsServices()
	{
		TestEnv.Reset();
		AppsFlyer.Calls.Clear();
		Toast.Analytics.GameAnalytics.Calls.Clear();

		SendLog.Send(SendLog.LogType.Register);
		SendLog.Send(SendLog.LogType.Login, new Dictionary<string, string> { { "userID", "42" } });
		SendLog.Send(SendLog.LogType.Purchase, new Dictionary<string, string> {
			{ "productType", "stone" }, { "productTake", "100" }, { "price", "not a price" }, { "currencyCode", "JPY" } });

		Assert.Equal(new[] { "trackRichEvent", "setCustomerUserID", "trackRichEvent" }, AppsFlyer.Calls.ConvertAll(c => c.Key));
		Assert.Equal("first_start", AppsFlyer.Calls[0].Value[0]);
		Assert.Equal("42", AppsFlyer.Calls[1].Value[0]);
		Assert.Equal("Purchase", AppsFlyer.Calls[2].Value[0]);
		Assert.Equal(new object[] { "stone_100", 0f, 0f, "JPY", 1 }, Toast.Analytics.GameAnalytics.Calls[0].Value);
	}

	// J03: linking the guest account: Google has no Play Games sign-in here, the HSP service refuses Facebook;
	// the user type stays guest. The popup that chooses which save to keep runs its OK action.
	[Fact]
	public void AccountLinkingIsRefusedAndTheSelectPopupChooses()
	{
		TestEnv.Reset();
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.First);
		Engine.Frame();
		HSPManager manager = SA_Singleton<HSPManager>.Instance;
		Engine.Frame();
		Assert.NotNull(HSPCore.GetInstance());

		MappingResult google = new MappingResult(), facebook = new MappingResult();
		manager.RequestMappingToAccount(HSPCore.HSPMappingType.GOOGLE, false, google);
		manager.RequestMappingToAccount(HSPCore.HSPMappingType.FACEBOOK, false, facebook);
		Engine.Run(0.5f, () => facebook.result != null);
		Assert.Equal(1, google.result.GetCode());
		Assert.False(facebook.result.IsSuccess());
		Assert.NotEqual(HSPCore.HSPLoginType.FACEBOOK, PlayerPrefsManager.GetUserType());

		bool kept = false;
		EarthKeeperPopupUI.ShowAccountSelectPopup("guest", "3", "linked", "12", () => kept = true, null, null);
		AccountSelectPopup popup = Object.FindObjectOfType<AccountSelectPopup>();
		Assert.Equal("linked", popup.userNameLabel.text);
		popup.OnClickOK();
		Assert.True(kept);
	}
}
