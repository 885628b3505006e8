/*
 * Encodes values into, and decodes them from, a flat text message in which every field ends with a
 * "$" delimiter. The Add methods and MakeMessage append fields to a string passed by ref. The Get
 * methods read the first field and remove it from that same ref string, so a reader must call them
 * in the order the fields were written. Strings are length-prefixed, so they may contain the
 * delimiter, and dictionaries and lists start with an element count.
 */
using System.Collections.Generic;

namespace NE.Hsp
{
	/// <summary>
	/// Native plugin util.
	/// </summary>
	public class NativePluginUtil
	{
		/// <summary>
		/// Gets the system string.
		/// </summary>
		/// <returns>The system string.</returns>
		/// <param name="data">Data.</param>
		public static string GetSystemString(string data)
		{
			return data;
		}

		public class StringBuilder
		{
			const string DELIMETER = "$";
			const string STRING_TRUE = "true";
			const string STRING_FALSE = "false";

			public StringBuilder () {

			}

			#region getter
			/// <summary>
			/// Parses the text before the first delimiter, then strips it along with the delimiter:
			/// for "12$true$" it returns 12 and leaves "true$". Null or delimiter-free input
			/// returns -1 with source unchanged, so that result cannot be told apart from a stored
			/// -1. Non-numeric text makes int.Parse throw.
			/// </summary>
			public static int GetIntValue (ref string source) {
				int ret = -1;

				if (source == null) {
					return ret;
				}

				int delimiter = source.IndexOf (DELIMETER);

				if (delimiter == -1) {
					return ret;
				}

				ret = int.Parse (source.Substring (0, delimiter));

				source = source.Remove (0, delimiter + 1);

				return ret;
			}

			public static long GetLongValue (ref string source) {
				long ret = -1;

				if (source == null) {
					return ret;
				}

				int delimiter = source.IndexOf (DELIMETER);

				if (delimiter == -1) {
					return ret;
				}

				ret = long.Parse (source.Substring (0, delimiter));

				source = source.Remove (0, delimiter + 1);

				return ret;
			}

			public static double GetDoubleValue (ref string source) {
				double ret = -1;

				if (source == null) {
					return ret;
				}

				int delimiter = source.IndexOf (DELIMETER);

				if (delimiter == -1) {
					return ret;
				}

				ret = double.Parse (source.Substring (0, delimiter), System.Globalization.CultureInfo.InvariantCulture);

				source = source.Remove (0, delimiter + 1);

				return ret;
			}

			public static bool GetBoolValue (ref string source) {
				bool ret = false;

				if (source == null) {
					return ret;
				}

				int delimiter = source.IndexOf (DELIMETER);

				if (delimiter == -1) {
					return ret;
				}

				// Only the exact lowercase text "true" yields true; "True" or any other text reads
				// as false.
				ret = source.Substring (0, delimiter) == STRING_TRUE ? true : false;
				source = source.Remove (0, delimiter + 1);

				return ret;
			}

			public static string GetStringValue (ref string source) {
				string data = null;

				if (source == null) {
					return data;
				}

				int delimiter = source.IndexOf (DELIMETER);

				if (delimiter == -1) {
					return data;
				}

				// A string field is a length, a delimiter, that many characters and a closing
				// delimiter. For "3$a$b$" the length is 3, the data is "a$b", and removing 4
				// characters leaves the source empty. Because the length is used, a "$" inside the
				// text is kept.
				int length = int.Parse (source.Substring (0, delimiter));

				source = source.Remove (0, delimiter + 1);

				data = source.Substring (0, length);
				source = source.Remove (0, length + 1);		// 끝나는 DELIMETER까지 제거.

				return data;
			}
			#endregion

			#region setter
			public static void AddIntValue (ref string source, int value) {
				source = source + value + DELIMETER;
			}

			public static void AddLongValue (ref string source, long value) {
				source = source + value + DELIMETER;
			}

			public static void AddDoubleValue (ref string source, double value) {
				source = source + value + DELIMETER;
			}

			public static void AddBoolValue (ref string source, bool value) {
				if (value) {
					source = source + STRING_TRUE + DELIMETER;
				} else {
					source = source + STRING_FALSE + DELIMETER;
				}
			}

			public static void AddStringValue (ref string source, string value) {
				// A null value throws here when Length is read.
				source = source + value.Length + DELIMETER;		// 문자열의 길이
				source = source + value + DELIMETER;			// 문자열.
			}

			public static void AddValue <T> (ref string source, T value) {
				System.Type type = typeof(T);

                // Only bool, int, double, long and string are written; any other T appends
                // nothing, so a collection of such elements still records its count with no
                // entries after it.
                if (type == typeof (bool)) {
					if ((bool)(System.Object)value) {
						source = source + STRING_TRUE + DELIMETER;
					} else {
						source = source + STRING_FALSE + DELIMETER;
					}
				} else if (type == typeof (int) ||
				           type == typeof (double) ||
				           type == typeof (long)) {
					source = source + value + DELIMETER;
				} else if (type == typeof (string)) {
					source = source + ((string)(System.Object)value).Length + DELIMETER;		// 문자열의 길이
					source = source + value + DELIMETER;			// 문자열.
				}
			}

			public static void AddDictionary<TKey, TValue> (ref string source, Dictionary<TKey, TValue> dic) {
				// Writes the count, then each key followed by its value: {"a": "bc"} becomes
				// "1$1$a$2$bc$".
				source = source + dic.Count + DELIMETER;

				foreach (KeyValuePair <TKey, TValue> pair in dic) {
					AddValue<TKey> (ref source, pair.Key);
					AddValue<TValue> (ref source, pair.Value);
				}
			}

			public static void AddList<T> (ref string source, List<T> list) {
				// For example, a List<long> holding 7 and 8 becomes "2$7$8$".
				source = source + list.Count + DELIMETER;

				foreach (T value in list) {
					AddValue<T> (ref source, value);
				}
			}

			public static string MakeMessage (params object[] args)
			{
				// Arguments are appended in order, and an argument of any unlisted type, such as a
				// float or a Dictionary<string, int>, adds nothing. For example, MakeMessage(1,
				// true, "hi") gives "1$true$2$hi$".
				string message = string.Empty;
				
				foreach (object param in args) {

					// message 생성처리.
					if (param is int) {
						AddIntValue (ref message, (int)param);
					} else if (param is long) {
						AddLongValue (ref message, (long)param);
					} else if (param is double) {
						AddDoubleValue (ref message, (double)param);
					}  else if (param is bool) {
						AddBoolValue (ref message, (bool)param);
					} else if (param is string) {
						AddStringValue (ref message, (string)param);
					} else if (param is Dictionary<string, string>) {
						AddDictionary (ref message, (Dictionary<string, string>)param);
					} else if (param is List<string>) {
						AddList (ref message, (List<string>)param);
					} else if (param is List<long>) {
						AddList (ref message, (List<long>)param);
					} else if (param is List<int>) {
						AddList (ref message, (List<int>)param);
					}
				}

				return message;
			}
			#endregion
		}
	}
}
