namespace NE.Hsp
{
	/// <summary>
	/// HspNativeBridge.ConfigCall/ConfigGet 의 설정 키.
	/// </summary>
	public static class HspConfig
	{
		public const int LAUNCHING_ZONE = 0;
		public const int LOG_LEVEL = 1;
		public const int MARKET_CODE = 2;
		public const int TIMEOUT_TCP = 3;
		public const int TIMEOUT_HTTP = 4;
		public const int USE_UI_FOR_VERSION_CHECK = 5;
		public const int USE_UI_FOR_MAINTENANCE = 6;
		public const int USE_PUSH = 7;
		public const int USE_WEBVIEW_HARDWAREACCELATED = 8;
		public const int CONFIG_INFO = 9;
	}
}
