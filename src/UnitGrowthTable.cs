using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unit growth table.
/// ユニットの成長データ情報テーブル
/// </summary>
public class UnitGrowthTable : Lorneren.DataTable
{
    /// <summary>
    /// The name of the table.
    /// テーブル名称
    /// </summary>
    private const string tableName = "unitGrowths";
    
    /// <summary>
    /// 読み込むキー名
    /// </summary>
    private string[] keyNames = new string[]{"class", "id", "attackRate", "energyRate", "hpRate", "speedRate", "type"};
    
    /// <summary>
    /// The s_item data list.
    /// 成長データ
    /// </summary>
	private static Dictionary<Lorneren.GrowthType, UnitGrowthData> s_itemDataList = new Dictionary<Lorneren.GrowthType, UnitGrowthData>();

    /// <summary>
    /// Gets the item data list.
    /// 成長データ取得
    /// </summary>
    /// <value>
    /// The item data list.
    /// </value>
    public static Dictionary<Lorneren.GrowthType, UnitGrowthData> itemDataList {
		get {
			return s_itemDataList;
		}
	}

    /// <summary>
    /// Loads the table.
    /// テーブルロード
    /// </summary>
	public static void LoadTable() {
		// The list is cleared before loading because InsertData never clears it. Without this,
		// earlier entries would stay, and new rows for the same type would be ignored.
		s_itemDataList.Clear ();
		UnitGrowthTable itemDataTable = new UnitGrowthTable();
		itemDataTable.LoadFile( UnitGrowthTable.tableName, true);
	}

    /// <summary>
    /// Inserts the data.
    /// テーブルデータ挿入
    /// </summary>
    /// <param name='datas'>
    /// Datas.
    /// </param>
    public override void InsertData(List<JSONObject> datas)
	{
		foreach(JSONObject data in datas) {
			// A row without a non-empty type key is filed under Defense.
			Lorneren.GrowthType type = Lorneren.GrowthType.Defense;
			
			// Any rate key missing from a row leaves that rate at 0.
			float hpRate = 0;
			float attackRate = 0;
			float speedRate = 0;
			float enegryRate = 0;

            foreach (string keyName in this.keyNames)
            {
                // キーがない場合は飛ばし
                if (data.Get(keyName) == null) continue;

                switch (keyName)
                {
                    case "type":
                        if (data.GetString(keyName) != string.Empty)
                        {
                            type = Util.Parse<Lorneren.GrowthType>(data.GetString(keyName));
                        }
                        break;

                    case "hpRate":
                        hpRate = data.GetFloat(keyName);
                        break;

                    case "attackRate":
                        attackRate = data.GetFloat(keyName);
                        break;

                    case "speedRate":
                        speedRate = data.GetFloat(keyName);
                        break;

                    // The JSON key is spelled energyRate, while the field is enegryRate.
                    case "energyRate":
                        enegryRate = data.GetFloat(keyName);
                        break;
                }
            }

			// The first row for each growth type wins. Later rows with the same type are dropped
			// without notice.
			if(!s_itemDataList.ContainsKey(type)) {
				UnitGrowthData itemData = new UnitGrowthData((int)type, hpRate, attackRate, speedRate, enegryRate);
				s_itemDataList.Add(type, itemData);
			}		
		}	
	}
}
