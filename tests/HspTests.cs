using System;
using System.Collections.Generic;
using System.IO;
using NE.Hsp;
using UnityEngine;
using Xunit;

// HSPManager, the SDK API through the native plug-in's stand-in, the sample app.
public class HspTests
{
	// Records what each callback was given.
	class Answers : HSPCore.HSPLoginCB, HSPMyProfile.HSPLoadMyProfileCB, HSPCore.HSPReMappingAndMemberNoCB,
		HSPMessage.HSPSetPushNotificationCB, HSPPayment.HSPPurchaseCB, HSPRanking.HSPLoadRankingsCB,
		HSPRanking.HSPReportRankingCB, HSPSocial.HSPQueryHSPMemberNosCB, HSPProfile.HSPLoadDetailedProfileCB,
		HSPMyProfile.HSPReportNicknameCB
	{
		public readonly Dictionary<string, HSPResult> Results = new Dictionary<string, HSPResult>();
		public HSPMyProfile MyProfile;
		public HSPDetailedProfile Detailed;
		public int Rankings = -1;
		public int MemberNos = -1;

		public void OnLogin(HSPResult result, bool isPlayable) { Results["login"] = result; }
		public void OnMyProfileLoad(HSPMyProfile myProfile, HSPResult result) { MyProfile = myProfile; Results["profile"] = result; }
		public void OnIdpIDMap(HSPResult result, long prevMemberNo) { Results["mapping"] = result; }
		public void OnPushNotificationSet(HSPResult result) { Results["push"] = result; }
		public void OnPurchase(HSPResult result) { Results["purchase"] = result; }
		public void OnRankingsLoad(List<HSPRanking> rankings, int repFactor, HSPRanking.HSPRankingPeriod repPeriod, HSPResult result) { Rankings = rankings.Count; Results["rankings"] = result; }
		public void OnRankingReport(HSPResult result) { Results["report"] = result; }
		public void onHSPMemberNosReceive(Dictionary<string, long> memberNoMap, HSPResult result) { MemberNos = memberNoMap.Count; Results["memberNos"] = result; }
		public void OnDetailedProfileLoad(HSPDetailedProfile detailedProfile, HSPResult result) { Detailed = detailedProfile; Results["detailed"] = result; }
		public void OnReport(HSPResult result) { Results["nickname"] = result; }

		public HSPResult Wait(string name)
		{
			Engine.Run(1f, () => Results.ContainsKey(name));
			return Results[name];
		}
	}

	static void Start()
	{
		TestEnv.Reset();
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.First);
		Engine.Frame();
	}

	[Fact]
	public void HspManagerSignsInAGuestLoadsTheProfileAndSignsOut()
	{
		Start();
		HSPManager hsp = SA_Singleton<HSPManager>.Instance;
		Engine.Frame();
		var answers = new Answers();

		// before login: the push setting is refused and the id is the device's
		hsp.SetPushNotification(false, answers);
		Assert.Equal(HSPResult.HSPResultCode.HSP_RESULT_CODE_NOT_LOGIN, answers.Wait("push").GetCode());
		Assert.Equal(PlayerPrefsManager.GetUniqueID(), hsp.id);

		hsp.Login(HSPCore.HSPLoginType.GUEST, answers);
		Assert.True(answers.Wait("login").IsSuccess());
		Assert.True(hsp.isLogin);
		hsp.LoadProfile(answers);
		Assert.True(answers.Wait("profile").IsSuccess());
		long memberNo = HSPCore.GetInstance().GetMemberNo();
		Assert.True(memberNo > 0);
		Assert.Equal(memberNo.ToString(), hsp.id);
		Assert.Equal("", hsp.profileURL);
		Assert.Equal("guest", hsp.GetUserType);
		Assert.Equal((int)HSPCore.HSPLoginType.GUEST, PlayerPrefs.GetInt("userType", 0));

		hsp.RequestMappingToAccount(HSPCore.HSPMappingType.FACEBOOK, false, answers);
		Assert.Equal(HSPResult.HSPResultCode.HSP_RESULT_CODE_USER_CANCELED, answers.Wait("mapping").GetCode());
		Assert.Equal(HSPCore.HSPLoginType.GUEST, PlayerPrefsManager.GetUserType());

		answers.Results.Remove("push");
		hsp.SetPushNotification(false, answers);
		Assert.True(answers.Wait("push").IsSuccess());
		Assert.False(HSPMessage.IsEnablePushNotification());

		hsp.Logout();
		Engine.Run(1f, () => !hsp.hasProfile);
		Assert.False(hsp.hasProfile);
		Assert.False(hsp.isLogin);
		Assert.False(Loading.isEnable);
	}

	[Fact]
	public void SdkApiAnswersThroughTheStandIn()
	{
		Start();
		HSPCore.CreateInstance();
		var answers = new Answers();
		string folder = Engine.ResourcesPath;
		Engine.ResourcesPath = Path.Combine(Engine.DataPath, "Resources");
		Directory.CreateDirectory(Engine.ResourcesPath);
		File.WriteAllText(Path.Combine(Engine.ResourcesPath, "products.txt"),
			"id\tindex\ttype\tdata\tdescription\tpriceType\tprice\n1\t1\t2\tstone_100\t100 stones\t-1\t1200\n2\t2\t1\tgold_10\t10 gold\t2\t10\n");
		try
		{
			// before login: no purchase
			HSPPayment.Purchase("stone_100", answers);
			Assert.Equal(HSPResult.HSPResultCode.HSP_RESULT_CODE_PAYMENT_NOT_LOGGED_IN, answers.Wait("purchase").GetCode());

			HSPCore.GetInstance().Login(HSPCore.HSPOAuthProviderType.GUEST, answers);
			Assert.True(answers.Wait("login").IsSuccess());

			// the store: the game's market products, a purchase is not paid
			BillingManager billing = SA_Singleton<BillingManager>.Instance;
			Engine.Run(0.5f, () => billing.GetProductDetailInfo("stone_100") != null);
			HSPPaymentProductInfo info = billing.GetProductDetailInfo("stone_100");
			Assert.Equal(1200.0, info.GetPrice());
			Assert.Equal("JPY", info.GetCurrency());
			Assert.Null(billing.GetProductDetailInfo("gold_10"));
			bool? paid = null;
			billing.BuyItem("stone_100", (success, message) => paid = success);
			Engine.Run(1f, () => paid != null);
			Assert.False(paid);

			// rankings and social are not offered
			HSPRanking.LoadRankings(HSPCore.GetInstance().GetGameNo(), answers);
			Assert.Equal(HSPResult.HSPResultCode.HSP_RESULT_CODE_NOT_SUPPORTED_FUNCTION, answers.Wait("rankings").GetCode());
			Assert.Equal(0, answers.Rankings);
			HSPRanking.ReportRankingScore(10.0, 1, "", answers);
			Assert.Equal(HSPResult.HSPResultCode.HSP_RESULT_CODE_NOT_SUPPORTED_FUNCTION, answers.Wait("report").GetCode());
			HSPSocial.QueryHSPMemberNos(new List<string> { "someone" }, answers);
			Assert.Equal(HSPResult.HSPResultCode.HSP_RESULT_CODE_NOT_SUPPORTED_FUNCTION, answers.Wait("memberNos").GetCode());
			Assert.Equal(0, answers.MemberNos);

			// device getters and the push setting
			Assert.Equal(SystemInfo.deviceUniqueIdentifier, HSPUtil.GetUniqueDeviceID());
			Assert.Equal(3, HSPUtil.GetSystemLanguageCode().Length);
			Assert.True(HSPMessage.IsEnablePushNotification());
			HSPMessage.SetPushNotification(false, answers);
			Assert.True(answers.Wait("push").IsSuccess());
			Assert.False(HSPMessage.IsEnablePushNotification());
		}
		finally
		{
			Engine.ResourcesPath = folder;
		}
	}

	[Fact]
	public void MyProfileReportsShowInTheDetailedProfile()
	{
		Start();
		HSPCore.CreateInstance();
		var answers = new Answers();
		HSPCore.GetInstance().Login(HSPCore.HSPOAuthProviderType.GUEST, answers);
		answers.Wait("login");
		HSPMyProfile.LoadMyProfile(answers);
		answers.Wait("profile");

		answers.MyProfile.ReportNickname("", answers);
		Assert.False(answers.Wait("nickname").IsSuccess());
		answers.Results.Remove("nickname");
		answers.MyProfile.ReportNickname("Keeper", answers);
		Assert.True(answers.Wait("nickname").IsSuccess());

		Assert.Null(answers.MyProfile.GetDetailedProfile());
		answers.MyProfile.LoadDetailedProfile(answers);
		Assert.True(answers.Wait("detailed").IsSuccess());
		Assert.Equal("Keeper", answers.MyProfile.GetNickname());
		Assert.True(answers.Detailed.IsNicknameChanged());
		Assert.NotNull(answers.MyProfile.GetDetailedProfile());
	}

	[Fact]
	public void SampleAppTypedIntoThePlayer()
	{
		TestEnv.Reset();
		var printed = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(printed);
		try
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene("HSPExample");
			Engine.Frame();
			foreach (string label in new[] { "HSP example for Onebuild", "Util", "System Language Code", "Back to main",
				"Profile", "Load MyProfile", "Back to main", "Core", "GUEST", "Login", "Back to main",
				"Profile", "Load MyProfile", "Back to main", "Purchase", "Purchase", "Back to main", "Core", "Logout" })
			{
				Engine.Press(label);
				Engine.Run(0.2f);
			}
		}
		finally
		{
			Console.SetOut(console);
		}
		string text = printed.ToString();
		Assert.Contains("[System Language code]", text);
		Assert.Contains("[Code] : 1009", text);			// Load MyProfile before login: not logged in (0x1009)
		Assert.Contains("[Login type]\nGUEST", text);
		Assert.Contains("[Nickname]\nGuest", text);
		Assert.Contains("[Code] : 80008", text);		// purchase: cancelled, not paid
		Assert.Contains("[Is Logged in]\nFalse", text);
	}
}
