/// <summary>
/// iOS market of the build (HSPUnityPluginController.iosMarket).
/// </summary>
public enum HSPIOSMarkets
{
	APPLE,
}
