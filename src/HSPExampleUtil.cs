/*
 * Builds the text that the sample screens show in their result areas. It formats an HSPResult, a
 * named callback value, or the current HSPConfiguration. A null result or value gives an empty
 * string, so callers can append the output without checking for null.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System.Timers;
using NHSP;

/**
 * Util for HSP sample code
 */
public class HSPExampleUtil {

	public static string GetDisplayHSPResult(HSPResult result) {
		if (result != null) {
			// Code and detail code are printed in lowercase hexadecimal through the x format, so a
			// code of 255 shows as ff.
			return string.Format(">>>> Result\n[Code] : {0:x}\n[DetailCode] : {1:x}\n[Message] : {2}\n\n",
			                     result.GetCode(),
			                     result.GetDetailCode(),
			                     result.GetMessage());
		}
		return string.Empty;
	}

	public static string GetDisplayCallbackResult(string name, object value, bool isChild = false) {
		if (value != null) {
			// Child entries are indented with a tab on both the name line and the value line.
			if (isChild) {
				return string.Format("\t[{0}]\n\t{1}\n", name, value.ToString());
			} else {
				return string.Format("[{0}]\n{1}\n", name, value.ToString());
			}
		}
		return string.Empty;
	}

	public static string GetDisplayConfiguration() {
		StringBuilder builder = new StringBuilder(">>>> Configuration\n");
		builder.Append(string.Format("[Log level] : {0}\n", HSPConfiguration.LogLevel));
		builder.Append(string.Format("[Launching zone] : {0}\n", HSPConfiguration.LaunchingZone));

		// A market code other than these three adds no Market line at all.
		if (HSPConfiguration.MarketCode == "KG") {
			builder.Append(string.Format("[Market] : {0}\n", "Google Play Store"));
		} else if (HSPConfiguration.MarketCode == "KS") {
			builder.Append(string.Format("[Market] : {0}\n", "T Store"));
		} else if (HSPConfiguration.MarketCode == "KA") {
			builder.Append(string.Format("[Market] : {0}\n", "Apple Store"));
		}
		return builder.ToString();
	}

}
