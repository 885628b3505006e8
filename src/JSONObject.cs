using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

// JSON 오브젝트: 서버 응답과 데이터 테이블의 행을 읽는다.
// 값은 null / string / long / double / bool / JSONObject / List<object> 로 가진다.
// 게터는 관대함: 숫자 문자열은 숫자로, 숫자는 문자열로 읽을 수 있다. 키가 없거나 null 이거나 못 읽을 때는 기본값.
public class JSONObject
{
	private Dictionary<string, object> m_fields = new Dictionary<string, object>();

	public JSONObject()
	{
	}

	// 빈 문자열은 빈 오브젝트 (DataTable 은 테이블이 없을 때 "" 를 넘긴다)
	public JSONObject(string text)
	{
		if (string.IsNullOrWhiteSpace(text))
			return;

		object value;
		try
		{
			using (JsonDocument document = JsonDocument.Parse(text))
				value = ReadValue(document.RootElement);
		}
		catch (JsonException e)
		{
			throw new FormatException("JSONObject: " + e.Message, e);
		}
		JSONObject obj = value as JSONObject;
		if (obj == null)
			throw new FormatException("JSONObject: the text is not a JSON object");
		m_fields = obj.m_fields;
	}

	public object Get(string key)
	{
		object value;
		if (key != null && m_fields.TryGetValue(key, out value))
			return value;
		return null;
	}

	public int GetInt(string key, int defaultValue = 0)
	{
		double number;
		if (!TryGetNumber(Get(key), out number))
			return defaultValue;
		return (int)number;
	}

	public long GetLong(string key, long defaultValue = 0)
	{
		object value = Get(key);
		if (value is long)
			return (long)value;
		long parsed;
		if (value is string && long.TryParse(((string)value).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed))
			return parsed;
		double number;
		if (!TryGetNumber(value, out number))
			return defaultValue;
		return (long)number;
	}

	public float GetFloat(string key, float defaultValue = 0f)
	{
		double number;
		if (!TryGetNumber(Get(key), out number))
			return defaultValue;
		return (float)number;
	}

	public string GetString(string key, string defaultValue = "")
	{
		object value = Get(key);
		if (value == null)
			return defaultValue;
		if (value is string)
			return (string)value;
		if (value is JSONObject || value is List<object>)
			return ToJson(value);
		return ScalarToString(value);
	}

	// true / false, 0 이 아닌 숫자, 문자열 "true" / "false" / 숫자
	public bool GetBoolean(string key, bool defaultValue = false)
	{
		object value = Get(key);
		if (value is bool)
			return (bool)value;
		if (value is string)
		{
			string text = ((string)value).Trim();
			if (string.Equals(text, "true", StringComparison.OrdinalIgnoreCase))
				return true;
			if (string.Equals(text, "false", StringComparison.OrdinalIgnoreCase))
				return false;
		}
		double number;
		if (TryGetNumber(value, out number))
			return number != 0;
		return defaultValue;
	}

	public JSONObject GetJSONObject(string key)
	{
		return Get(key) as JSONObject;
	}

	// 배열 안의 오브젝트 (오브젝트가 아닌 요소는 건너뜀). 배열이 아니면 null.
	public List<JSONObject> GetJSONList(string key)
	{
		List<object> list = Get(key) as List<object>;
		if (list == null)
			return null;
		List<JSONObject> result = new List<JSONObject>();
		foreach (object item in list)
		{
			JSONObject obj = item as JSONObject;
			if (obj != null)
				result.Add(obj);
		}
		return result;
	}

	public List<int> GetIntList(string key)
	{
		List<int> result = new List<int>();
		foreach (object item in GetScalarList(key))
		{
			double number;
			if (TryGetNumber(item, out number))
				result.Add((int)number);
		}
		return result;
	}

	public List<float> GetFloatList(string key)
	{
		List<float> result = new List<float>();
		foreach (object item in GetScalarList(key))
		{
			double number;
			if (TryGetNumber(item, out number))
				result.Add((float)number);
		}
		return result;
	}

	public override string ToString()
	{
		return ToJson(this);
	}

	// 배열, 또는 "1,2,3" / "1/2/3" 문자열, 또는 숫자 하나
	private List<object> GetScalarList(string key)
	{
		object value = Get(key);
		List<object> list = value as List<object>;
		if (list != null)
			return list;
		List<object> result = new List<object>();
		if (value is string)
		{
			string text = ((string)value).Trim();
			if (text.StartsWith("[") && text.EndsWith("]"))
				text = text.Substring(1, text.Length - 2);
			foreach (string part in text.Split(new char[] { ',', '/' }, StringSplitOptions.RemoveEmptyEntries))
				result.Add(part.Trim());
		}
		else if (value != null)
		{
			result.Add(value);
		}
		return result;
	}

	private static bool TryGetNumber(object value, out double number)
	{
		number = 0;
		if (value is long)
		{
			number = (long)value;
			return true;
		}
		if (value is double)
		{
			number = (double)value;
			return true;
		}
		if (value is bool)
		{
			number = (bool)value ? 1 : 0;
			return true;
		}
		if (value is string)
			return double.TryParse(((string)value).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		return false;
	}

	private static string ScalarToString(object value)
	{
		if (value is bool)
			return (bool)value ? "true" : "false";
		if (value is double)
			return ((double)value).ToString("R", CultureInfo.InvariantCulture);
		if (value is long)
			return ((long)value).ToString(CultureInfo.InvariantCulture);
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	// 딕셔너리·리스트·배열·숫자형을 JSONObject 값의 형태로 맞춘다
	private static object Normalize(object value)
	{
		if (value == null || value is string || value is bool || value is long || value is double || value is JSONObject)
			return value;
		if (value is Enum)
			return Convert.ToInt64(value, CultureInfo.InvariantCulture);
		if (value is float || value is decimal)
			return Convert.ToDouble(value, CultureInfo.InvariantCulture);
		if (value is int || value is short || value is byte || value is sbyte || value is ushort || value is uint || value is ulong)
			return Convert.ToInt64(value, CultureInfo.InvariantCulture);
		if (value is char)
			return value.ToString();
		IDictionary dictionary = value as IDictionary;
		if (dictionary != null)
		{
			JSONObject obj = new JSONObject();
			foreach (DictionaryEntry entry in dictionary)
				obj.m_fields[Convert.ToString(entry.Key, CultureInfo.InvariantCulture)] = Normalize(entry.Value);
			return obj;
		}
		IEnumerable enumerable = value as IEnumerable;
		if (enumerable != null)
		{
			List<object> list = new List<object>();
			foreach (object item in enumerable)
				list.Add(Normalize(item));
			return list;
		}
		return value.ToString();
	}

	#region 쓰기

	// 값 (Dictionary / List / 배열 / JSONObject / 스칼라) 을 JSON 텍스트로 만든다. 요청 본문에도 쓴다.
	internal static string ToJson(object value)
	{
		StringBuilder sb = new StringBuilder();
		Write(sb, Normalize(value));
		return sb.ToString();
	}

	private static void Write(StringBuilder sb, object value)
	{
		if (value == null)
		{
			sb.Append("null");
		}
		else if (value is string)
		{
			WriteString(sb, (string)value);
		}
		else if (value is JSONObject)
		{
			sb.Append('{');
			bool first = true;
			foreach (KeyValuePair<string, object> pair in ((JSONObject)value).m_fields)
			{
				if (!first)
					sb.Append(',');
				first = false;
				WriteString(sb, pair.Key);
				sb.Append(':');
				Write(sb, pair.Value);
			}
			sb.Append('}');
		}
		else if (value is List<object>)
		{
			sb.Append('[');
			bool first = true;
			foreach (object item in (List<object>)value)
			{
				if (!first)
					sb.Append(',');
				first = false;
				Write(sb, item);
			}
			sb.Append(']');
		}
		else if (value is double && (double.IsNaN((double)value) || double.IsInfinity((double)value)))
		{
			sb.Append("null");
		}
		else
		{
			sb.Append(ScalarToString(value));
		}
	}

	private static void WriteString(StringBuilder sb, string text)
	{
		sb.Append('"').Append(JsonEncodedText.Encode(text, JavaScriptEncoder.UnsafeRelaxedJsonEscaping).Value).Append('"');
	}

	#endregion

	#region TSV

	// 탭 구분 텍스트 (1번째 줄 = 열 이름) 를 행 오브젝트의 JSON 배열로 만든다.
	// 셀 서식:
	//   빈칸        → 그 열의 키를 쓰지 않음 (Get 은 null, GetXxx(key, def) 는 def)
	//   숫자        → 숫자 (JSON 숫자 서식인 것만. "007" 같은 건 문자열 그대로)
	//   true/false  → 불리언 (대소문자 구분 없음)
	//   "[1,2,3]" 또는 "1,2,3" (쉼표 포함) → 배열 (GetIntList / GetFloatList 로 읽음). 요소의 숫자는 숫자.
	//     설명문의 쉼표는 데이터에서 "[.]" 로 쓰기로 약속 (읽는 쪽이 "," 로 되돌림) 했으므로, 쉼표는 배열에만 쓰인다.
	//   그 외        → 문자열 ("a/b/c" 의 슬래시 구분은 문자열 그대로, 읽는 쪽이 나눈다)
	// 줄 끝의 \r 은 뗀다. 빈 줄과 모든 셀이 빈 줄은 건너뛴다.
	public static string TsvToJson(string tsv)
	{
		List<object> rows = new List<object>();
		if (tsv == null)
			return "[]";
		if (tsv.Length > 0 && tsv[0] == '\uFEFF')
			tsv = tsv.Substring(1);

		string[] lines = tsv.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
		string[] header = null;
		foreach (string line in lines)
		{
			if (line.Trim().Length == 0)
				continue;
			string[] cells = line.Split('\t');
			if (header == null)
			{
				header = new string[cells.Length];
				for (int i = 0; i < cells.Length; i++)
					header[i] = cells[i].Trim();
				continue;
			}

			JSONObject row = new JSONObject();
			for (int i = 0; i < header.Length && i < cells.Length; i++)
			{
				if (header[i].Length == 0)
					continue;
				string cell = cells[i].Trim();
				if (cell.Length == 0)
					continue;
				row.m_fields[header[i]] = CellValue(cell);
			}
			if (row.m_fields.Count > 0)
				rows.Add(row);
		}
		return ToJson(rows);
	}

	private static object CellValue(string cell)
	{
		bool bracketed = cell.Length >= 2 && cell[0] == '[' && cell[cell.Length - 1] == ']' && cell != "[.]";
		if (bracketed || cell.Contains(","))
		{
			string inner = bracketed ? cell.Substring(1, cell.Length - 2) : cell;
			List<object> list = new List<object>();
			foreach (string part in inner.Split(','))
			{
				string item = part.Trim();
				if (item.Length > 0)
					list.Add(ScalarCell(item));
			}
			return list;
		}
		return ScalarCell(cell);
	}

	private static object ScalarCell(string cell)
	{
		if (string.Equals(cell, "true", StringComparison.OrdinalIgnoreCase))
			return true;
		if (string.Equals(cell, "false", StringComparison.OrdinalIgnoreCase))
			return false;
		if (IsJsonNumber(cell))
			return ParseNumber(cell);
		return cell;
	}

	private static bool IsJsonNumber(string text)
	{
		int i = 0;
		int n = text.Length;
		if (i < n && text[i] == '-')
			i++;
		if (i >= n || !char.IsDigit(text[i]))
			return false;
		if (text[i] == '0' && i + 1 < n && char.IsDigit(text[i + 1]))
			return false;
		while (i < n && char.IsDigit(text[i]))
			i++;
		if (i < n && text[i] == '.')
		{
			i++;
			if (i >= n || !char.IsDigit(text[i]))
				return false;
			while (i < n && char.IsDigit(text[i]))
				i++;
		}
		if (i < n && (text[i] == 'e' || text[i] == 'E'))
		{
			i++;
			if (i < n && (text[i] == '+' || text[i] == '-'))
				i++;
			if (i >= n || !char.IsDigit(text[i]))
				return false;
			while (i < n && char.IsDigit(text[i]))
				i++;
		}
		return i == n;
	}

	private static object ParseNumber(string text)
	{
		long integer;
		if (text.IndexOfAny(new char[] { '.', 'e', 'E' }) < 0 && long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out integer))
			return integer;
		return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	#endregion

	#region 읽기

	// System.Text.Json 으로 읽고, 값을 JSONObject 값의 형태 (long / double / string / bool / null / JSONObject / List<object>) 로 만든다
	private static object ReadValue(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				JSONObject obj = new JSONObject();
				foreach (JsonProperty property in element.EnumerateObject())
					obj.m_fields[property.Name] = ReadValue(property.Value);
				return obj;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray())
					list.Add(ReadValue(item));
				return list;
			case JsonValueKind.String: return element.GetString();
			case JsonValueKind.Number: return ParseNumber(element.GetRawText());
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}

	#endregion
}
