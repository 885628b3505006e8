/*
 * Holds game-wide settings and experience curves as static members, filled from the "gameStatus"
 * table through DataTable.LoadFile. LoadTable first resets some settings to built-in defaults,
 * then LoadFile calls InsertData. In each row, the "key" column names a setting and the "value"
 * column carries its text. Rows with unknown keys are ignored, and settings with no row keep their
 * defaults. If a key appears twice, the later row wins. The experience arrays start as compiled-in
 * curves that matching rows replace.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameStatusTable : Lorneren.DataTable
{
	/// <summary>
	/// Six default curves, selected by index 0 to 5. Rows expUnit_1 to expUnit_6 each replace one
	/// inner array with a new one parsed from the value and leave the others unchanged. Because the
	/// inner array object is replaced, a reference to an old inner array taken before loading does
	/// not see the new values.
	/// </summary>
	public static int[][] expUnit = new int[][]
	{
		new int[]
		{
			600,
			1220,
			1880,
			2580,
			3330,
			4120,
			4950,
			5820,
			6710,
			7610,
			8510,
			9410,
			10310,
			11210,
			12110,
			13010,
			13910,
			14810,
			15710,
			16610,
			17510,
			18410,
			19310,
			20210,
			21110,
			22010,
			22910,
			23810,
			24710,
			25610,
			26510,
			27410,
			28310,
			29210,
			30110,
			31010,
			31910,
			32810,
			33710,
			34610,
			35510,
			36410,
			37310,
			38210,
			39110,
			40010,
			40910,
			41810,
			42710,
			43610,
			44510,
			45410,
			46310,
			47210,
			48110,
			49010,
			49910,
			50810,
			51710,
			52610,
			53510,
			54410,
			55310,
			56210,
			57110,
			58010,
			58910,
			59810,
			60710,
			61610,
			62510,
			63410,
			64310,
			65210,
			66110,
			67010,
			67910,
			68810,
			69710,
			70610
		},
		new int[]
		{
			800,
			1610,
			2440,
			3290,
			4170,
			5090,
			6050,
			7050,
			8100,
			9200,
			10340,
			11530,
			12760,
			14030,
			15340,
			16680,
			18040,
			19420,
			20810,
			22210,
			23610,
			25010,
			26410,
			27810,
			29210,
			30610,
			32010,
			33410,
			34810,
			36210,
			37610,
			39010,
			40410,
			41810,
			43210,
			44610,
			46010,
			47410,
			48810,
			50210,
			51610,
			53010,
			54410,
			55810,
			57210,
			58610,
			60010,
			61410,
			62810,
			64210,
			65610,
			67010,
			68410,
			69810,
			71210,
			72610,
			74010,
			75410,
			76810,
			78210,
			79610,
			81010,
			82410,
			83810,
			85210,
			86610,
			88010,
			89410,
			90810,
			92210,
			93610,
			95010,
			96410,
			97810,
			99210,
			100610,
			102010,
			103410,
			104810,
			106210
		},
		new int[]
		{
			1200,
			2410,
			3630,
			4870,
			6130,
			7420,
			8740,
			10100,
			11500,
			12950,
			14440,
			15980,
			17570,
			19210,
			20910,
			22660,
			24460,
			26310,
			28210,
			30160,
			32150,
			34180,
			36250,
			38350,
			40480,
			42630,
			44800,
			46980,
			49170,
			51370,
			53570,
			55770,
			57970,
			60170,
			62370,
			64570,
			66770,
			68970,
			71170,
			73370,
			75570,
			77770,
			79970,
			82170,
			84370,
			86570,
			88770,
			90970,
			93170,
			95370,
			97570,
			99770,
			101970,
			104170,
			106370,
			108570,
			110770,
			112970,
			115170,
			117370,
			119570,
			121770,
			123970,
			126170,
			128370,
			130570,
			132770,
			134970,
			137170,
			139370,
			141570,
			143770,
			145970,
			148170,
			150370,
			152570,
			154770,
			156970,
			159170,
			161370
		},
		new int[]
		{
			2000,
			4010,
			6050,
			8120,
			10230,
			12390,
			14610,
			16890,
			19240,
			21670,
			24190,
			26800,
			29510,
			32320,
			35240,
			38270,
			41410,
			44670,
			48050,
			51550,
			55160,
			58890,
			62740,
			66700,
			70770,
			74950,
			79230,
			83610,
			88080,
			92640,
			97280,
			101990,
			106760,
			111590,
			116470,
			121390,
			126340,
			131320,
			136310,
			141310,
			146310,
			151310,
			156310,
			161310,
			166310,
			171310,
			176310,
			181310,
			186310,
			191310,
			196310,
			201310,
			206310,
			211310,
			216310,
			221310,
			226310,
			231310,
			236310,
			241310,
			246310,
			251310,
			256310,
			261310,
			266310,
			271310,
			276310,
			281310,
			286310,
			291310,
			296310,
			301310,
			306310,
			311310,
			316310,
			321310,
			326310,
			331310,
			336310,
			341310
		},
		new int[]
		{
			3000,
			6030,
			9100,
			12220,
			15410,
			18690,
			22070,
			25560,
			29180,
			32940,
			36850,
			40930,
			45190,
			49640,
			54280,
			59130,
			64200,
			69490,
			75010,
			80770,
			86770,
			93020,
			99510,
			106250,
			113250,
			120500,
			128000,
			135740,
			143730,
			151960,
			160430,
			169130,
			178050,
			187190,
			196540,
			206080,
			215810,
			225720,
			235800,
			246030,
			256400,
			266900,
			277510,
			288220,
			299020,
			309890,
			320810,
			331770,
			342760,
			353760,
			364760,
			375760,
			386760,
			397760,
			408760,
			419760,
			430760,
			441760,
			452760,
			463760,
			474760,
			485760,
			496760,
			507760,
			518760,
			529760,
			540760,
			551760,
			562760,
			573760,
			584760,
			595760,
			606760,
			617760,
			628760,
			639760,
			650760,
			661760,
			672760,
			683760
		},
		new int[]
		{
			4000,
			8040,
			12130,
			16290,
			20540,
			24900,
			29390,
			34030,
			38840,
			43840,
			49040,
			54470,
			60140,
			66060,
			72250,
			78730,
			85510,
			92600,
			100010,
			107760,
			115850,
			124290,
			133100,
			142280,
			151830,
			161770,
			172090,
			182800,
			193900,
			205400,
			217290,
			229570,
			242240,
			255290,
			268730,
			282540,
			296720,
			311270,
			326170,
			341420,
			357000,
			372900,
			389110,
			405620,
			422420,
			439490,
			456810,
			474370,
			492160,
			510150,
			528330,
			546680,
			565180,
			583810,
			602550,
			621380,
			640280,
			659230,
			678210,
			697210,
			716210,
			735210,
			754210,
			773210,
			792210,
			811210,
			830210,
			849210,
			868210,
			887210,
			906210,
			925210,
			944210,
			963210,
			982210,
			1001210,
			1020210,
			1039210,
			1058210,
			1077210,
			1096210,
			1115210,
			1134210,
			1153210,
			1172210,
			1191210,
			1210210,
			1229210,
			1248210,
			1267210,
			1286210,
			1305210,
			1324210,
			1343210,
			1362210,
			1381210,
			1400210,
			1419210,
			1438210
		}
	};

	/// <summary>
	/// This default curve is replaced whole by an expHero row. The new array's length comes from
	/// the row, so it can differ from this default.
	/// </summary>
	public static int[] expHero = new int[]
	{
		600,
		1200,
		1810,
		2440,
		3090,
		3760,
		4450,
		5170,
		5930,
		6730,
		7570,
		8450,
		9380,
		10360,
		11390,
		12480,
		13630,
		14840,
		16120,
		17470,
		18880,
		20360,
		21920,
		23550,
		25260,
		27040,
		28900,
		30840,
		32860,
		34960,
		37130,
		39380,
		41710,
		44120,
		46600,
		49160,
		51790,
		54500,
		57280,
		60130,
		63040,
		66020,
		69060,
		72160,
		75320,
		78530,
		81790,
		85100,
		88450,
		91840,
		95270,
		98740,
		102240,
		105760,
		109300,
		112860,
		116440,
		120030,
		123620,
		127220,
		130820,
		134420,
		138020,
		141620,
		145220,
		148820,
		152420,
		156020,
		159620,
		163220,
		166820,
		170420,
		174020,
		177620,
		181220,
		184820,
		188420,
		192020,
		195620,
		199220,
		202820,
		206420,
		210020,
		213620,
		217220,
		220820,
		224420,
		228020,
		231620,
		235220,
		238820,
		242420,
		246020,
		249620,
		253220,
		256820,
		260420,
		264020,
		267620	
	};

	/// <summary>
	/// pvpCost and pvpTime stay null until a row with a non-empty value sets them; LoadTable gives
	/// them no default.
	/// </summary>
	public static int[] pvpCost { get; private set; }
	public static int[] pvpTime { get; private set; }

	public static int maxInventory { get; private set; }

	/// <summary>
	/// LoadTable gives no default here, so pvpTieSpace stays 0 until a row sets it.
	/// </summary>
	public static int pvpTieSpace { get; private set; }

    /// <summary>
    /// Stays false until an openCoupon row is read.
    /// </summary>
    public static bool isOpenCoupon { get; private set; }

    /// <summary>
    /// LoadTable resets these stage levels before the rows are read. The default for
    /// OpenStageLv_Auto is -1.
    /// </summary>
    public static int OpenStageLv_Auto { get; private set; }
	public static int OpenStageLv_GameSpeedUp_3 { get; private set; }
	public static int OpenStageLv_GameSpeedUp_5 { get; private set; }
	public static int OpenStageLv_GameSpeedUp_10 { get; private set; }
	public static int OpenStageLv_GameSpeedUp_12 { get; private set; }
	public static int OpenStageLv_GameSpeedUp_15 { get; private set; }
	public static int OpenStageLv_GameSpeedUp_20 { get; private set; }
	public static bool mappingOn { get; private set; }
	public static int vsOpen { get; private set; }
	
	
	/// <summary>
	/// This name serves as the cache file name, the Resources name, and the JSON key for the row
	/// list.
	/// </summary>
	private const string tableName = "gameStatus";


	//--------------------

	public GameStatusTable()
	{
	}
	
	//--------------------------------------------------------------------------

	public static void LoadTable() {
		// Defaults are assigned before LoadFile because LoadFile calls InsertData directly, and
		// the rows then overwrite them. A second LoadTable call resets these values but leaves
		// pvpCost, pvpTime, pvpTieSpace, isOpenCoupon and the experience arrays as they were.
		GameStatusTable table = new GameStatusTable();
		maxInventory = 200;
		OpenStageLv_Auto = -1;
		OpenStageLv_GameSpeedUp_3 = 15;
		OpenStageLv_GameSpeedUp_5 = 40;
		OpenStageLv_GameSpeedUp_10 = 75;
		OpenStageLv_GameSpeedUp_12 = 125;
		OpenStageLv_GameSpeedUp_15 = 150;
		OpenStageLv_GameSpeedUp_20 = 170;
		mappingOn = false;
		vsOpen = -1;
		table.LoadFile(tableName);
	}
	
	//--------------------------------------------------------------------------
	
	public override void InsertData(List<JSONObject> datas)
	{		
		foreach(JSONObject data in datas)
		{
			// Rows without a key column are skipped. A key that matches no case passes through the
			// switch with no effect.
			if( data.Get("key") == null ) continue;

			string key = data.GetString("key");

			switch(key)
			{
				//---------------------------------------------------
				case "mappingOn": { 					
					if(data.GetString("value") != string.Empty)
					{
						// Only the value 1 turns mapping on and any other number turns it off.
						// Non-numeric text makes int.Parse throw.
						mappingOn = int.Parse(data.GetString("value")) == 1 ? true : false;
					}
					break; }

				//---------------------------------------------------
				case "vsOpen": { 
					if(data.GetString("value") != string.Empty)
					{
						vsOpen = int.Parse(data.GetString("value"));
					}
					break; }

				//---------------------------------------------------
				case "pvpCost": { 
					if(data.GetString("value") != string.Empty)
					{
						// Splits the value into one int per part, so "10/20/30" gives [10, 20,
						// 30]. pvpTime below is parsed the same way.
						string[] others = data.GetString("value").Split('/');
						if(others != null)
						{
							pvpCost = new int[others.Length];
							for(int k=0; k<pvpCost.Length; ++k)
							    pvpCost[k] = int.Parse(others[k]);
						}
					}
					break; }

                case "openCoupon": {
                    int isOpen = 1;
                    // TryParse writes 0 into isOpen when the text is not a number, so a missing or
                    // non-numeric value turns coupons off. Only 1 turns them on.
                    int.TryParse(data.GetString("value"), out isOpen);
                    isOpenCoupon = (isOpen == 1) ? true : false;
                    break; }


                //---------------------------------------------------
                case "pvpTime": { 
					if(data.GetString("value") != string.Empty)
					{
						string[] others = data.GetString("value").Split('/');
						if(others != null)
						{
							pvpTime = new int[others.Length];
							for(int k=0; k<pvpTime.Length; ++k)
							    pvpTime[k] = int.Parse(others[k]);
						}
					}
					break; }

				//---------------------------------------------------
				case "pvpTieSpace": { 
					// This case and the ones below it have no empty check, unlike mappingOn and
					// vsOpen. An empty value makes int.Parse throw, and the remaining rows are not
					// read.
					pvpTieSpace = int.Parse(data.GetString("value"));
					break; }

				//---------------------------------------------------
				case "maxInventory": {
					maxInventory = int.Parse(data.GetString("value")); break; }

				//---------------------------------------------------
				case "openStageLvForAuto": { OpenStageLv_Auto = int.Parse(data.GetString("value")); break; }
				case "openStageLvForGameSpeedUp3": { OpenStageLv_GameSpeedUp_3 = int.Parse(data.GetString("value")); break; }
				case "openStageLvForGameSpeedUp5": { OpenStageLv_GameSpeedUp_5 = int.Parse(data.GetString("value")); break; }
				case "openStageLvForGameSpeedUp10": { OpenStageLv_GameSpeedUp_10 = int.Parse(data.GetString("value")); break; }
				case "openStageLvForGameSpeedUp12": { OpenStageLv_GameSpeedUp_12 = int.Parse(data.GetString("value")); break; }
				case "openStageLvForGameSpeedUp15": { OpenStageLv_GameSpeedUp_15 = int.Parse(data.GetString("value")); break; }
				case "openStageLvForGameSpeedUp20": { OpenStageLv_GameSpeedUp_20 = int.Parse(data.GetString("value")); break; }

				//---------------------------------------------------
				case "expUnit_1": { 					
						// The whole value replaces the curve at index 0. An empty value splits
						// into one empty string, which makes int.Parse throw. Cases expUnit_2 to
						// expUnit_6 do the same for indices 1 to 5.
						string[] others = data.GetString("value").Split('/');
						expUnit[0] = new int[others.Length];
						for(int k=0; k<others.Length; ++k)
							expUnit[0][k] = int.Parse(others[k]);				
					break; }
				case "expUnit_2": { 					
						string[] others = data.GetString("value").Split('/');
						expUnit[1] = new int[others.Length];
						for(int k=0; k<others.Length; ++k)
							expUnit[1][k] = int.Parse(others[k]);				
					break; }
				case "expUnit_3": { 					
						string[] others = data.GetString("value").Split('/');
						expUnit[2] = new int[others.Length];
						for(int k=0; k<others.Length; ++k)
							expUnit[2][k] = int.Parse(others[k]);				
					break; }
				case "expUnit_4": { 					
						string[] others = data.GetString("value").Split('/');
						expUnit[3] = new int[others.Length];
						for(int k=0; k<others.Length; ++k)
							expUnit[3][k] = int.Parse(others[k]);				
					break; }
				case "expUnit_5": { 					
						string[] others = data.GetString("value").Split('/');
						expUnit[4] = new int[others.Length];
						for(int k=0; k<others.Length; ++k)
							expUnit[4][k] = int.Parse(others[k]);				
					break; }
				case "expUnit_6": { 					
						string[] others = data.GetString("value").Split('/');
						expUnit[5] = new int[others.Length];
						for(int k=0; k<others.Length; ++k)
							expUnit[5][k] = int.Parse(others[k]);				
					break; }

				case "expHero": {
						string[] others = data.GetString("value").Split('/');
						// expHero itself is reassigned rather than filled in place, so the curve
						// takes the row's length.
						expHero = new int[others.Length];
						for (int k = 0; k < others.Length; ++k)															
							expHero[k] = int.Parse(others[k]);
					break; }
			}
		}
	}
}
