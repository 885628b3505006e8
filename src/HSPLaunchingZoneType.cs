/// <summary>
/// HSP launching zone (HSPConfiguration.LaunchingZone).
/// </summary>
public enum HSPLaunchingZoneType
{
	ALPHA_KR,
	ALPHA_JP,
	KAKAOGAME,
	REAL_JP,
	REAL_US,
	REAL_TOAST,
	REAL_TOAST_CN,
}
