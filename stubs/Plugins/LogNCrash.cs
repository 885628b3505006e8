// Stand-in for Toast.LogNCrash.LogNCrash (NHN Toast Log & Crash Unity SDK): records Initialize in Calls; sends nothing.
using System.Collections.Generic;

namespace Toast.LogNCrash
{
	public class LogNCrash
	{
		// (method, arguments) of each call, oldest first.
		public static readonly List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();

		public static void Initialize()
		{
			Calls.Add(new KeyValuePair<string, object[]>("Initialize", new object[0]));
		}
	}
}
