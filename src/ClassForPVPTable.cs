/*
 * Loads the PVP class sheet into a static map keyed by class, with one ClassForPVPData per class.
 * It also picks the class a player qualifies for from their PVP points and total rank. LoadTable
 * clears the map before loading, so the rows passed to InsertData rebuild it. GetUserPVPClass
 * needs every class it checks to be present in the map.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClassForPVPData : Entity
{
	public string[] m_name;

	public ClassForPVPData( JSONObject data ) : base( null )
	{
		Init( data );
	}

	public User.ClassForPVP classType { get; private set;}
	public string name { get { return m_name[(int)LangPack.langType]; } }
	public int needPoint { get; private set;}
	public int needRank{ get; private set;}
	public int rewardCash { get; private set;}
	public int rewardShopPoint { get; private set;}

	public override void Init( JSONObject data )
	{
		if( data != null )
		{
			this.id = data.GetInt( "id" );
			// The rank column is only accepted when it names a defined ClassForPVP; otherwise
			// classType keeps its default value.
			int num = data.GetInt( "rank" );
			if( num.IsDefine<User.ClassForPVP>() )
				this.classType = (User.ClassForPVP) num;
			this.needPoint = data.GetInt( "needPoint" );
			this.needRank = data.GetInt( "needRank" );
			rewardCash = data.GetInt( "rewardCash" );
			rewardShopPoint = data.GetInt( "rewardShopPoint" );

			m_name = new string[(int)LangPack.LangType.OutOfIndex];
			// Builds one column name per language. JPN reads "name"; any other language uses its
			// enum name with the first letter kept and the rest lowercased, so ENG reads
			// "nameEng". A missing column gives an empty name.
			for( LangPack.LangType i = LangPack.LangType.JPN ; i < LangPack.LangType.OutOfIndex ; ++i )
			{
				string langKey = string.Empty;
				if( i == LangPack.LangType.JPN )
					langKey = "name";
				else
				{
					string temp = i.ToString();
					langKey = string.Format( "name{0}{1}", temp.Substring( 0, 1 ), temp.Substring( 1 ).ToLower() );
				}
				if( data.Get( langKey ) != null )
					m_name[(int)i] = data.GetString( langKey );
				else
					m_name[(int)i] = string.Empty;
			}
		}
	}

	public override void Update( JSONObject data )
	{
	}

	public bool CheckPointCondition( int point )
	{
		// A requirement of zero or less means there is no requirement. With needPoint 500, a point
		// value of 480 fails and 500 passes.
		return needPoint <= 0 || needPoint <= point;
	}
	public bool CheckRankCondition( int rank )
	{
		return needRank <= 0 || needRank <= rank;
	}
}

public class ClassForPVPTable : Lorneren.DataTable
{
	private const string tableName = "pvpClassSheet";
	public static Dictionary<User.ClassForPVP, ClassForPVPData> s_data = new Dictionary<User.ClassForPVP,ClassForPVPData>();
	public static Dictionary<User.ClassForPVP, ClassForPVPData> data { get { return s_data; } }

	public ClassForPVPData GetData( User.ClassForPVP classType )
	{
		if( !data.ContainsKey( classType ) )
			return null;
		return data[classType];
	}

	public static void LoadTable()
	{
		s_data.Clear();

		ClassForPVPTable table = new ClassForPVPTable();
		table.LoadFile( tableName, true );
	}

	public override void InsertData( List<JSONObject> datas )
	{
		for(int i = 0 ; i < datas.Count ; ++i )
		{
			ClassForPVPData classTable = new ClassForPVPData( datas[i] );
            // A later row with the same class replaces the earlier one.
            if (!s_data.ContainsKey(classTable.classType))
                s_data.Add(classTable.classType, classTable);
            else
                s_data[classTable.classType] = classTable;
		}
	}

	public static ClassForPVPData GetUserPVPClass( User.FriendInfo user )
	{
		// Checks classes in enum order from Gold up to, but not including, Guardian. It returns
		// the first class whose point and rank requirements both pass. Every class in that range
		// must be loaded, because the dictionary indexer throws KeyNotFoundException on a missing
		// key.
		for( User.ClassForPVP i = User.ClassForPVP.Gold; i < User.ClassForPVP.Guardian; ++i )
		{
			if( data[i].CheckPointCondition( user.pvpInfo.pvpPoint ) && data[i].CheckRankCondition( user.pvpInfo.pvpTotalRank ) )
				return data[i];
		}
		return null;
	}
}
