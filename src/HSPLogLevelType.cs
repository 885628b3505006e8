/// <summary>
/// Native SDK log level (HSPConfiguration.LogLevel).
/// </summary>
public enum HSPLogLevelType
{
	NONE,
	LOW,
	MIDDLE,
	HIGH,
}
