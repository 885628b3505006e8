/*
 * Caches rune rows from the "runes" sheet in a static map keyed by id, and GetData returns null
 * for unknown ids.
 */
using UnityEngine;
using System.Collections.Generic;

public class EKRuneTable : Lorneren.DataTable
{
	static Dictionary<int, EKRuneData> s_runeDatas = new Dictionary<int, EKRuneData>();
	public static Dictionary<int, EKRuneData> runeDatas { get { return s_runeDatas; } }

	public static EKRuneData GetData( int id )
	{
		if( !s_runeDatas.ContainsKey( id ) )
			return null;

		return s_runeDatas[id];
	}

	public static void LoadTable()
	{
		s_runeDatas.Clear();

		EKRuneTable table = new EKRuneTable();
		table.LoadFile( "runes", true );
	}

	public override void InsertData( List<JSONObject> datas )
	{
		for( int i = 0 ; i < datas.Count ; ++i )
		if( datas[i].Get( "id" ) != null )
		if( datas[i].GetInt( "id" ) != -1 )
		{
			EKRuneData runeData = new EKRuneData( datas[i] );
			if( !s_runeDatas.ContainsKey( runeData.id ) )
				s_runeDatas.Add( runeData.id, runeData );
			else
				s_runeDatas[runeData.id].Update( datas[i] );
		}
	}
}
