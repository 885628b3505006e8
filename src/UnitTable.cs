using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unit table.
/// ユニット情報
/// </summary>
public class UnitTable : Lorneren.DataTable
{
    /// <summary>
    /// The name of the table.
    /// テーブル名称
    /// </summary>
    private const string tableName = "units";

    /// <summary>
    /// The s_player unit data list.
    /// プレイヤーユニット情報リスト
    /// </summary>
    private static Dictionary<int, UnitData> s_playerUnitDataList = new Dictionary<int, UnitData>();
    
    /// <summary>
    /// The s_enemy unit data list.
    /// 敵ユニット情報リスト
    /// </summary>
    private static Dictionary<int, UnitData> s_enemyUnitDataList = new Dictionary<int, UnitData>();

    /// <summary>
    /// The s_summon unit data list.
    /// 召喚ユニット情報リスト
    /// </summary>
    private static Dictionary<int, UnitData> s_summonUnitDataList = new Dictionary<int, UnitData>();

    /// <summary>
    /// Gets the player unit data list.
    /// プレイヤーユニット情報リスト取得
    /// </summary>
    /// <value>
    /// The player unit data list.
    /// </value>
    public static Dictionary<int, UnitData> playerUnitDataList {
        get {
            return s_playerUnitDataList;
        }
    }
    
    /// <summary>
    /// Gets the enemy unit data list.
    /// 敵ユニット情報リスト取得
    /// </summary>
    /// <value>
    /// The enemy unit data list.
    /// </value>
    public static Dictionary<int, UnitData> enemyUnitDataList {
        get {
            return s_enemyUnitDataList;
        }
    }

    /// <summary>
    /// Gets the summon unit data list.
    /// 召喚ユニット情報リスト取得
    /// </summary>
    /// <value>
    /// The summon unit data list.
    /// </value>
    public static Dictionary<int, UnitData> summonUnitDataList {
        get {
            return s_summonUnitDataList;
        }
    }

    /// <summary>
    /// Gets the unit data.
    /// ユニット情報取得（引数にてカテゴリ分け）
    /// </summary>
    /// <returns>
    /// The unit data.
    /// </returns>
    /// <param name='unitID'>
    /// Unit ID.
    /// </param>
    public static UnitData GetUnitData(int unitID)
    {
        // The ID bands are: above 4000 is summon, 1001 to 4000 is enemy, and 1000 or below
        // (including 0 and negatives) is player. For example, 4000 is enemy and 1000 is player.
        // These bands must match the split in InsertData.
        if (unitID > 4000) {
            return GetSummonUnitData(unitID);
        } else {
            if (unitID > 1000) {
                return GetEnemyUnitData(unitID);
            } else {
                return GetPlayerUnitData(unitID);
            }
        }
    }

    /// <summary>
    /// Gets the summon unit data.
    /// 召喚ユニット情報取得
    /// </summary>
    /// <returns>
    /// The summon unit data.
    /// </returns>
    /// <param name='unitID'>
    /// Unit ID.
    /// </param>
    private static UnitData GetSummonUnitData(int unitID)
    {
        // This returns null when the ID is not loaded, and the enemy and player lookups below do
        // the same.
        if (s_summonUnitDataList.ContainsKey(unitID)) {
            return s_summonUnitDataList[unitID];
        }

        return null;
    }

    /// <summary>
    /// Gets the enemy unit data.
    /// 敵ユニット情報取得
    /// </summary>
    /// <returns>
    /// The enemy unit data.
    /// </returns>
    /// <param name='unitID'>
    /// Unit ID.
    /// </param>
    private static UnitData GetEnemyUnitData(int unitID)
    {
        if (s_enemyUnitDataList.ContainsKey(unitID)) {
            return s_enemyUnitDataList[unitID];
        }

        return null;
    }

    /// <summary>
    /// Gets the player unit data.
    /// プレイヤーユニット情報取得
    /// </summary>
    /// <returns>
    /// The player unit data.
    /// </returns>
    /// <param name='unitID'>
    /// Unit ID.
    /// </param>
    private static UnitData GetPlayerUnitData(int unitID)
    {
        if (s_playerUnitDataList.ContainsKey(unitID)) {
            return s_playerUnitDataList[unitID];
        }

        return null;
    }

    /// <summary>
    /// Inserts the data.
    /// データ挿入
    /// </summary>
    /// <param name='datas'>
    /// Datas.
    /// </param>
    public override void InsertData(List<JSONObject> datas) {
        // All three lists are cleared so that a reload replaces their contents rather than merging
        // into them.
        s_playerUnitDataList.Clear();
        s_enemyUnitDataList.Clear();
        s_summonUnitDataList.Clear();

        foreach(JSONObject data in datas) {
            // A row whose name is empty or the literal text "null" is skipped entirely and never
            // becomes a UnitData.
            if (data.GetString("name") == "null" || 
                data.GetString("name") == string.Empty) {
                continue;
            }

            // The constructor runs Init, so unitID is already set for the banding below.
            UnitData unit = new UnitData(data);
            // This uses the same bands as GetUnitData. Within each band, the first row for an ID
            // wins and later duplicates are ignored.
            if (unit.unitID > 4000) {
                if (!s_summonUnitDataList.ContainsKey(unit.unitID)) {
                    s_summonUnitDataList.Add(unit.unitID, unit);
                }
            } else {
                if (unit.unitID > 1000) {
                    if (!s_enemyUnitDataList.ContainsKey(unit.unitID)) {
                        s_enemyUnitDataList.Add(unit.unitID, unit);
                    }
                } else {
                    if (!s_playerUnitDataList.ContainsKey(unit.unitID)) {
                        s_playerUnitDataList.Add(unit.unitID, unit);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loads the table.
    /// テーブルロード
    /// </summary>
    public static void LoadTable() {
        // The clears here are repeated inside InsertData, so the lists end up empty before any
        // rows are inserted.
        s_playerUnitDataList.Clear();
        s_enemyUnitDataList.Clear();
        s_summonUnitDataList.Clear();
        UnitTable itemDataTable = new UnitTable();
        itemDataTable.LoadFile(UnitTable.tableName, true);
    }
}
