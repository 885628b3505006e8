namespace NE.Hsp
{
	/// <summary>
	/// Unity 쪽 HSP 로그 단계 (HSPLog.LogLevel). 아래로 갈수록 적게 출력한다.
	/// </summary>
	public enum LogLevelType
	{
		DEBUG,
		INFO,
		WARN,
		ERROR,
		NONE,
	}
}
