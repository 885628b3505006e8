namespace NE.Hsp
{
	/// <summary>
	/// HSPUnityPluginController 가 Awake 에서 채우는 플러그인 설정.
	/// ObjectName 은 네이티브가 UnitySendMessage 로 응답을 보내는 GameObject 의 이름이다.
	/// </summary>
	public static class HSPUnityPlugin
	{
		public static string ObjectName;
		public static int GameNo;
		public static string GameId;
		public static string GameVersion;
		public static HSPLaunchingZoneType ServiceZone;
		public static LogLevelType LogLevel = LogLevelType.INFO;
		public static HSPAndroidMarkets AndroidMarket;
		public static HSPIOSMarkets IOSMarket;
		public static bool UseUiForVersionCheck;
		public static bool UseUiForWelcomeMessage;
		public static bool UseUiForMaintenance;

		public static string Version
		{
			get
			{
				return "1.0.0";
			}
		}
	}
}
