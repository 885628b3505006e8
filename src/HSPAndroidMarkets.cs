/// <summary>
/// Android market of the build (HSPUnityPluginController.androidMarket); HspCoreImpl maps it to the market code and store id.
/// </summary>
public enum HSPAndroidMarkets
{
	GOOGLE,
	TSTORE,
	_360,
	BAIDU,
	XIAOMI,
	UC,
	BILIBILI,
	FLYME,
	_37,
	RAKUTEN,
	HUAWEI,
	OPPO,
	WANDOU,
	ANZHI,
	OTAKU,
	OTAKUCHANNEL,
}
