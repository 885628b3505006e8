using System;
using UnityEngine;

public static class Log
{
	public static void e(Exception exception)
	{
		Debug.LogException(exception);
	}
}
