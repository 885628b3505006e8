/*
 * Caches rune slot layouts in a static map keyed by id, and GetData returns null for unknown ids.
 * LoadTable clears the map before loading the "runeSlot" sheet. Rows without an id are skipped,
 * and a repeated id updates the existing object in place, so references already handed out stay
 * current.
 */
using UnityEngine;
using System.Collections.Generic;

public class EKRuneSlotTable : Lorneren.DataTable
{
	static Dictionary<int, EKRuneSlotData> s_slotDatas = new Dictionary<int, EKRuneSlotData>();
	public static Dictionary<int, EKRuneSlotData> slotDatas { get { return s_slotDatas; } }

	public static EKRuneSlotData GetData( int id )
	{
		if( !s_slotDatas.ContainsKey( id ) )
			return null;

		return s_slotDatas[id];
	}

	public static void LoadTable()
	{
		s_slotDatas.Clear();

		EKRuneSlotTable table = new EKRuneSlotTable();
		table.LoadFile( "runeSlot", true );
	}

	public override void InsertData( List<JSONObject> datas )
	{
		for( int i = 0 ; i < datas.Count ; ++i )
		if( datas[i].Get( "id" ) != null )
		{
			EKRuneSlotData runeSlotData = new EKRuneSlotData( datas[i] );
			if( !s_slotDatas.ContainsKey( runeSlotData.id ) )
				s_slotDatas.Add( runeSlotData.id, runeSlotData );
			else
				s_slotDatas[runeSlotData.id].Update( datas[i] );
		}
	}
}
