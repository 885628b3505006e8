/*
 * Loads the "items" sheet into a static map of ItemData keyed by item id. For each row, InsertData
 * walks a fixed list of column names and fills local defaults from whichever columns are present.
 * It then builds one ItemData per new id. The id, price and the two values are kept in CSecureVar
 * wrappers and read back through the properties.
 */
using UnityEngine;
using System.Collections.Generic;
using CytaVan;

public class ItemData
{
	public string[] m_desc = new string[(int)LangPack.LangType.OutOfIndex];

	private CSecureVar<int> se_itemID = new CSecureVar<int>();
	private CSecureVar<int> se_price = new CSecureVar<int>();
	private CSecureVar<float> se_value = new CSecureVar<float>();
	private CSecureVar<float> se_value2 = new CSecureVar<float>();

	public ItemData( int itemID, string name, string[] decript, string itemIcon, int price, string color, float value, float value2, int cost )
	{
		this.itemID = itemID;
		this.name = name;
		this.m_desc = decript;
		this.itemIcon = itemIcon;
		this.itemID = itemID;
		this.price = price;
		this.value = value;
		this.value2 = value2;
		this.cost = cost;
		// Each slash-separated part is divided by 255, so "255/128/0" gives (1, ≈0.502, 0). Parts
		// beyond the third are ignored, missing parts stay 0, and a part float.Parse cannot read
		// throws.
		string[] colorString = color.Split( '/' );
		float[] colors = new float[3];
		for( int i = 0 ; i < colorString.Length && i < colors.Length ; ++i )
		{
			colors[i] = float.Parse( colorString[i] ) / (float)255;
		}
		itemColor = new Color( colors[0], colors[1], colors[2], 1 );
	}

	public int itemID { get { return se_itemID.Get(); } private set { se_itemID.Set( value ); } }
	public string name { get; private set; }
	public string descript { get { return m_desc[(int)LangPack.langType]; } }
	public string itemIcon { get; private set; }
	public Color itemColor { get; private set; }
	public int cost { get; private set; }
	public int price { get { return se_price.Get(); } private set { se_price.Set( value ); } }
	public float value { get { return se_value.Get(); } private set { se_value.Set( value ); } }
	public float value2 { get { return se_value2.Get(); } private set { se_value2.Set( value ); } }
}

public class ItemTable : Lorneren.DataTable
{
	private const string tableName = "items";
	/// <summary>
	/// Columns read for each row. A name with no case in the switch below, such as "class", is
	/// looked up but has no effect.
	/// </summary>
	private string[] keyNames = new string[]
	{
		"class",
		"id",
		"color",
		"description",
		"descriptionEng",
		"descriptionCha",
		"descriptionSpa",
		"icon",
		"name",
		"price",
		"value",
		"value2",
		"cost"
	};

	private static Dictionary<int, ItemData> s_itemDataList = new Dictionary<int, ItemData>();
	public static Dictionary<int, ItemData> itemDataList { get { return s_itemDataList; } }

	public static void LoadTable()
	{
		s_itemDataList.Clear();

		ItemTable table = new ItemTable();
		table.LoadFile( tableName, true );
	}

	public override void InsertData( List<JSONObject> datas )
	{
		foreach( JSONObject data in datas )
		{
			int itemID = -1;
			string name = string.Empty;
			string[] m_desc = new string[(int)LangPack.LangType.OutOfIndex];
			string icon = string.Empty;
			int price = 0;
			// Defaults used when a column is absent: black colour, cost 1 and id -1.
			string color = "00/00/00";
			float value = 0.0f;
			float value2 = 0.0f;
			int cost = 1;
			foreach( string key in keyNames )
			{
				if( data.Get( key ) == null )
					continue;

				switch( key )
				{
					case "id":
						itemID = data.GetInt( key );
						break;
					case "name":
						name = data.GetString( key );
						break;
					case "description":
						LangPack.LangType langType = LangPack.LangType.JPN;
						m_desc[(int)langType] = data.GetString( key );
						//- 설명서의 ,(콤마)를 파싱해주기 전에 미리 바껴짐.
						//- 따라서 ,(콤마)를 [.]으로 바꿔넣은 후 배열을 만들고 다시 변경해줌
						m_desc[(int)langType] = m_desc[(int)langType].Replace( "[.]", "," );
						break;
					case "descriptionEng":
						// Characters 11 to 13 of "descriptionEng" are "Eng", which is upper-cased
						// to "ENG" to pick LangType.ENG.
						string langKey = key.Substring( 11, 3 ).ToUpper();
						langType = Util.Parse<LangPack.LangType>( langKey );
						m_desc[(int)langType] = data.GetString( key );
						m_desc[(int)langType] = m_desc[(int)langType].Replace( "[.]", "," );
						break;
					case "icon":
						icon = data.GetString( key );
						break;
					case "price":
						price = data.GetInt( key );
						break;
					case "color":
						color = data.GetString( key );
						break;
					case "value":
						value = data.GetFloat( key );
						break;
					case "value2":
						value2 = data.GetFloat( key );
						break;
					case "cost":
						// Passes 1 as GetInt's default, which matches the initial value of cost.
						cost = data.GetInt( key, 1 );
						break;
				}
			}
			// The first row for an id wins. Later duplicates are dropped, including any further
			// rows that have no id column and so share id -1.
			if( !s_itemDataList.ContainsKey( itemID ) )
			{
				ItemData itemData = new ItemData( itemID, name, m_desc, icon, price, color, value, value2, cost );
				s_itemDataList.Add( itemID, itemData );
			}
		}
	}
}
