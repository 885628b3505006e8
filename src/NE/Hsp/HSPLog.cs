namespace NE.Hsp
{
	using System;
	using UnityEngine;

	/// <summary>
	/// HSP Unity SDK 로그. LogLevel 보다 낮은 단계의 로그는 출력하지 않는다.
	/// </summary>
	public static class HSPLog
	{
		public static LogLevelType LogLevel = LogLevelType.INFO;
		public static string ComponentName = "HSPUnitySDK";

		public static void Debug(string message)
		{
			if (LogLevel <= LogLevelType.DEBUG)
			{
				UnityEngine.Debug.Log(Format(message, null, null));
			}
		}

		public static void Info(string message, string tag = null, Exception exception = null)
		{
			if (LogLevel <= LogLevelType.INFO)
			{
				UnityEngine.Debug.Log(Format(message, tag, exception));
			}
		}

		public static void Warn(string message)
		{
			if (LogLevel <= LogLevelType.WARN)
			{
				UnityEngine.Debug.LogWarning(Format(message, null, null));
			}
		}

		public static void Error(string message, string tag = null, Exception exception = null)
		{
			if (LogLevel <= LogLevelType.ERROR)
			{
				UnityEngine.Debug.LogError(Format(message, tag, exception));
			}
		}

		static string Format(string message, string tag, Exception exception)
		{
			string log = "[" + ComponentName + "] ";
			if (!string.IsNullOrEmpty(tag))
			{
				log += "[" + tag + "] ";
			}
			log += message;
			if (exception != null)
			{
				log += "\n" + exception;
			}
			return log;
		}
	}
}
