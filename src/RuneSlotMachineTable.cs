/*
 * Loads the rune slot machine rows into a static dictionary of SolmeVia.SlotData keyed by id,
 * which callers read through itemDataList. LoadTable empties the dictionary and hands the table
 * name to LoadFile on a new instance. InsertData empties it again, then for each JSON row reads
 * whichever keyNames entries the row has, keeps defaults for the rest, and adds one SlotData. A
 * call to InsertData therefore replaces earlier entries instead of adding to them.
 */
using UnityEngine;
using System.Collections.Generic;

public class RuneSlotMachineTable : Lorneren.DataTable
{
    const string tableName = "runeSlotMachine";

    /// <summary>
    /// Order matters here: displayRuneId comes after displayUnitId and both write the same
    /// displayId, so when a row has both, the rune id wins.
    /// </summary>
    string[] keyNames =
    {
        "id",
        "name",

        "displayUnitId",
        "displayRuneId",

        "minGrade",
        "maxGrade",

        "slotCount",

        "priceType",
        "priceValue",

        "ratios",
        "pool",
    };

    // Save Important Data {
    static Dictionary<int, SolmeVia.SlotData> s_itemDataList = new Dictionary<int, SolmeVia.SlotData>();
    public static Dictionary<int, SolmeVia.SlotData> itemDataList { get { return s_itemDataList; } }
    // }

    public static void LoadTable()
    {
        s_itemDataList.Clear();

        RuneSlotMachineTable tableData = new RuneSlotMachineTable();
        tableData.LoadFile(tableName, true);
    }
    
    public override void InsertData(List<JSONObject> datas)
    {
        s_itemDataList.Clear();

        foreach (JSONObject data in datas)
        {
            // These defaults stand for any key the row lacks. A row without id keeps -1, so a
            // second such row makes Add below throw on the duplicate key.
            int id = -1;
            string name = string.Empty;

            int displayId = 1;

            int minGrade = 0;
            int maxGrade = 0;

            int slotCount = 1;

            Wealth.WealthType unitPriceType = Wealth.WealthType.gold;
            int unitPrice = 0;

            List<int> pool = null;
            float[] ratios = null;

            // No key in keyNames sets runeType, so every row is built with EKRuneType.None.
            EKRuneType runeType = EKRuneType.None;

            foreach (string key in keyNames)
            {
                if (data.Get(key) == null)
                {
                    continue;
                }

                switch (key)
                {
                    case "id":
                        id = data.GetInt(key);
                        break;

                    case "name":
                        name = data.GetString(key);
                        break;

                    case "displayUnitId":
                    case "displayRuneId":
                        displayId = data.GetInt(key);
                        break;

                    case "minGrade":
                        minGrade = data.GetInt(key);
                        break;

                    case "maxGrade":
                        maxGrade = data.GetInt(key);
                        break;


                    case "slotCount":
                        slotCount = data.GetInt(key);
                        break;



                    case "priceType":
                        // The integer is cast straight to the enum with no range check, so a
                        // number outside WealthType still passes through.
                        unitPriceType = (Wealth.WealthType)data.GetInt(key);
                        break;

                    case "priceValue":
                        unitPrice = data.GetInt(key);
                        break;



                    case "pool":
                        pool = data.GetIntList("pool");
                        break;

                    case "ratios":
                        // ToArray builds a new array from the float list; without this key, ratios
                        // stays null and SlotData receives null.
                        ratios = data.GetFloatList("ratios").ToArray();
                        break;
                }

                
            }

            SolmeVia.SlotData itemData = new SolmeVia.SlotData(id, displayId, name, 
                        minGrade, maxGrade,
                        slotCount,
                        unitPriceType, unitPrice, 
                        ratios, pool, runeType
                    );

            // Dictionary.Add throws ArgumentException when two rows share an id, which stops the
            // loop with the earlier rows already stored.
            s_itemDataList.Add(id, itemData);
        }
    }
}
