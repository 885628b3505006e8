/*
 * Holds the local player's state and other players' profiles, parsed from server JSON, and wraps
 * the HTTP calls that read or change that state. FriendInfo carries the fields any player has.
 * UserInfo extends it with owned units, heroes, runes, items, missions, achievements, friends and
 * collection flags, and the static myInfo holds the single UserInfo for the local player.
 * UpdateMyInfo sends a response's "user" object into Init or Update and each known top-level
 * sub-entity key into the matching updater. Init assigns fields from the payload or from defaults,
 * while Update only touches keys that are present; both end in SubDataUpdate, which fans out to
 * the collection updaters in a fixed order. Many request methods send an "entities" list naming
 * the fields the server should return, then pass the reply to a caller callback.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;


public class User
{
	/// <summary>
	/// Member names are the strings handed to Util.Parse for "userType". Init falls back to "guest"
	/// when the key is absent, so renaming a member changes which server strings parse.
	/// </summary>
	public enum UserType
	{
		guest,
		member,
	}

	/// <summary>
	/// UpdateMyInfo walks the members from userAchievement up to, but not including, outOfIndex and
	/// uses each member's name as a response key. The declaration order therefore decides which
	/// keys are scanned, and a member added after outOfIndex is never checked. user, friends and
	/// friend have their own branches in UpdateMyInfo; hasUnits and hasUnit come before
	/// userAchievement and are not scanned by that loop.
	/// </summary>
	public enum EntityName
	{
		user,
		friends,
		friend,
		hasUnits,
		hasUnit,
		userAchievement,
		unitSlot,
		score,
		userStage,
		tactic,
		wealth,
		message,
		hasMissions,
		hasMission,
		outOfIndex,
	}



	/// <summary>
	/// PVP tiers run from 1 to 8. OutOfIndex takes the next value, 9, and Guardian shares it. Every
	/// parse in this file clamps the server integer to Gold..White, so 0 becomes Gold, 12 becomes
	/// White, and neither OutOfIndex nor Guardian can come out of parsing.
	/// </summary>
	public enum ClassForPVP
	{
        Gold = 1,
        Black = 2,
        Red = 3,
        Brown = 4,
        Purple = 5,
        Blue = 6,
        Yellow = 7,
        White = 8,
        OutOfIndex,
        Guardian = OutOfIndex,
	}



	///////////////////////////////////////////
	//	User - PVP Info
	///////////////////////////////////////////
	public class PVPInfo
	{
		/// <summary>
		/// Plain counters filled from the "pvpInfo" JSON object. The parsers here read each key
		/// with GetInt and no explicit default, and classForPVP is clamped to 1..8 before
		/// assignment.
		/// </summary>
		public int pvpTotalRank = 0;
		public int pvpRank = 0;
		public int pvpPoint = 0;
		public int winCount = 0;
		public int loseCount = 0;
		public int winningStreak = 0;
		public int pvpRankPercent = 0;
		public User.ClassForPVP classForPVP;

		/// <summary>
		/// With a source, all eight fields are copied one by one, so the new instance shares no
		/// object with it. With null, the zero initialisers stay and classForPVP keeps its default
		/// of 0, which matches no named tier.
		/// </summary>
		public PVPInfo(PVPInfo other = null)
		{
			if (other != null) {
				this.classForPVP			= other.classForPVP;
				this.pvpTotalRank 			= other.pvpTotalRank		;
				this.pvpRank 				= other.pvpRank				;
				this.pvpPoint 				= other.pvpPoint				;
				this.winCount				= other.winCount				;
				this.loseCount 				= other.loseCount			;
				this.winningStreak			= other.winningStreak		;
				this.pvpRankPercent			= other.pvpRankPercent		;
			}
		}
	}

	///////////////////////////////////////////
	//	User - Friend
	///////////////////////////////////////////
	[System.Serializable]
	public class FriendInfo : Entity
	{
		/// <summary>
		/// Profile fields shared by friends, other users and, through UserInfo, the local player.
		/// Setters are protected, so values change only through Init, Update and the subclass. id
		/// is -1 after Init when the payload has none.
		/// </summary>
		public int 			id 				{	get;	protected set;	}
		public string 		username 		{	get;	protected set;	}
		public string 		fullname 		{	get;	protected set;	}
		/// <summary>
		/// Returns fullname, not username. With a positive maxLength, a longer name is cut to
		/// maxLength characters and "..." is appended: a 9-character name with maxLength 5 gives
		/// its first 5 characters plus "...", 8 characters in all. A name that fits, or a maxLength
		/// of zero or less, returns fullname unchanged.
		/// </summary>
		public string 		GetUserName(int maxLength = -1)
		{
			if (maxLength > 0) {
				var stringBuilder = new StringBuilder();
				stringBuilder.Append(fullname);
				if (stringBuilder.Length > maxLength) {
					stringBuilder.Remove(maxLength, stringBuilder.Length - maxLength);
					stringBuilder.Append("...");
				}
				return stringBuilder.ToString();
			}
			return fullname;
		}

		/// <summary>
		/// level is stored in se_level and read and written only through its Get and Set. Code that
		/// needs the level must go through the property; there is no plain backing int.
		/// </summary>
		protected CytaVan.CSecureVar<int>		se_level = new CytaVan.CSecureVar<int>();
		public int			level
		{
			get { return se_level.Get(); }
			protected set { se_level.Set(value); }
		}

		public int			exp 			{	get;	protected set;	}
		public User.UserType	userType 		{	get;	protected set;	}
		public int 			profileUnitId 	{	get;	protected set;	}
		public string 		profileURL		{	get;	protected set;	}
		public string		deviceId 		{	get;	protected set;	}
		/// <summary>
		/// The three timestamps are parsed from 14-digit yyyyMMddHHmmss strings with the invariant
		/// culture. When a key is missing, Init substitutes the current Timef time for lastUpdated,
		/// one hour earlier for lastCall and 24 hours earlier for lastFriendShip. That makes
		/// RemainCallTime and RemainFriendPointTime start at about zero.
		/// </summary>
		public System.DateTime	lastUpdated 		{	get;	protected set;	}
		public System.DateTime	lastCall 			{	get;	protected set;	}
		public System.DateTime	lastFriendShip 		{	get;	protected set;	}

		/// <summary>
		/// Time of the last successful detail fetch, compared against Timef.time by
		/// UpdateDetailInfo. It is never read from JSON; only Init and successful replies set it.
		/// </summary>
		public System.DateTime	lastDetailInfoUpdated 		{	get;	protected set;	}
		public bool				tutorial 					{	get;	protected set;	}
		public bool				gachaTutorial 				{	get;	protected set;	}

		/// <summary>
		/// -1 after Init when the payload has none. UserInfo reads it for the efcRoundClear mission
		/// and for the EFC achievement at 30 rounds.
		/// </summary>
		protected int 		m_maximumClearRound;
		public int 			maximumClearRound
		{
			get { return m_maximumClearRound; }
			protected set { m_maximumClearRound = value; }
		}
		protected long 		m_maximumClearTime;
		public long 		maximumClearTime
		{
			get { return m_maximumClearTime; }
			protected set { m_maximumClearTime = value; }
		}

		public int 			rank 			{	get;	protected set;	}
		/// <summary>
		/// Identifier of a pending friend request. AcceptFriendRequest sends this value, not id, to
		/// the server.
		/// </summary>
		public int 			requestId 		{	get;	protected set;	}

		/// <summary>
		/// Starts as a slot built from a null object rather than as null, so equipSlot and
		/// isUnitSlotEmpty can be used before any unitSlot data arrives.
		/// </summary>
		protected EquipSlot		m_unitSlot = new EquipSlot((JSONObject)null);
		public EquipSlot equipSlot
		{
			get { return m_unitSlot; }
		}

		/// <summary>
		/// May be null. Init sets it to null when the payload has no usable heroSlot, and UserInfo
		/// clears it when the equipped hero is dropped from hasHero.
		/// </summary>
		private Hero		mHeroSlot;
		public Hero heroSlot
		{
			get { return mHeroSlot; }
			protected set { mHeroSlot = value; }
		}

		/// <summary>
		/// Created with no data and no owner. UserInfo's constructor gives it an owner right after
		/// the base constructor has run.
		/// </summary>
		protected PVPSlot		m_pvpSlot = new PVPSlot(null, null);
		public PVPSlot pvpSlot
		{
			get { return m_pvpSlot; }
		}
		/// <summary>
		/// Public and replaceable. userRecord supplies the counters that UserInfo's mission and
		/// achievement checks compare against their targets.
		/// </summary>
		public PVPInfo 		pvpInfo = new PVPInfo(null);
		public Record 		userRecord = new Record(null);

		public CRM			crm = new CRM();

		protected Tactic 	m_tactic = new Tactic(null);
		public Tactic		tactic
		{
			get { return m_tactic; }
		}

		/// <summary>
		/// Set true by the static friend calls after a successful delete, request, add or accept.
		/// Init and Update overwrite it from "requested".
		/// </summary>
		public bool 		requested;


		protected Stage 		m_stage = new Stage(null);
		public Stage stage
		{
			get { return m_stage; }
		}

		public int localRanking = 0;

		/// <summary>
		/// Cumulative experience needed to finish each level, read only through GetDemandingExp.
		/// Index 0 is level 1's target of 1000, and the last index is 98, so any level above 99
		/// reuses the final entry.
		/// </summary>
		int[] demandingExp = {
			1000, 2030, 3130, 4360, 5770, 7410, 9330, 11580, 14220, 17290,
			20840, 24920, 29570, 34850, 40800, 47470, 54900, 63140, 72240, 82230,
			93160, 105070, 118000, 131990, 147070, 163290, 180670, 199260, 219090, 240180,
			262570, 286290, 311370, 337830, 365700, 395010, 425770, 458010, 491740, 526980,
			563750, 602070, 641940, 683380, 726400, 771010, 817210, 865010, 914410, 965410,
			1018010, 1072210, 1128010, 1185400, 1244380, 1304940, 1367070, 1430750, 1495980, 1562740,
			1631010, 1700770, 1772010, 1844700, 1918830, 1994370, 2071290, 2149570, 2229180, 2310090,
			2392260, 2475670, 2560290, 2646070, 2732990, 2821000, 2910070, 3000160, 3091230, 3183240,
			3276140, 3369900, 3464470, 3559800, 3655850, 3752570, 3849920, 3947840, 4046290, 4145220,
			4244580, 4344330, 4444410, 4544770, 4645360, 4746130, 4847030, 4948000, 5049000
		};

		/// <summary>
		/// Without data the fields keep their initialisers and Init is skipped. UserInfo relies on
		/// this: it passes null here and runs its own Init afterwards.
		/// </summary>
		public FriendInfo(JSONObject data = null) : base()
		{
			if (data != null) {
				Init(data);
			}
		}

		/// <summary>
		/// Uses the icon of the unit whose id is profileUnitId. When UnitTable returns no data for
		/// that id, the default photo texture is loaded from Resources instead.
		/// </summary>
		public Texture2D GetProfilTexture()
		{
			var result = (Texture2D)null;

			var data = UnitTable.GetUnitData(profileUnitId);

			if (data != null) {

				result = data.GetIcon();

			} else {

				result = ResourcesManager.LoadAsset<Texture2D>(AssetManager.AssetBundleType.None, "UITexture/photo_default");
			}
			return result;
		}

		/// <summary>
		/// For profile URLs on the graph picture host, the large-picture query is swapped for a 128
		/// by 128 normal picture. Any other URL, including the empty default, is returned as it is.
		/// </summary>
		public string GetImgURL(int size = 0)
		{
			if (profileURL.Contains("http://graph.facebook.com/")) {
				return profileURL.Replace("picture?type=large", "picture?&height=128&type=normal&width=128");
			}
			return profileURL;
		}

		/// <summary>
		/// Full reset from one JSON object. Each scalar gets the payload value or the listed
		/// default, so a field missing from data is overwritten rather than kept. pvpInfo is filled
		/// only when its object is present, with classForPVP clamped to 1..8. SubDataUpdate runs
		/// last, so slot, stage and tactic objects are applied after the scalars.
		/// </summary>
		public override void Init(JSONObject data)
		{
			id				 	= data.GetInt(		"id"			, -1				);
			username			= data.GetString(	"username"		, string.Empty		);
			fullname			= data.GetString(	"fullName"		, string.Empty		);
			level				= data.GetInt(		"level"			, 1					);
			exp					= data.GetInt(		"exp"			, 0					);
			userType			= Util.Parse<UserType>(data.GetString("userType"	, "guest"));
			// A missing deviceId falls back to this device's PlayerPrefs id, so a record without
			// one reports the local device's id.
			deviceId			= data.GetString(	"deviceId"		, PlayerPrefsManager.GetUniqueID());
			profileUnitId		= data.GetInt(		"profileUnitId"	, -1				);
			profileURL			= data.GetString(	"profileURL"	, ""				);
			lastUpdated			= System.DateTime.ParseExact(data.GetString("lastUpdated"	, Timef.time.ToString("yyyyMMddHHmmss")			), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
			lastCall			= System.DateTime.ParseExact(data.GetString("lastCall"		, Timef.time.AddHours(-1).ToString("yyyyMMddHHmmss")	), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
			lastFriendShip		= System.DateTime.ParseExact(data.GetString("lastFriendShip", Timef.time.AddHours(-24).ToString("yyyyMMddHHmmss")	), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
			maximumClearRound	= data.GetInt(		"maximumClearRound"	, -1			);
			maximumClearTime	= data.GetLong(		"maximumClearTime");
			rank				= data.GetInt(		"rank"				, -1			);
			tutorial			= data.GetBoolean(	"tutorial"			, false			);
			gachaTutorial		= data.GetBoolean(	"gachaTutorial"		, false			);

			// A missing heroSlot logs a warning and leaves heroSlot null. When present, a fresh
			// Hero is built rather than the old one being updated.
			if (data.Get("heroSlot") != null) {

				heroSlot		= new Hero(data.GetJSONObject("heroSlot"));

			} else {

				UnityEngine.Debug.LogWarning("Friend Invalid HeroSlotData");
				heroSlot		= null; 
			}

			if (data.Get("pvpInfo") != null) {

				if (pvpInfo != null) {
					pvpInfo		= new PVPInfo();
				}
				var jPvpInfo	= data.GetJSONObject("pvpInfo");
				pvpInfo.pvpTotalRank		= jPvpInfo.GetInt("pvpTotalRank");
				pvpInfo.pvpRank				= jPvpInfo.GetInt("pvpRank");
				pvpInfo.pvpPoint			= jPvpInfo.GetInt("pvpPoint");
				pvpInfo.winCount			= jPvpInfo.GetInt("winCount");
				pvpInfo.loseCount			= jPvpInfo.GetInt("loseCount");
				pvpInfo.winningStreak		= jPvpInfo.GetInt("winningStreak");
				pvpInfo.pvpRankPercent		= jPvpInfo.GetInt("pvpRankPercent");
				pvpInfo.classForPVP			= (ClassForPVP)Mathf.Clamp(jPvpInfo.GetInt("classForPVP"), (int)ClassForPVP.Gold, (int)ClassForPVP.White);
			}

			requestId			= data.GetInt(		"requestId"			, -1			);
			requested			= data.GetBoolean(	"requested"			, false			);




			// Backdated by an hour, so now minus this is 3600000 ms, already past the 300000 ms
			// threshold in UpdateDetailInfo; the first call therefore fetches details.
			lastDetailInfoUpdated		= Timef.time.AddHours(-1);

			SubDataUpdate(data);
		}

		/// <summary>
		/// Partial merge: a field changes only when its key is present, and absent keys keep their
		/// earlier values. heroSlot is updated in place when one exists, so references held
		/// elsewhere stay current, and is built new otherwise. pvpInfo is updated key by key.
		/// profileUnitId is not read here, only in Init.
		/// </summary>
		public override void Update(JSONObject data)
		{
			if (data.Get("id")				!= null)			id				 	= data.GetInt(		"id"			);
			if (data.Get("username")		!= null)			username			= data.GetString(	"username"		);
			if (data.Get("fullName")		!= null)			fullname			= data.GetString(	"fullName"		);
			if (data.Get("profileURL")		!= null)			profileURL			= data.GetString(	"profileURL"	);
			if (data.Get("tutorial")		!= null)			tutorial			= data.GetBoolean(	"tutorial"		);
			if (data.Get("gachaTutorial")	!= null)            gachaTutorial		= data.GetBoolean(	"gachaTutorial", false);

			if (data.Get("heroSlot")		!= null) {

				if (heroSlot != null) {

					heroSlot.Update(data.GetJSONObject("heroSlot"));

				} else {

					heroSlot	= new Hero(data.GetJSONObject("heroSlot"));
				}
			}

            if (data.Get("level") != null)				level				= data.GetInt(		"level"			);
			if (data.Get("exp") != null)					exp					= data.GetInt(		"exp"			);
			if (data.Get("deviceId") != null)				deviceId			= data.GetString(	"deviceId"		);
			if (data.Get("lastUpdated") != null)			lastUpdated			= System.DateTime.ParseExact(data.GetString("lastUpdated"	, Timef.time.ToString("yyyyMMddHHmmss")			), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
			if (data.Get("lastCall") != null)	            lastCall			= System.DateTime.ParseExact(data.GetString("lastCall"		, Timef.time.AddHours(-1).ToString("yyyyMMddHHmmss")	), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
			if (data.Get("lastFriendShip") != null)	       lastFriendShip		= System.DateTime.ParseExact(data.GetString("lastFriendShip", Timef.time.AddHours(-24).ToString("yyyyMMddHHmmss")	), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
			if (data.Get("userType") != null)				userType			= Util.Parse<UserType>(data.GetString("userType"));
			if (data.Get("maximumClearRound") != null)		maximumClearRound	= data.GetInt(		"maximumClearRound"	, -1			);
			if (data.Get("maximumClearTime") != null)		maximumClearTime	= data.GetLong(		"maximumClearTime"	);
			if (data.Get("rank") != null)					rank				= data.GetInt(		"rank"	, -1			);

			// pvpInfo is created if null and then patched one key at a time, so a reply carrying
			// only pvpPoint leaves rank, counts and class as they were.
			if (data.Get("pvpInfo") != null) {

				if (pvpInfo == null) {
					pvpInfo = new PVPInfo();
				}
				var jPvpInfo = data.GetJSONObject("pvpInfo");

				// pvp info
				if (jPvpInfo.Get("pvpTotalRank")	!= null)		pvpInfo.pvpTotalRank		= jPvpInfo.GetInt("pvpTotalRank");
				if (jPvpInfo.Get("pvpRank")			!= null)		pvpInfo.pvpRank				= jPvpInfo.GetInt("pvpRank");
				if (jPvpInfo.Get("pvpPoint")		!= null)		pvpInfo.pvpPoint			= jPvpInfo.GetInt("pvpPoint");
				if (jPvpInfo.Get("winCount")		!= null)		pvpInfo.winCount			= jPvpInfo.GetInt("winCount");
				if (jPvpInfo.Get("loseCount")		!= null)		pvpInfo.loseCount			= jPvpInfo.GetInt("loseCount");
				if (jPvpInfo.Get("winningStreak")	!= null)		pvpInfo.winningStreak		= jPvpInfo.GetInt("winningStreak");
				if (jPvpInfo.Get("pvpRankPercent")	!= null)		pvpInfo.pvpRankPercent		= jPvpInfo.GetInt("pvpRankPercent");
				if (jPvpInfo.Get("classForPVP")		!= null)		pvpInfo.classForPVP			= (ClassForPVP)Mathf.Clamp(jPvpInfo.GetInt("classForPVP"), (int)ClassForPVP.Gold, (int)ClassForPVP.White);
			}

			if (data.Get("requestId")		!= null)			requestId			= data.GetInt(		"requestId"			, -1			);
			if (data.Get("requested")		!= null)			requested			= data.GetBoolean(	"requested"			, false			);

			SubDataUpdate(data);
		}

		/// <summary>
		/// Applies nested slot, stage and tactic objects when their keys exist. It is virtual, and
		/// UserInfo replaces it with a longer list that also covers owned collections.
		/// </summary>
		protected virtual void SubDataUpdate(JSONObject data)
		{
			if (data.Get("unitSlot") != null)				UpdateEquipSlot(data.GetJSONObject("unitSlot"));
			if (data.Get("pvpSlot") != null)				UpdatePVPSlot(data.GetJSONObject("pvpSlot"));
			if (data.Get("userStage") != null)				UpdateStage(data.GetJSONObject("userStage"));
			if (data.Get("userTactic") != null)				UpdateTactic(data.GetJSONObject("userTactic"));
		}

		/// <summary>
		/// Builds a slot from data only when none exists; otherwise it updates in place, so anyone
		/// holding equipSlot sees the change. This version passes no owned-units dictionary, unlike
		/// the UserInfo override.
		/// </summary>
		public virtual void UpdateEquipSlot(JSONObject data)
		{
			if (m_unitSlot == null) {
				m_unitSlot	= new EquipSlot(data);
				return ;
			}
			m_unitSlot.Update(data);
		}

		/// <summary>
		/// Friend slots get no owner: null is passed on creation and on update, while the UserInfo
		/// override passes itself.
		/// </summary>
		public virtual void UpdatePVPSlot(JSONObject data)
		{
			if (m_pvpSlot == null) {
				m_pvpSlot = new PVPSlot(data, null);
				return;
			}
			m_pvpSlot.Update(data, (UserInfo)null);
		}

		public virtual void UpdateTactic(JSONObject data)
		{
			if (m_tactic == null) {
				m_tactic.Init(data);
				return ;
			}
			m_tactic.Update(data);
		}

		/// <summary>
		/// The stage object exists from construction, so it is normally updated in place and stage
		/// keeps returning the same instance.
		/// </summary>
		public virtual void UpdateStage(JSONObject data)
		{
			if (m_stage == null) {
				m_stage	= new Stage(data);
				return ;
			}
			m_stage.Update(data);
		}

		/// <summary>
		/// Builds the commander's base stats from CommanderTable.baseCommanderData. In synopsis
		/// mode every stat uses a level equal to TaticAttackPrice's length. Otherwise each stat
		/// uses this player's tactic level for the matching TacticsType, and attack and special
		/// attack both use the attack level.
		/// </summary>
		public BaseCampObjectData GetBaseCampObjectData()
		{
			BaseCampObjectData result = new BaseCampObjectData();

			if (Synopsys.showSynopsys) {
				result.SetBaseData(
					CommanderTable.baseCommanderData.GetHitPointForLevel(CommanderTable.baseCommanderData.TaticAttackPrice.Length),
					CommanderTable.baseCommanderData.GetAttackForLevel(CommanderTable.baseCommanderData.TaticAttackPrice.Length),
					CommanderTable.baseCommanderData.GetSpecialAttackForLevel(CommanderTable.baseCommanderData.TaticAttackPrice.Length),
					CommanderTable.baseCommanderData.attackAreaRange,
					CommanderTable.baseCommanderData.specialAttackAreaRange,
					CommanderTable.baseCommanderData.GetMaxEnergyForLevel(CommanderTable.baseCommanderData.TaticAttackPrice.Length),
					CommanderTable.baseCommanderData.GetMaxEnergyForLevel(CommanderTable.baseCommanderData.TaticAttackPrice.Length) / CommanderTable.baseCommanderData.GetChargeEnergyForTickForLevel(CommanderTable.baseCommanderData.TaticAttackPrice.Length),
					CommanderTable.baseCommanderData.attackMaxCnt,
					CommanderTable.baseCommanderData.attackChargeTime
				);
			} else {
				// The seventh value is max energy divided by energy charged per tick for the
				// energyCharge level: 100 energy at 5 per tick gives 20.
				result.SetBaseData(
					CommanderTable.baseCommanderData.GetHitPointForLevel(tactic.GetTacticLevel(TacticsObjectData.TacticsType.hitPoint)),
					CommanderTable.baseCommanderData.GetAttackForLevel(tactic.GetTacticLevel(TacticsObjectData.TacticsType.attack)),
					CommanderTable.baseCommanderData.GetSpecialAttackForLevel(tactic.GetTacticLevel(TacticsObjectData.TacticsType.attack)),
					CommanderTable.baseCommanderData.attackAreaRange,
					CommanderTable.baseCommanderData.specialAttackAreaRange,
					CommanderTable.baseCommanderData.GetMaxEnergyForLevel(tactic.GetTacticLevel(TacticsObjectData.TacticsType.maxEnergy)),
					CommanderTable.baseCommanderData.GetMaxEnergyForLevel(tactic.GetTacticLevel(TacticsObjectData.TacticsType.maxEnergy)) / CommanderTable.baseCommanderData.GetChargeEnergyForTickForLevel(tactic.GetTacticLevel(TacticsObjectData.TacticsType.energyCharge)),
					CommanderTable.baseCommanderData.attackMaxCnt,
					CommanderTable.baseCommanderData.attackChargeTime
				);
			}
			return result;
		}

		/// <summary>
		/// Asks the server for this player's stage, unit slot, PVP slot, PVP info and hero slot. It
		/// does so when forced, when the unit slot is empty, or when more than 300000 ms (five
		/// minutes) have passed since the last success. The callback gets the reply's success flag,
		/// false on a transport error, and true right away when no request is needed.
		/// </summary>
		public virtual void UpdateDetailInfo(System.Action<bool> callBack = null, bool isforced = false)
		{
			// Both times are converted to whole milliseconds by dividing Ticks by
			// TicksPerMillisecond, so 300000 here is five minutes.
			if (isforced || m_unitSlot.isUnitSlotEmpty() || (Timef.time.Ticks / System.TimeSpan.TicksPerMillisecond - lastDetailInfoUpdated.Ticks / System.TimeSpan.TicksPerMillisecond > 300000 ) ) {

				// A player in myInfo.friends is requested as the "friend" entity. Anyone else, or
				// anyone at all while myInfo is null, is requested as "userInfo".
				var target	= (User.myInfo != null && User.myInfo.friends.ContainsKey(id) ? "friend" : "userInfo");

				User.RequestEntity(target, id, new object[] { "id", "userStage", "unitSlot", "pvpSlot", "pvpInfo", "heroSlot" }, null, (HttpManager.HttpStatus httpStatus, JSONObject result) => {
					if (httpStatus == HttpManager.HttpStatus.Ok) {
						var success = result.GetBoolean("success");
						var status = result.GetInt("status");
						if (success) {
							// The timestamp moves only on success, so after a failed fetch the
							// next call may retry at once.
							lastDetailInfoUpdated = Timef.time;
						}
						if (callBack != null) {
							callBack(success);
						}
					} else {
						if (callBack != null) {
							callBack(false);
						}
					}
				});
			} else {
				if (callBack != null) {
					callBack(true);
				}
			}
		}

		/// <summary>
		/// Milliseconds until one hour after lastCall; zero or negative once that hour has passed.
		/// A lastCall 20 minutes ago gives 2400000.
		/// </summary>
		public long RemainCallTime()
		{
			return lastCall.AddHours(1).Ticks / System.TimeSpan.TicksPerMillisecond - Timef.time.Ticks / System.TimeSpan.TicksPerMillisecond;
		}

		/// <summary>
		/// Same as RemainCallTime with a 24-hour window: a lastFriendShip 23 hours ago gives
		/// 3600000 ms.
		/// </summary>
		public long RemainFriendPointTime()
		{
			return lastFriendShip.AddHours(24).Ticks / System.TimeSpan.TicksPerMillisecond - Timef.time.Ticks / System.TimeSpan.TicksPerMillisecond;
		}

		/// <summary>
		/// Progress within the current level as a value from 0 to 1, measured between the previous
		/// level's cumulative threshold and this level's. Level 3 with 2580 exp runs from 2030 to
		/// 3130, so (2580 - 2030) / 1100 = 0.5. Level 1 starts from 0.
		/// </summary>
		public float GetCurrentExpPercent()
		{
			var fromExp = 0f;
			var toExp = GetDemandingExp(level);
			if (level > 1) {
				fromExp = GetDemandingExp(level - 1);
			}
			// Exp below the previous threshold gives 0, and exp beyond this level's threshold
			// gives 1.
			return Mathf.Clamp((((float)exp) - fromExp) / (toExp - fromExp), 0f, 1f);
		}

		/// <summary>
		/// Same calculation for a caller-given exp and level. Level 2 with 1515 exp gives (1515 -
		/// 1000) / 1030 = 0.5.
		/// </summary>
		public float GetExpPercent(float targetExp, int targetLevel)
		{
			var fromExp = 0f;
			var toExp = GetDemandingExp(targetLevel);
			if (targetLevel > 1) {
				fromExp = GetDemandingExp(targetLevel - 1);
			}
			return Mathf.Clamp((targetExp - fromExp) / (toExp - fromExp), 0f, 1f);
		}

		/**
		 * Level to exp formula.
		 */
		public float GetDemandingExp(int targetLevel)
		{
			// Levels below 1 need no exp. Otherwise the level becomes a 0-based table index.
			if (targetLevel < 1) {
				return 0f;
			}
			// Level 1 reads index 0 (1000) and level 2 reads index 1 (2030). Level 150 clamps to
			// index 98, 5049000.
			targetLevel = Mathf.Clamp(targetLevel - 1, 0, demandingExp.Length - 1);

			return demandingExp[targetLevel];
		}
	}

	///////////////////////////////////////////
	//	User - User Info
	///////////////////////////////////////////
	[System.Serializable]
	public class UserInfo: FriendInfo
	{
		/// <summary>
		/// UserInfo adds the local player's inventories and progress to FriendInfo. noticeCount is
		/// read from "noticeCount" by Init and Update.
		/// </summary>
		public int		noticeCount;

		/// <summary>
		/// Number of unit ids at or below 1000 that the latest collection sync added. It is reset
		/// to 0 at the start of each sync that carries "unitCollects".
		/// </summary>
		private CytaVan.CSecureVar<int>	se_unitCollectId = new CytaVan.CSecureVar<int>();
		public int		unitCollectId
		{
			get { return se_unitCollectId.Get(); }
			set { se_unitCollectId.Set(value); }
		}

		private CytaVan.CSecureVar<int>	se_RuneCollectId = new CytaVan.CSecureVar<int>();

		/// <summary>
		/// Collected ids mapped to a "new" flag. The flag is true when a sync first adds the id and
		/// is set back to false by the isNew...Collect setters. Unit ids above 1000 form the enemy
		/// collection, and ids at or below 1000 the own-unit collection.
		/// </summary>
		public Dictionary<int, bool>			runeCollectIds = new Dictionary<int, bool>();
		public Dictionary<int, bool>			unitCollectIds = new Dictionary<int, bool>();
		/// <summary>
		/// Group ids of collection sets, replaced as a whole from "userCollects".
		/// isCompleteCollect() skips any group listed here.
		/// </summary>
		public List<int>						userCollectIds = new List<int>();

		/// <summary>
		/// -1 until the server sends a value. Login fires its login tracking event unless this
		/// equals 1.
		/// </summary>
		public int attendance = -1;

		public SlotMachineMileage 		slotMachineMileages 	= new SlotMachineMileage();
		public SlotMachineSale 			slotMachineSales 		= new SlotMachineSale();

		/// <summary>
		/// Time of the last successful UpdateInfo, also set by Init. It limits UpdateInfo to one
		/// request per 60000 ms.
		/// </summary>
		private System.DateTime			lastInfoUpdateTime;
		protected int 	m_clearRound;
		public int 			clearRound
		{
			get { return m_clearRound; }
			protected set { m_clearRound = value; }
		}

		protected long 	m_clearTime;
		public long 		clearTime
		{
			get { return m_clearTime; }
			protected set { m_clearTime = value; }
		}

		/// <summary>
		/// base(null) skips FriendInfo.Init. The PVP slot then gets this object as its owner, and
		/// only after that does the overriding Init run once with the payload.
		/// </summary>
		public UserInfo(JSONObject data = null) : base(null)
		{
			if (m_pvpSlot != null) {
				m_pvpSlot.SetOwner(this);
			}
			Init(data);
		}

		/// <summary>
		/// Missions keyed by mission id. Each entry's clear flag is recomputed whenever it is added
		/// or updated.
		/// </summary>
		protected Dictionary<int, Mission> 		m_mission = new Dictionary<int, Mission>();
		public Dictionary<int, Mission>			hasmissions
		{
			get { return m_mission; }
		}

		/// <summary>
		/// Missions that turned from not cleared to cleared since GetClearMissions last drained the
		/// list. An entry leaves again if a later check finds it not cleared.
		/// </summary>
		private List<Mission> 		clearMissions = new List<Mission>();
		/// <summary>
		/// Picks the record counter for the mission type, or maximumClearRound for efcRoundClear,
		/// and clears the mission once the value reaches target. Types with no case leave value at
		/// 0. Example: a winCount mission with term 0 and target 3, with two wins today, is not
		/// cleared. The mission's clear flag is overwritten on every check.
		/// </summary>
		public bool CheckMissionClear(Mission mission)
		{
			var isClear = false;
			var target = mission.target;
			var value = 0;

			switch (mission.type)
			{
				// A term of 0 reads today's counter; any other term reads the total.
				case Mission.MissionType.playCount:		value = userRecord.playCount	(mission.term == 0 ? Record.RecordType.Today : Record.RecordType.Total);	break;
				case Mission.MissionType.winCount:		value = userRecord.winCount		(mission.term == 0 ? Record.RecordType.Today : Record.RecordType.Total);	break;
				case Mission.MissionType.loseCount:		value = userRecord.loseCount	(mission.term == 0 ? Record.RecordType.Today : Record.RecordType.Total);	break;
				case Mission.MissionType.efcPlayCount:	value = userRecord.efcPlayCount	(mission.term == 0 ? Record.RecordType.Today : Record.RecordType.Total);	break;
				case Mission.MissionType.efcWinCount:	value = userRecord.efcWinCount	(mission.term == 0 ? Record.RecordType.Today : Record.RecordType.Total);	break;
				case Mission.MissionType.efcLoseCount:	value = userRecord.efcLoseCount	(mission.term == 0 ? Record.RecordType.Today : Record.RecordType.Total);	break;
				case Mission.MissionType.captureCount:	value = userRecord.captureCount	(mission.term == 0 ? Record.RecordType.Today : Record.RecordType.Total);	break;
				case Mission.MissionType.buyItemCount:	value = userRecord.buyItemCount	(mission.term == 0 ? Record.RecordType.Today : Record.RecordType.Total);	break;
				case Mission.MissionType.reinfoceCount:	value = userRecord.reinforceCount(mission.term == 0 ? Record.RecordType.Today : Record.RecordType.Total);	break;
				case Mission.MissionType.obtainGold:	value = userRecord.obtainGold	(mission.term == 0 ? Record.RecordType.Today : Record.RecordType.Total);	break;
				case Mission.MissionType.drawCount:		value = userRecord.drawCount	(mission.term == 0 ? Record.RecordType.Today : Record.RecordType.Total);	break;
				case Mission.MissionType.efcRoundClear:	value = maximumClearRound;																	break;

			}
			isClear = (value >= target);

			var oldClear = mission.clear;
			mission.clear = isClear;

			// Only a false-to-true change queues the mission, so rechecking a mission that is
			// already cleared never queues it twice.
			if (isClear) {
				if (oldClear == false && !clearMissions.Contains(mission)) {
					clearMissions.Add(mission);
				}
			} else {
				if (clearMissions.Contains(mission)) {
					clearMissions.Remove(mission);
				}
			}
			return isClear;
		}

		/// <summary>
		/// Rechecks every held mission. It is called after userRecord changes so that counter-based
		/// missions reflect the new values.
		/// </summary>
		public void CheckClearMissions()
		{
			foreach (var mission in hasmissions.Values) {
				CheckMissionClear(mission);
			}
		}

		/// <summary>
		/// Returns newly cleared missions whose reward is not yet taken, then empties the queue,
		/// including entries filtered out. Each transition is reported once; a second call with no
		/// new clears returns an empty list.
		/// </summary>
		public List<Mission> GetClearMissions()
		{
			var tempList = new List<Mission>();
			for (var i = 0; i < clearMissions.Count; i++) {
				if (clearMissions[i].clear && !clearMissions[i].acceptReward) {
					tempList.Add(clearMissions[i]);
				}
			}
			clearMissions.Clear();
			return tempList;
		}

		/// <summary>
		/// Scans all missions, not only the queue, for any that is cleared with an unclaimed
		/// reward.
		/// </summary>
		public bool isRewardMission()
		{
			foreach (var it in hasmissions.Values) {
				if (it.clear && !it.acceptReward) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same scan, limited to daily missions (term 0) when isToDayMission is true and to
		/// missions with any other term when it is false.
		/// </summary>
		public bool isRewardMission(bool isToDayMission)
		{
			foreach (var it in hasmissions.Values) {
				if (isToDayMission) {

					if (it.term == 0 && it.clear && !it.acceptReward) {
						return true;
					}

				} else  {

					if (it.term != 0 && it.clear && !it.acceptReward) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Reconciles the held missions with a full list. Each listed id is added or updated, and
		/// ids held before but missing from the list are removed from both the dictionary and the
		/// clear queue.
		/// </summary>
		public void UpdateMissions(List<JSONObject> datas)
		{
			var ids = new List<int>(hasmissions.Keys);
			foreach (var data in datas) {
				if (data == null || data.Get("id") == null) {
					return ;
				}
				var id = data.GetInt("id");
				ids.Remove(id);
				UpdateMission(data);
			}
			foreach (var id in ids) {
				// A dropped mission is taken out of the queue first, so GetClearMissions never
				// returns a mission that is no longer held.
				if (clearMissions.Contains(m_mission[id])) {
					clearMissions.Remove(m_mission[id]);
				}
				m_mission.Remove(id);
			}
		}

		/// <summary>
		/// Adds or updates one mission by id and rechecks it at once, so an update alone can queue
		/// it in clearMissions. Data without an id is ignored.
		/// </summary>
		public void UpdateMission(JSONObject data)
		{
			if (data.Get("id") == null) {
				return;
			}
			var id = data.GetInt("id");
			if (!m_mission.ContainsKey(id)) {
				m_mission.Add(id, new Mission(data));
			} else {
				m_mission[id].Update(data);
			}
			CheckMissionClear(m_mission[id]);
		}

		////////////////////////////////////////
		// Achievement
		////////////////////////////////////////
		protected Dictionary<AchievementData.AchievementType, Achievement> 		m_achievements	= new Dictionary<AchievementData.AchievementType, Achievement>();

		/// <summary>
		/// Keyed by achievement type, so there is at most one entry per AchievementType.
		/// </summary>
		public Dictionary<AchievementData.AchievementType, Achievement>			achievements
		{
			get { return m_achievements; }
		}

		/// <summary>
		/// Queue of achievements newly cleared since the last GetClearAchievements.
		/// CheckAchievementClear keeps it in step with each clear flag.
		/// </summary>
		private List<Achievement> clearAchievements = new List<Achievement>();
		/// <summary>
		/// Maps the achievement type to a progress value and compares it with targetValue. The
		/// value is the clear stage id, a total record counter, the level, or the count of
		/// collected unit ids. BuyItem uses -1, so it clears only when targetValue is -1 or lower;
		/// types with no case use 0.
		/// </summary>
		public bool CheckAchievementClear(Achievement achievement)
		{
			var isClear = false;
			var target = achievement.targetValue;
			var value = 0;

			switch (achievement.achievementId)
			{
				case AchievementData.AchievementType.BuyItem:		value = -1; break;
				case AchievementData.AchievementType.StageClear:	value = stage.clearStageId; break;
				case AchievementData.AchievementType.StageWin:		value = userRecord.winCount(Record.RecordType.Total); break;
				case AchievementData.AchievementType.StageLose:		value = userRecord.loseCount(Record.RecordType.Total); break;
				case AchievementData.AchievementType.UserLV:		value = level; break;
				case AchievementData.AchievementType.GainGold:		value = userRecord.obtainGold(Record.RecordType.Total); break;
				case AchievementData.AchievementType.TowerCaptuer:	value = userRecord.captureCount(Record.RecordType.Total); break;
				case AchievementData.AchievementType.UnitRecu:		value = userRecord.drawCount(Record.RecordType.Total); break;
				// The Collect case also runs myInfo's count-based unlocks on the native game
				// service. The count includes ids above 1000.
				case AchievementData.AchievementType.Collect:		value = unitCollectIds.Count; User.myInfo.UnlockAchievementForCollect(); break;
				case AchievementData.AchievementType.UnitMix:		value = userRecord.reinforceCount(Record.RecordType.Total); break;

			}
			isClear = (value >= target);

			var oldClear = achievement.clear;
			achievement.clear = isClear;

			if (isClear) {
				if (!oldClear && !clearAchievements.Contains(achievement)) {
					clearAchievements.Add(achievement);
				}
			} else {
				if (clearAchievements.Contains(achievement)) {
					clearAchievements.Remove(achievement);
				}
			}
			return isClear;
		}

		/// <summary>
		/// Rechecks every held achievement. Like CheckClearMissions, it runs after userRecord
		/// updates.
		/// </summary>
		public void CheckAchievementsClear()
		{
			foreach(var achievement in m_achievements.Values) {

				CheckAchievementClear(achievement);
			}
		}

		/// <summary>
		/// Drains the queue, returning only entries that are still cleared and not yet rewarded.
		/// The queue is emptied even of entries filtered out.
		/// </summary>
		public List<Achievement> GetClearAchievements()
		{
			var tempList = new List<Achievement>();

			for (var i = 0; i < clearAchievements.Count; i++) {
				if (clearAchievements[i].clear && !clearAchievements[i].acceptReward) {
					tempList.Add(clearAchievements[i]);
				}

			}

			clearAchievements.Clear();

			return tempList;
		}

		/// <summary>
		/// Keys by the parsed "type" string rather than by an id, adds or updates the entry and
		/// rechecks it. Data without a type is ignored.
		/// </summary>
		public virtual void UpdateAchievement(JSONObject data)
		{
			if (data.Get("type") == null) {
				return ;
			}
			var achievementType = Util.Parse<AchievementData.AchievementType>(data.GetString("type"));
			if (!m_achievements.ContainsKey(achievementType)) {
				m_achievements.Add(achievementType, new Achievement(data));
			} else {
				m_achievements[achievementType].Update(data);
			}
			CheckAchievementClear(m_achievements[achievementType]);
		}

		/// <summary>
		/// Full-list sync. Null entries and entries with no type are skipped, listed types are
		/// added or updated, and types held before but absent from the list are removed from the
		/// dictionary.
		/// </summary>
		public virtual void UpdateAchievements(List<JSONObject> datas)
		{
			var achievementTypes = new List<AchievementData.AchievementType>(m_achievements.Keys);
			foreach (var data in datas) {
				if (data == null || data.Get("type") == null) {
					continue ;
				}
				var achievementType = Util.Parse<AchievementData.AchievementType>(data.GetString("type"));
				achievementTypes.Remove(achievementType);
				UpdateAchievement(data);
			}
			// Removal here does not touch clearAchievements, so a removed entry stays queued until
			// the next drain.
			foreach (var achievementType in achievementTypes) {
				m_achievements.Remove(achievementType);
			}
		}

		/// <summary>
		/// True when any held achievement is cleared and its reward has not been accepted.
		/// </summary>
		public bool isRewardAchievement()
		{
			foreach (var it in m_achievements.Values) {
				if (it.clear && !it.acceptReward) {
					return true;
				}
			}
			return false;
		}

		////////////////////////////////////////
		// Event
		////////////////////////////////////////
		protected Dictionary<int, EventData> 					m_events = new Dictionary<int, EventData>();
		/// <summary>
		/// Events keyed by id. The event type is only used for filtering in GetEventData.
		/// </summary>
		public Dictionary<int, EventData>						events
		{
			get { return m_events; }
		}

		/// <summary>
		/// Linear scan that returns a new list of the events of one type, in dictionary order; the
		/// list is empty when nothing matches.
		/// </summary>
		public List<EventData> GetEventData(EventData.EventType eventType)
		{
			var result = new List<EventData>();

			foreach (var eventData in m_events.Values) {

				if (eventData.type == eventType) {

					result.Add(eventData);
				}
			}

			return result;
		}

		/// <summary>
		/// Needs both id and type; if either is missing the events stay untouched. Existing ids are
		/// updated in place.
		/// </summary>
		public virtual void UpdateEvent(JSONObject data)
		{
			if (data.Get("id") == null) {
				return ;
			}
			if (data.Get("type") == null) {
				return ;
			}
			var id = data.GetInt("id");
			var type = Util.Parse<EventData.EventType>(data.GetString("type"));

			if (!m_events.ContainsKey(id)) {
				m_events.Add(id, new EventData(data));
			} else {
				m_events[id].Update(data);
			}
		}

		/// <summary>
		/// Same reconciliation as UpdateAchievements, keyed by id: old ids that are not listed are
		/// removed.
		/// </summary>
		public virtual void UpdateEvents(List<JSONObject> datas)
		{
			var ids = new List<int>(m_events.Keys);
			foreach (var data in datas) {
				if (data == null || data.Get("id") == null) {
					continue ;
				}
				var id = data.GetInt("id");
				ids.Remove(id);
				UpdateEvent(data);
			}
			foreach (var id in ids) {
				m_events.Remove(id);
			}

		}

		//New
		private bool m_isNewRuneCollect = false;
		/// <summary>
		/// Setting false also clears the new flag on every collected rune id. Setting true only
		/// raises the summary flag.
		/// </summary>
		public bool isNewRuneCollect
		{
			get { return m_isNewRuneCollect; }
			set
			{
				if (!value) {
					var ids = new List<int>(runeCollectIds.Keys);
					foreach (var it in ids) {
						runeCollectIds[it] = value;
					}
				}
				m_isNewRuneCollect = value;
			}
		}


		private bool m_isNewCollect = false;
		/// <summary>
		/// Setting false clears the new flags of unit ids up to 1000 only. Ids above 1000 belong to
		/// the enemy collection and are cleared through isNewEnemyCollect.
		/// </summary>
		public bool isNewCollect
		{
			get { return m_isNewCollect; }
			set
			{
				if (!value) {
					var ids = new List<int>(unitCollectIds.Keys);
					foreach (var it in ids) {
						//적유닛 컬렉션 별도 업데이트
						if (it <= 1000) {
							unitCollectIds[it] = value;
						}
					}
				}
				m_isNewCollect = value;
			}
		}

		private bool m_isNewEnemyCollect = false;
		/// <summary>
		/// Mirror of isNewCollect for ids above 1000: ids 1001 and up are reset, and ids 1000 and
		/// below keep their flags.
		/// </summary>
		public bool isNewEnemyCollect
		{
			get { return m_isNewEnemyCollect; }
			set
			{
				if (!value) {
					var ids = new List<int>(unitCollectIds.Keys);
					foreach (var it in ids) {
						//적유닛 컬렉션 별도 업데이트
						if (it > 1000) {
							unitCollectIds[it] = value;
						}
					}
				}
				m_isNewEnemyCollect = value;
			}
		}

		/// <summary>
		/// True when some collection group in CollectTable is not yet in userCollectIds and every
		/// unit in its unitList is among myInfo's collected unit ids, that is, a finished group not
		/// yet recorded. An empty table gives false.
		/// </summary>
		public bool isCompleteCollect()
		{
			foreach (var collectTable in CollectTable.itemDataList) {

				// Groups already recorded are skipped. The unit test below reads User.myInfo, not
				// this instance.
				if (!userCollectIds.Contains(collectTable.groupId)) {

					var isAchieved = true;

					for (var i = 0; i < collectTable.unitList.Length; i++) {
						var unitId = collectTable.unitList[i];
						if (!User.myInfo.unitCollectIds.ContainsKey(unitId)) {
							isAchieved = false;
							break;
						}
					}

					if (isAchieved) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Checks one group by its position in CollectTable.itemDataList, not by groupId: true when
		/// every unit in it has been collected. An index outside the list returns true, and whether
		/// the group is already in userCollectIds is not checked.
		/// </summary>
		public bool isCompleteCollect(int collectId)
		{
			if (0 <= collectId && collectId < CollectTable.itemDataList.Count)
			{
				for (var i = 0; i < CollectTable.itemDataList[collectId].unitList.Length; i++)
				{
					var unitId = CollectTable.itemDataList[collectId].unitList[i];

					if (!User.myInfo.unitCollectIds.ContainsKey(unitId))
					{
						return false;
					}
				}
			}

			return true;
		}


		/// <summary>
		/// Created empty at construction and updated in place by UpdateWealth, so references to
		/// wealth stay current.
		/// </summary>
		protected Wealth 		m_wealth = new Wealth(null);
		public Wealth			wealth
		{
			get { return m_wealth; }
		}
		public void UpdateWealth(JSONObject data)
		{
			if (m_wealth == null) {
				m_wealth = new Wealth(data);
				return ;
			}
			m_wealth.Update(data);
		}

		protected Dictionary<int, Message> 		m_message = new Dictionary<int, Message>();
		public Dictionary<int, Message>			messages
		{
			get { return m_message; }
		}
		/// <summary>
		/// Clears all messages first, so the list replaces the old set. Null entries are skipped,
		/// and UpdateMessage drops entries without an id.
		/// </summary>
		public void UpdateMessages(List<JSONObject> datas)
		{
			m_message.Clear();
			foreach (var data in datas) {
				if (data != null)
					UpdateMessage(data);
			}
		}
		/// <summary>
		/// Adds or updates a single message by id and leaves the other messages alone.
		/// </summary>
		public void UpdateMessage(JSONObject data)
		{
			if (data.Get("id") == null) {
				return ;
			}
			var id = data.GetInt("id");
			if (!m_message.ContainsKey(id)) {
				m_message.Add(id, new Message(data));
			} else {
				m_message[id].Update(data);
			}
		}

		/// <summary>
		/// Owned heroes by id. After Init or Update, UserInfo's heroSlot is one of these entries
		/// when its id is held.
		/// </summary>
		protected Dictionary<int, Hero> 		m_hasHero = new Dictionary<int, Hero>();
		public Dictionary<int, Hero>			hasHero
		{
			get { return m_hasHero; }
		}

		/// <summary>
		/// Linear search by heroData reference that returns the first match, or null.
		/// </summary>
		public Hero GetHero(HeroData heroData)
		{
			foreach (var it in hasHero.Values) {
				if (it.heroData == heroData) {
					return it;
				}
			}
			return null;
		}

		private bool m_isNewHero = false;
		/// <summary>
		/// Setting false clears isNew on every owned hero. Setting true only marks the summary.
		/// </summary>
		public bool isNewHero
		{
			get { return m_isNewHero; }
			set
			{
				if (!value) {
					foreach (var it in m_hasHero.Values) {
						it.isNew = value;
					}
				}
				m_isNewHero = value;
			}
		}

		/// <summary>
		/// Full sync of owned heroes: listed ids are added or updated with hasRune passed to each
		/// Hero, and ids that are not listed are removed.
		/// </summary>
		public void UpdatehasHero(List<JSONObject> datas)
		{
			var ids = new List<int>(m_hasHero.Keys);
			foreach (var data in datas) {
				if (data.Get("id") == null) {
					continue ;
				}
				var id = data.GetInt("id");
				ids.Remove(id);
				if (data != null)
					UpdatehasHero(data);
			}
			foreach (var id in ids) {
				// Reference comparison: heroSlot is cleared only when it is the very object being
				// removed, so it never points at a dropped hero.
				if (heroSlot == hasHero[id]) {
					heroSlot = null;
				}
				hasHero.Remove(id);
			}
		}
		/// <summary>
		/// Adds or updates one hero, passing hasRune. Unlike TakeHero, it sets no new flags.
		/// </summary>
		public void UpdatehasHero(JSONObject data)
		{
			if (data.Get("id") == null) {
				return ;
			}
			var id = data.GetInt("id");
			if (!hasHero.ContainsKey(id)) {
				hasHero.Add(id, new Hero(data, hasRune));
			} else {
				hasHero[id].Update(data, hasRune);
			}
		}

		/// <summary>
		/// Same upsert as UpdatehasHero, followed by marking the hero and the summary as new. It
		/// returns the stored instance, or null when data has no id.
		/// </summary>
		public Hero TakeHero(JSONObject data)
		{
			if (data.Get("id") == null) {
				return null;
			}
			var id = data.GetInt("id");
			if (!m_hasHero.ContainsKey(id)) {
				m_hasHero.Add(id, new Hero(data, hasRune));
			} else {
				m_hasHero[id].Update(data, hasRune);
			}
			hasHero[id].isNew = true;
			isNewHero = true;
			return m_hasHero[id];
		}

		/// <summary>
		/// Owned runes by id. Heroes receive this dictionary in their constructor and in Update.
		/// </summary>
		protected Dictionary<int, Rune>		m_hasRune = new Dictionary<int, Rune>();
		public Dictionary<int, Rune>		hasRune
		{
			get { return m_hasRune; }
		}

		public int	inventoryRuneCount()
		{
			return hasRune.Count;
		}

		private bool m_isNewRune = false;
		/// <summary>
		/// Setting false clears isNew on each owned rune.
		/// </summary>
		public bool isNewRune
		{
			get { return m_isNewRune; }
			set
			{
				if (!value) {
					foreach (var it in m_hasRune.Values) {
						it.isNew = value;
					}
				}
				m_isNewRune = value;
			}
		}

		/// <summary>
		/// Full sync of owned runes: listed ids are upserted, and each rune that is no longer
		/// listed gets ClearRef before it is removed.
		/// </summary>
		public void UpdatehasRunes(List<JSONObject> datas)
		{
			var ids = new List<int>(m_hasRune.Keys);
			foreach (var data in datas) {
				if (data.Get("id") == null) {
					continue ;
				}
				var id = data.GetInt("id");
				ids.Remove(id);
				if (data != null)
					UpdatehasRune(data);
			}
			foreach (var id in ids) {
				hasRune[id].ClearRef();
				hasRune.Remove(id);
			}
		}
		/// <summary>
		/// Upsert by id that leaves the new flags alone.
		/// </summary>
		public void UpdatehasRune(JSONObject data)
		{
			if (data.Get("id") == null) {
				return ;
			}
			var id = data.GetInt("id");
			if (!hasRune.ContainsKey(id)) {
				hasRune.Add(id, new Rune(data));
			} else {
				hasRune[id].Update(data);
			}
		}
		/// <summary>
		/// Upserts the rune, marks it new and returns the stored instance; returns null without an
		/// id.
		/// </summary>
		public Rune TakeRune(JSONObject data)
		{
			if (data.Get("id") == null) {
				return null;
			}
			var id = data.GetInt("id");
			if (!hasRune.ContainsKey(id)) {
				hasRune.Add(id, new Rune(data));
			} else {
				hasRune[id].Update(data);
			}
			hasRune[id].isNew = true;
			isNewHero = true;
			return hasRune[id];
		}

		/// <summary>
		/// Owned units by id. UserInfo builds and updates the equip slot with this dictionary, and
		/// removes dropped units from the PVP slot.
		/// </summary>
		protected Dictionary<int, Unit> 		m_hasUnits = new Dictionary<int, Unit>();
		public Dictionary<int, Unit>			hasUnits
		{
			get { return m_hasUnits; }
		}

		private bool m_isNewUnit = false;
		/// <summary>
		/// Setting false clears isNew on every owned unit.
		/// </summary>
		public bool isNewUnit
		{
			get { return m_isNewUnit; }
			set
			{
				if (!value) {
					foreach (var it in m_hasUnits.Values) {
						it.isNew = value;
					}
				}
				m_isNewUnit = value;
			}
		}

		//새로 추가된 유닛 갱신
		public void UpdatehasUnits(List<JSONObject> datas)
		{
			// Full sync of owned units. Ids missing from the list are passed to pvpSlot.RemoveData
			// before deletion, so the PVP slot is told about each unit that leaves.
			var ids = new List<int>(m_hasUnits.Keys);
			foreach (var data in datas) {
				if (data.Get("id") == null) {
					continue ;
				}
				var id = data.GetInt("id");
				ids.Remove(id);
				UpdatehasUnit(data);
			}
			foreach (var id in ids) {
				pvpSlot.RemoveData(m_hasUnits[id]);
				m_hasUnits.Remove(id);
			}
		}
		/// <summary>
		/// Upsert by id without new flags; data without an id is ignored.
		/// </summary>
		public void UpdatehasUnit(JSONObject data)
		{
			if (data.Get("id") == null) {
				return ;
			}
			var id = data.GetInt("id");
			if (!m_hasUnits.ContainsKey(id)) {
				m_hasUnits.Add(id, new Unit(data));
			} else {
				m_hasUnits[id].Update(data);
			}
		}
		/// <summary>
		/// Upserts the unit, then marks it and the summary as new and returns the stored instance.
		/// </summary>
		public Unit TakeUnit(JSONObject data)
		{
			if (data.Get("id") == null) {
				return null;
			}
			var id = data.GetInt("id");
			if (!m_hasUnits.ContainsKey(id)) {
				m_hasUnits.Add(id, new Unit(data));
			} else {
				m_hasUnits[id].Update(data);
			}
			m_hasUnits[id].isNew = true;
			isNewUnit = true;
			return m_hasUnits[id];
		}

		/// <summary>
		/// Deletes one owned unit by id. Unknown ids are ignored, and unlike UpdatehasUnits it does
		/// not call pvpSlot.RemoveData.
		/// </summary>
		public void RemoveUnit(JSONObject data)
		{
			if (data.Get("id") == null) {
				return ;
			}
			var id = data.GetInt("id");
			if (m_hasUnits.ContainsKey(id)) {
				m_hasUnits.Remove(id);
			}
		}

		////////////////////////////////////////////
		// Summon
		////////////////////////////////////////////
		protected Dictionary<int, Unit> 		m_hasSummons = new Dictionary<int, Unit>();
		/// <summary>
		/// Owned summon units by id, kept apart from hasUnits. The equip slot's summonSlot may
		/// reference one of them.
		/// </summary>
		public Dictionary<int, Unit>			hasSummons
		{
			get { return m_hasSummons; }
		}

		private bool m_isNewSummon = false;
		/// <summary>
		/// Setting false clears isNew on each summon. Login, GameStart and the first Main lobby
		/// refresh set it false.
		/// </summary>
		public bool isNewSummon
		{
			get { return m_isNewSummon; }
			set
			{
				if (!value) {
					foreach (var it in m_hasSummons.Values) {
						it.isNew = value;
					}
				}
				m_isNewSummon = value;
			}
		}

		public void UpdatehasSummons(List<JSONObject> datas)
		{
			// Full sync of summons: listed ids are upserted and ids that are not listed are
			// removed.
			var ids = new List<int>(m_hasSummons.Keys);
			foreach (var data in datas) {
				if (data.Get("id") == null) {
					continue ;
				}
				var id = data.GetInt("id");
				ids.Remove(id);
				if (data != null)
					UpdatehasSummon(data);
			}
			foreach (var id in ids) {
				// A removed summon that is still equipped is unequipped first; m_unitSlot is
				// checked for null before summonSlot is read.
				if (m_unitSlot != null && m_unitSlot.summonSlot == m_hasSummons[id]) {
					m_unitSlot.EquipSummon(null);
				}
				m_hasSummons.Remove(id);
			}
		}
		/// <summary>
		/// Unlike the unit and rune upserts, a summon first seen here is marked new, and so is
		/// isNewSummon. An existing summon is only updated.
		/// </summary>
		public void UpdatehasSummon(JSONObject data)
		{
			if (data.Get("id") == null) {
				return ;
			}
			var id = data.GetInt("id");
			if (!m_hasSummons.ContainsKey(id)) {
				m_hasSummons.Add(id, new Unit(data));
				m_hasSummons[id].isNew = true;
				isNewSummon = true;
			} else {
				m_hasSummons[id].Update(data);
			}
		}
		/// <summary>
		/// Plain upsert that sets no new flags and returns nothing.
		/// </summary>
		public void TakeSummon(JSONObject data)
		{
			if (data.Get("id") == null) {
				return ;
			}
			var id = data.GetInt("id");
			if (!m_hasSummons.ContainsKey(id)) {
				m_hasSummons.Add(id, new Unit(data));
			} else {
				m_hasSummons[id].Update(data);
			}
		}

		/// <summary>
		/// Owned items keyed by item id rather than by an owned-instance id.
		/// </summary>
		protected Dictionary<int, Item> 		m_hasItems = new Dictionary<int, Item>();
		public Dictionary<int, Item>			hasItems
		{
			get { return m_hasItems; }
		}

		/// <summary>
		/// Keys by "itemId", not "id"; data without it is ignored.
		/// </summary>
		public void UpdatehasItem(JSONObject data)
		{
			if (data.Get("itemId") == null) {
				return ;
			}
			var id = data.GetInt("itemId");
			if (!m_hasItems.ContainsKey(id)) {
				m_hasItems.Add(id, new Item(data));
			} else {
				m_hasItems[id].Update(data);
			}
		}
		/// <summary>
		/// Seeds a zero-count Item for every table item not held yet, so lookups by any table item
		/// id succeed. The list is then applied, and finally up to three slots are re-equipped from
		/// item ids saved in PlayerPrefs. Items are never removed here.
		/// </summary>
		public void UpdatehasItems(List<JSONObject> datas)
		{
			// 보유하고 있지 않은 아이템을 갯수 0으로 수정요청한 아이템. (처음부터 넣어준다.)
			foreach(ItemData itemData in ItemTable.itemDataList.Values) {
				// Only missing ids are seeded; items already held keep their counts.
				if (m_hasItems.ContainsKey(itemData.itemID) == false) {
					m_hasItems.Add(itemData.itemID, new Item(itemData.itemID, itemData.itemID, 0));
				}
			}

			foreach (var data in datas) {
				if (data != null)
					UpdatehasItem(data);
			}

			for (var i = 0; i < 3; i++) {
				// Slots 0 to 2: each saved id found in hasItems is equipped. Because of the
				// seeding above, any saved id that exists in ItemTable is found.
				if (m_hasItems.ContainsKey(PlayerPrefsManager.GetEquipItemId(i))) {
					equipSlot.EquipItem(i, m_hasItems[PlayerPrefsManager.GetEquipItemId(i)]);
				}
			}
		}

		/// <summary>
		/// Purchase records keyed by product id.
		/// </summary>
		protected Dictionary<int, PurchaseHistory>	m_purchaseHistory = new Dictionary<int, PurchaseHistory>();
		public Dictionary<int, PurchaseHistory>		purchaseHistory
		{
			get { return m_purchaseHistory; }
		}

		/// <summary>
		/// 0 for a product never bought; otherwise the recorded buyCount.
		/// </summary>
		public int PurchaseCount(int productID)
		{
			if (!purchaseHistory.ContainsKey(productID)) {
				return 0;
			}
			return purchaseHistory[productID].buyCount;
		}

		/// <summary>
		/// True when the product can still be bought. A null product cannot. A quantity of 0 or
		/// less means no limit. Otherwise purchases must be below quantity: with quantity 3, two
		/// purchases give true and three give false.
		/// </summary>
		public bool IsBuyProduct(ProductData product)
		{
			if (product == null) {
				return false;
			}
			if (product.quantity <= 0) {
				return true;
			}
			return PurchaseCount(product.id) < product.quantity;
		}

		/// <summary>
		/// Clears the history and rebuilds it from the list. A repeated id in one list updates the
		/// entry made by its first occurrence.
		/// </summary>
		public void UpdatePurchaseHistory(List<JSONObject> datas)
		{
			purchaseHistory.Clear();
			foreach (var data in datas) {
				if (data != null) {
					if (data.Get("id") == null) {
						continue ;
					}
					var id = data.GetInt("id");
					if (!purchaseHistory.ContainsKey(id)) {
						purchaseHistory.Add(id, new PurchaseHistory(data));
					} else {
						purchaseHistory[id].Update(data);
					}
				}
			}
		}

		/// <summary>
		/// Friends by user id. The values are the instances returned by
		/// OtherUserManager.GetUserData.
		/// </summary>
		protected Dictionary<int, FriendInfo> 		m_friends = new Dictionary<int, FriendInfo>();
		public Dictionary<int, FriendInfo>			friends
		{
			get { return m_friends; }
		}

		/// <summary>
		/// Sends the data to OtherUserManager, then stores that manager's instance for the id. The
		/// dictionary entry and the manager therefore share one object.
		/// </summary>
		public void UpdateFriend(JSONObject data)
		{
			var user = OtherUserManager.UpdateUserData(data);

			// A new id stores the manager's instance; an existing entry is replaced only when it
			// is a different object from the one just updated.
			if (!m_friends.ContainsKey(user.id)) {
				m_friends.Add(user.id, OtherUserManager.GetUserData(user.id));
			} else if (m_friends[user.id] != user) {
				m_friends[user.id] = OtherUserManager.GetUserData(user.id);
			}
		}
		public void UpdateFriends(List<JSONObject> datas)
		{
			// Full sync: friends missing from the list are removed here and from OtherUserManager.
			var ids = new List<int>(m_friends.Keys);
			foreach (var data in datas) {
				if (data.Get("id") == null) {
					continue ;
				}
				var id = data.GetInt("id");
				ids.Remove(id);
				if (data != null)
					UpdateFriend(data);
			}
			foreach (var id in ids) {
				// Removal also evicts the record from OtherUserManager, so any other holder of
				// that id loses its shared entry there.
				m_friends.Remove(id);
				OtherUserManager.RemoveUserData(id);
			}
		}

		/// <summary>
		/// Incoming requests by user id, also backed by OtherUserManager instances. Each one's
		/// requestId names the request to answer.
		/// </summary>
		protected Dictionary<int, FriendInfo>		m_friendRequests = new Dictionary<int, FriendInfo>();
		public Dictionary<int, FriendInfo>			friendRequests
		{
			get { return m_friendRequests; }
		}

		/// <summary>
		/// Same shared-instance upsert as UpdateFriend, for the request dictionary.
		/// </summary>
		public void UpdateFriendRequest(JSONObject data)
		{
			var user = OtherUserManager.UpdateUserData(data);

			if (!m_friendRequests.ContainsKey(user.id)) {
				m_friendRequests.Add(user.id, OtherUserManager.GetUserData(user.id));
			} else if (m_friendRequests[user.id] != user) {
				m_friendRequests[user.id] = OtherUserManager.GetUserData(user.id);
			}
		}
		public void UpdateFriendRequests(List<JSONObject> datas)
		{
			// Full sync of requests; ids that are no longer listed are removed here and from
			// OtherUserManager.
			var ids = new List<int>(m_friendRequests.Keys);
			foreach (var data in datas) {
				if (data.Get("id") == null) {
					continue ;
				}
				var id = data.GetInt("id");
				ids.Remove(id);
				if (data != null)
					UpdateFriendRequest(data);
			}
			foreach (var id in ids) {
				m_friendRequests.Remove(id);
				OtherUserManager.RemoveUserData(id);
			}
		}

		/// <summary>
		/// Does nothing without a game service instance. Walks the native achievement values from
		/// Level10 to Level50 in enum order, with a threshold that starts at 10 and rises by 10 per
		/// value. Each one whose threshold the level has reached is unlocked, so level 35 unlocks
		/// the first three.
		/// </summary>
		public void UnlockAchievementForLevel()
		{
			if (!Lorneren.GameService.HasInstance) {
				return ;
			}

			var unitLevel = 10;
			for (var achievementId = Lorneren.NativeAchievementType.Level10; achievementId <= Lorneren.NativeAchievementType.Level50; achievementId++) {
				if (level >= unitLevel) {
					Lorneren.GameService.Instance.UnlockAchievement(achievementId, null);
				}
				unitLevel += 10;
			}
		}

		/// <summary>
		/// Stage unlocks build on each other: a clear stage id of 80 unlocks the 45 and 75
		/// achievements, but not the 95 one.
		/// </summary>
		public void UnlockAchievementForStage()
		{
			if (!Lorneren.GameService.HasInstance) {
				return ;
			}

			if (stage.clearStageId >= 45) {
				Lorneren.GameService.Instance.UnlockAchievement(Lorneren.NativeAchievementType.Stage45, null);
			}
			if (stage.clearStageId >= 75) {
				Lorneren.GameService.Instance.UnlockAchievement(Lorneren.NativeAchievementType.Stage75, null);
			}
			if (stage.clearStageId >= 95) {
				Lorneren.GameService.Instance.UnlockAchievement(Lorneren.NativeAchievementType.Stage95, null);
			}
		}

		/// <summary>
		/// EFC unlocks cover 30 or more rounds, a rank from 1 to 500, and rank 1 alone. A rank of
		/// -1 from a missing value unlocks neither rank achievement.
		/// </summary>
		public void UnlockAchievementForEFC()
		{
			if (!Lorneren.GameService.HasInstance) {
				return ;
			}
			if (maximumClearRound >= 30) {
				Lorneren.GameService.Instance.UnlockAchievement(Lorneren.NativeAchievementType.EFCClear, null);
			}
			if (rank <= 500 && rank > 0) {
				Lorneren.GameService.Instance.UnlockAchievement(Lorneren.NativeAchievementType.EFC_HighRanker, null);
			}
			if (rank == 1) {
				Lorneren.GameService.Instance.UnlockAchievement(Lorneren.NativeAchievementType.EFC_Champion, null);
			}
		}

		/// <summary>
		/// Maps the current PVP class to its native achievement. Gold, and any class without a
		/// case, uses the Gold achievement.
		/// </summary>
		public void UnlockAchievementForVS()
		{
			var type = Lorneren.NativeAchievementType.PVP_Gold;
			switch (pvpInfo.classForPVP) {
				case ClassForPVP.Black:		type = Lorneren.NativeAchievementType.PVP_Black;			break;
				case ClassForPVP.Red:		type = Lorneren.NativeAchievementType.PVP_Red;			break;
				case ClassForPVP.Brown:		type = Lorneren.NativeAchievementType.PVP_Brown;			break;
				case ClassForPVP.Purple:	type = Lorneren.NativeAchievementType.PVP_Purple;		break;
				case ClassForPVP.Blue:		type = Lorneren.NativeAchievementType.PVP_Blue;			break;
				case ClassForPVP.Yellow:	type = Lorneren.NativeAchievementType.PVP_Yellow;		break;
				case ClassForPVP.White:		type = Lorneren.NativeAchievementType.PVP_White;			break;
			}
			Lorneren.GameService.Instance.UnlockAchievement(type, null);
		}

		/// <summary>
		/// Walks UnitCollect_10 through UnitCollect_100 in enum order, starting at a threshold of
		/// 10. The threshold grows by 10 after each value below UnitCollect_75, by 20 after values
		/// below UnitCollect_95, and by 30 after that. Each achievement whose threshold the number
		/// of collected unit ids, enemy ids included, reaches is unlocked.
		/// </summary>
		public void UnlockAchievementForCollect()
		{
			if (!Lorneren.GameService.HasInstance) {
				return ;
			}
			var collectCount = 10;
			for (var achievementId = Lorneren.NativeAchievementType.UnitCollect_10; achievementId <= Lorneren.NativeAchievementType.UnitCollect_100; achievementId++) {
				if (unitCollectIds.Count >= collectCount) {
					Lorneren.GameService.Instance.UnlockAchievement(achievementId, null);
				}

				if (achievementId < Lorneren.NativeAchievementType.UnitCollect_75) {
					collectCount += 10;
				} else if (achievementId < Lorneren.NativeAchievementType.UnitCollect_95) {
					collectCount += 20;
				} else {
					collectCount += 30;
				}
			}
		}

		/// <summary>
		/// Full reset for the local player. Scalars take payload values or defaults, collection id
		/// sets are reconciled, and SubDataUpdate loads the owned collections before heroSlot is
		/// resolved. Both update stamps are set to now, so the next UpdateInfo or parameterless
		/// UpdateDetailInfo waits out its window unless forced.
		/// </summary>
		public override void Init(JSONObject data)
		{
			id				 	= data.GetInt(		"id"			, -1);
			username			= data.GetString(	"username"		, string.Empty);
			fullname			= data.GetString(	"fullName"		, string.Empty);
			noticeCount			= data.GetInt(		"noticeCount"	, 0);
			level				= data.GetInt(		"level"			, 1);
			exp					= data.GetInt(		"exp"			, 0);
			deviceId			= data.GetString(	"deviceId"		, PlayerPrefsManager.GetUniqueID());
			attendance			= data.GetInt(		"attendance"	, -1);
			profileUnitId		= data.GetInt(		"profileUnitId"	, -1);
			profileURL			= data.GetString(	"profileURL"	, string.Empty);
			tutorial			= data.GetBoolean(	"tutorial"		, false);
			gachaTutorial		= data.GetBoolean(	"gachaTutorial"	, false);
			lastUpdated			= System.DateTime.ParseExact(data.GetString("lastUpdated"	, Timef.time.ToString("yyyyMMddHHmmss")			), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
			lastCall			= System.DateTime.ParseExact(data.GetString("lastCall"		, Timef.time.AddHours(-1).ToString("yyyyMMddHHmmss")	), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
			lastFriendShip		= System.DateTime.ParseExact(data.GetString("lastFriendShip", Timef.time.AddHours(-24).ToString("yyyyMMddHHmmss")	), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
			userType			= Util.Parse<UserType>(data.GetString("userType"	, "guest"));

			//새로 추가된 경우만 콜렉션 갯수 올려줌.
			if (data.Get("unitCollects") != null) {
				//가진것
				var ids = data.GetIntList("unitCollects");
				// Ids held before. Whatever is still in this list after the loop was not in the
				// payload and gets removed. Example: held {5, 1002}, payload [5, 7, 1003]. 7 is
				// added as a new own unit (unitCollectId 1), 1003 as a new enemy unit, 1002 is
				// removed, and 5 keeps its flag.
				var colletIds = new List<int>(unitCollectIds.Keys);

				// unitCollectId counts only ids added by this call, so it is zeroed first.
				unitCollectId = 0;
				foreach (var id in ids) {
					//가진것에서 새로 가진것중 같은게 있으면 뺌
					colletIds.Remove(id);
					if (!unitCollectIds.ContainsKey(id)) {
						unitCollectIds.Add(id, true);
						// Ids above 1000 raise only the enemy flag and do not count toward
						// unitCollectId.
						if (id > 1000) {
							isNewEnemyCollect = true;
						} else {
							isNewCollect = true;
							unitCollectId++;
						}

					}
				}

				//없으면 제거
				foreach (var id in colletIds) {
					unitCollectIds.Remove(id);
				}
			}

			//new 룬 콜렉트
			if (data.Get("runeCollects") != null) {
				//가진것
				var reids = data.GetIntList("runeCollects");
				// Same reconciliation for rune collection ids. Any id added here raises
				// isNewRuneCollect.
				var recolletIds = new List<int>(runeCollectIds.Keys);

				foreach (var id in reids)
				{
					recolletIds.Remove(id);
					if (!runeCollectIds.ContainsKey(id))
					{
						runeCollectIds.Add(id, true);
						isNewRuneCollect = true;
					}
					
				}

				// Rune ids held before but absent from the payload are removed.
				foreach (var id in recolletIds)
				{
					runeCollectIds.Remove(id);
				}
				
			}

			maximumClearRound	= data.GetInt(		"maximumClearRound"	, -1);
			maximumClearTime	= data.GetLong(		"maximumClearTime");
			clearRound			= data.GetInt(		"clearRound"		, -1);
			clearTime			= data.GetLong(		"clearTime");
			rank				= data.GetInt(		"rank"				, -1);

			if (data.Get("pvpInfo") != null) {
				var jPvpInfo	= data.GetJSONObject("pvpInfo");
				if (pvpInfo != null) {
					pvpInfo		= new PVPInfo();
				}

				pvpInfo.pvpTotalRank		= jPvpInfo.GetInt("pvpTotalRank");
				pvpInfo.pvpRank				= jPvpInfo.GetInt("pvpRank");
				pvpInfo.pvpPoint			= jPvpInfo.GetInt("pvpPoint");
				pvpInfo.winCount			= jPvpInfo.GetInt("winCount");
				pvpInfo.loseCount			= jPvpInfo.GetInt("loseCount");
				pvpInfo.winningStreak		= jPvpInfo.GetInt("winningStreak");
				pvpInfo.pvpRankPercent		= jPvpInfo.GetInt("pvpRankPercent");
				pvpInfo.classForPVP			= (ClassForPVP)Mathf.Clamp(jPvpInfo.GetInt("classForPVP"), (int)ClassForPVP.Gold, (int)ClassForPVP.White);
			}

			requestId			= data.GetInt(		"requestId"			, -1);
			requested			= data.GetBoolean(	"requested"			, false);

			// Replaced as a whole rather than merged.
			if (data.Get("userCollects") != null) {
				userCollectIds = data.GetIntList("userCollects");
			}

			lastInfoUpdateTime			= Timef.time;
			lastDetailInfoUpdated		= Timef.time;

			// SubDataUpdate must run before the heroSlot block, because that block looks up the
			// equipped hero in hasHero, which "hasHeros" in the same payload fills.
			SubDataUpdate(data);

			// The equipped hero is the owned instance from hasHero, updated with the slot data, so
			// heroSlot and hasHero share one object. An id that is not held, or no heroSlot key at
			// all, leaves heroSlot null and logs a warning.
			if (data.Get("heroSlot") != null) {

				var id = data.GetJSONObject("heroSlot").GetInt("id");

				if (hasHero.ContainsKey(id)) {

					heroSlot = hasHero[id];
					heroSlot.Update(data.GetJSONObject("heroSlot"), hasRune);

				} else {

					UnityEngine.Debug.LogWarning("User Invalid HeroSlotData");
					heroSlot = null; 
				}

			} else {

				UnityEngine.Debug.LogWarning("User HeroSlot Null");
				heroSlot = null; 
			}
		}

		/// <summary>
		/// Partial merge, like FriendInfo.Update, plus the local-player fields. Whenever their
		/// lists are present, collection ids are reconciled the same way as in Init, with
		/// unitCollectId counting only this call's additions.
		/// </summary>
		public override void Update(JSONObject data)
		{
			if (data.Get("id")				!= null)	id				 	= data.GetInt(		"id"			);
			if (data.Get("username")		!= null)	username			= data.GetString(	"username"		);
			if (data.Get("fullName")		!= null)	fullname			= data.GetString(	"fullName"		);
			if (data.Get("profileUnitId")	!= null)	profileUnitId		= data.GetInt(		"profileUnitId"	);
			if (data.Get("profileURL")		!= null)	profileURL			= data.GetString(	"profileURL"	);

			if (data.Get("level")			!= null)	level				= data.GetInt(		"level"			);
			if (data.Get("exp")				!= null)	exp					= data.GetInt(		"exp"			);
			if (data.Get("deviceId")		!= null)	deviceId			= data.GetString(	"deviceId"		);
			if (data.Get("noticeCount")		!= null)	noticeCount			= data.GetInt(		"noticeCount"	);
			if (data.Get("tutorial")		!= null)	tutorial			= data.GetBoolean(	"tutorial"		);
			if (data.Get("gachaTutorial")	!= null)    gachaTutorial		= data.GetBoolean("gachaTutorial", false);
			if (data.Get("attendance")		!= null)	attendance			= data.GetInt(		"attendance"	);


			if (data.Get("userType")		!= null)	userType			= Util.Parse<UserType>(data.GetString("userType"));
			if (data.Get("lastUpdated")		!= null)	lastUpdated			= System.DateTime.ParseExact(data.GetString("lastUpdated"	, Timef.time.ToString("yyyyMMddHHmmss")			), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
			if (data.Get("lastCall")		!= null)	lastCall			= System.DateTime.ParseExact(data.GetString("lastCall"		, Timef.time.AddHours(-1).ToString("yyyyMMddHHmmss")	), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
			if (data.Get("lastFriendShip")	!= null)    lastFriendShip		= System.DateTime.ParseExact(data.GetString("lastFriendShip", Timef.time.AddHours(-24).ToString("yyyyMMddHHmmss")	), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);


            if (data.Get("unitCollects") != null) {
				var ids = data.GetIntList("unitCollects");
				var colletIds = new List<int>(unitCollectIds.Keys);

				// Zeroed so the count covers only ids that this update adds.
				unitCollectId = 0;
				foreach (var id in ids) {
					colletIds.Remove(id);

					if (!unitCollectIds.ContainsKey(id))
					{
						unitCollectIds.Add(id, true);
						if (id > 1000)
							isNewEnemyCollect = true;
						else
						{
							isNewCollect = true;
							unitCollectId++;
						}
					}
				}

				foreach (var id in colletIds) {
					unitCollectIds.Remove(id);
				}
			}

			//new 룬 콜렉트
			if (data.Get("runeCollects") != null)
			{
				//가진것
				var reids = data.GetIntList("runeCollects");
				var recolletIds = new List<int>(runeCollectIds.Keys);

				foreach (var id in reids)
				{
					recolletIds.Remove(id);
					if (!runeCollectIds.ContainsKey(id))
					{
						runeCollectIds.Add(id, true);
						isNewRuneCollect = true;
					}

				}

				// Any held rune id not in the payload is dropped.
				foreach (var id in recolletIds)
				{
					if (runeCollectIds.ContainsKey(id)) runeCollectIds.Remove(id);
				}

			}
			if (data.Get("maximumClearRound") != null)	maximumClearRound	= data.GetInt(		"maximumClearRound"	, -1);
			if (data.Get("maximumClearTime") != null)	maximumClearTime	= data.GetLong(		"maximumClearTime"	);
			if (data.Get("clearRound") != null)			clearRound			= data.GetInt(		"clearRound"		, -1);
			if (data.Get("clearTime") != null)			clearTime			= data.GetLong(		"clearTime"			);
			if (data.Get("rank") != null)				rank				= data.GetInt(		"rank"				, -1);

			if (data.Get("pvpInfo") != null)
			{
				if (pvpInfo == null) {
					pvpInfo = new PVPInfo();
				}
				var jPvpInfo = data.GetJSONObject("pvpInfo");

				// pvp info
				if (jPvpInfo.Get("pvpTotalRank") != null)		pvpInfo.pvpTotalRank		= jPvpInfo.GetInt("pvpTotalRank");
				if (jPvpInfo.Get("pvpRank") != null)			pvpInfo.pvpRank				= jPvpInfo.GetInt("pvpRank");
				if (jPvpInfo.Get("pvpPoint") != null)			pvpInfo.pvpPoint			= jPvpInfo.GetInt("pvpPoint");
				if (jPvpInfo.Get("winCount") != null)			pvpInfo.winCount			= jPvpInfo.GetInt("winCount");
				if (jPvpInfo.Get("loseCount") != null)			pvpInfo.loseCount			= jPvpInfo.GetInt("loseCount");
				if (jPvpInfo.Get("winningStreak") != null)		pvpInfo.winningStreak		= jPvpInfo.GetInt("winningStreak");
				if (jPvpInfo.Get("pvpRankPercent") != null)		pvpInfo.pvpRankPercent		= jPvpInfo.GetInt("pvpRankPercent");
				if (jPvpInfo.Get("classForPVP") != null)		pvpInfo.classForPVP			= (ClassForPVP)Mathf.Clamp(jPvpInfo.GetInt("classForPVP"), (int)ClassForPVP.Gold, (int)ClassForPVP.White);
			}

			if (data.Get("requestId")		!= null)			requestId			= data.GetInt(		"requestId"			, -1);
			if (data.Get("requested")		!= null)			requested			= data.GetBoolean(	"requested"			, false);
			if (data.Get("userCollects")	!= null)			userCollectIds		= data.GetIntList(  "userCollects");

			SubDataUpdate(data);

			// Unlike Init, an absent heroSlot keeps the current hero here. A heroSlot whose id is
			// not owned still clears it.
			if (data.Get("heroSlot") != null) {

				var id = data.GetJSONObject("heroSlot").GetInt("id");

				if (hasHero.ContainsKey(id)) {

					heroSlot = hasHero[id];
					heroSlot.Update(data.GetJSONObject("heroSlot"), hasRune);

				} else {

					UnityEngine.Debug.LogWarning("User Invalid HeroSlotData");
					heroSlot = null; 
				}
			}

		}

		// override to FriendInfo
		public override void UpdateEquipSlot(JSONObject data)
		{
			// The local slot is built and updated with hasUnits. SubDataUpdate loads hasUnits
			// earlier in the same pass, so the slot sees the current units.
			if (m_unitSlot == null) {
				m_unitSlot	= new EquipSlot(data, hasUnits);
				return ;
			}
			m_unitSlot.Update(data, hasUnits);
		}

		// override to FriendInfo
		public override void UpdatePVPSlot(JSONObject data)
		{
			// Passes this object as owner on both paths, unlike the friend version.
			if (m_pvpSlot == null) {
				m_pvpSlot = new PVPSlot(data, this);
				return;
			}
			m_pvpSlot.Update(data, this);
		}

		/// <summary>
		/// Order matters. Owned units, runes, heroes, summons and items load before the unit, PVP,
		/// stage and tactic slots, and runes load before heroes because heroes receive hasRune.
		/// Singular keys upsert one entry. Plural keys for units, runes, heroes, summons, events
		/// and achievements drop unlisted ids, messages and purchase history clear and rebuild, and
		/// items are only added or updated.
		/// </summary>
		protected override void SubDataUpdate(JSONObject data)
		{
			if (data.Get("userAchievement")	!= null)	UpdateAchievement(data.GetJSONObject("userAchievement"));
			if (data.Get("userAchievements") != null)	UpdateAchievements(data.GetJSONList("userAchievements"));
			if (data.Get("events") != null)				UpdateEvents(data.GetJSONList("events"));
			if (data.Get("crm") != null)			crm.Update(data.GetJSONObject("crm"));

			if (data.Get("hasUnits") != null)			UpdatehasUnits(data.GetJSONList("hasUnits"));
			if (data.Get("hasUnit") != null)				UpdatehasUnit(data.GetJSONObject("hasUnit"));

			if (data.Get("hasRunes") != null)		UpdatehasRunes(data.GetJSONList("hasRunes"));
			if (data.Get("hasRune") != null)				UpdatehasRune(data.GetJSONObject("hasRune"));

			if (data.Get("hasHeros") != null)			UpdatehasHero(data.GetJSONList("hasHeros"));
			if (data.Get("hasHero") != null)				UpdatehasHero(data.GetJSONObject("hasHero"));

			if (data.Get("hasSummons") != null)				UpdatehasSummons(data.GetJSONList("hasSummons"));
			if (data.Get("hasSummon") != null)				UpdatehasSummon(data.GetJSONObject("hasSummon"));
			if (data.Get("hasItems") != null)				UpdatehasItems(data.GetJSONList("hasItems"));
			if (data.Get("hasItem") != null)				UpdatehasItem(data.GetJSONObject("hasItem"));
			if (data.Get("purchaseHistory") != null)		UpdatePurchaseHistory(data.GetJSONList("purchaseHistory"));

			if (data.Get("unitSlot") != null)				UpdateEquipSlot(data.GetJSONObject("unitSlot"));
			if (data.Get("pvpSlot") != null)				UpdatePVPSlot(data.GetJSONObject("pvpSlot"));
			if (data.Get("userStage") != null)				UpdateStage(data.GetJSONObject("userStage"));
			if (data.Get("userTactic") != null)				UpdateTactic(data.GetJSONObject("userTactic"));

			if (data.Get("wealth") != null)					UpdateWealth(data.GetJSONObject("wealth"));

			if (data.Get("message") != null)				UpdateMessage(data.GetJSONObject("message"));
			if (data.Get("messages") != null)				UpdateMessages(data.GetJSONList("messages"));

			if (data.Get("friends") != null)				UpdateFriends(data.GetJSONList("friends"));
			if (data.Get("friend") != null)					UpdateFriend(data.GetJSONObject("friend"));
			if (data.Get("friendRequests") != null)			UpdateFriendRequests(data.GetJSONList("friendRequests"));

			// A record change can clear counter-based missions and achievements, so both are
			// rechecked right after it. Missions that arrive later in the same payload are checked
			// as they are upserted.
			if (data.Get("userRecord") != null)				{
				userRecord.Update(data.GetJSONObject("userRecord"));
				// VS 모드 승패 정보 갱신시 미션 달성 정보 갱신
				CheckClearMissions(); 
				CheckAchievementsClear();
			}

			if (data.Get("hasMissions") != null)			UpdateMissions(data.GetJSONList("hasMissions"));
			if (data.Get("hasMission") != null)				UpdateMission(data.GetJSONObject("hasMission"));

			if (data.Get("crm") != null)					crm.Update(data.GetJSONObject("crm"));

			if (data.Get("slotMachineSales") != null)		slotMachineSales.Update(data.GetJSONList("slotMachineSales"));
			if (data.Get("slotMachineMileages") != null)	slotMachineMileages.Update(data.GetJSONList("slotMachineMileages"));
		}

		/// <summary>
		/// Gold left after subtracting, in slot order, the price of each equipped item with a held
		/// count below 1, then the price of a product helper. Anything the remaining gold cannot
		/// cover is unequipped instead. Example: with 500 gold and slots 0 and 1 each costing 300,
		/// slot 0 leaves 200, slot 1 is unequipped, and the result is 200.
		/// </summary>
		public int GetCalcGold()
		{
			var calcGold = wealth.gold;

			for (var i = 0; i < equipSlot.itemSlots.Length; i++) {
				if (equipSlot.itemSlots[i] != null && equipSlot.itemSlots[i].hasCount < 1) {
                    if (calcGold >= equipSlot.itemSlots[i].itemData.price) {
						calcGold		-= equipSlot.itemSlots[i].itemData.price;
					} else {
						equipSlot.EquipItem(i, null);
					}
				}
			}

			if (equipSlot.helperSlot != null && equipSlot.helperSlot is ProductData) {

				if (calcGold >= ((ProductData)equipSlot.helperSlot).price) {

					calcGold -= (int)((ProductData)equipSlot.helperSlot).price;

				} else {

					equipSlot.EquipHelper(null);
				}
			}

			return calcGold;
		}

		/// <summary>
		/// Fetches the whole local profile, including friends, requests and records, when forced,
		/// past 300000 ms since the last success, or on a new day of the year. When none of these
		/// holds, the callback gets false and no request is made.
		/// </summary>
		public override void UpdateDetailInfo(System.Action<bool> callBack = null, bool isforced = false)
		{
			// A different day of the year forces a fetch even inside the five-minute window, for
			// example a check just after midnight.
			if (isforced
				|| (Timef.time.Ticks / System.TimeSpan.TicksPerMillisecond - lastDetailInfoUpdated.Ticks / System.TimeSpan.TicksPerMillisecond > 300000)
				|| (Timef.time.DayOfYear != lastDetailInfoUpdated.DayOfYear)) {

				var entities = new List<Dictionary<string, object>>();
				entities.Add(Util.CreateEntityReq("user", -1, new object[] {
					"*",
					"attendance",
					"userAchievements",
					"messages",
					"wealth",
					"unitSlot",
					"hasUnits",
					"heroSlot",
					"hasItems",
					"hasSummons",
					"userStage",
					"hasMissions",
					"unitCollects",
					"runeCollects",
					"userCollects",
					"userTactic",
					"noticeCount",
					"events",
					"crm",
					Util.CreateEntityReq("userRecord",	-1,			new object[] { "*" }, null),
					Util.CreateEntityReq("friends", -1, new object[] { "*", "userStage", }, null),
					Util.CreateEntityReq("friendRequests",	-1, new object[] { "*" }, null),
				}, null));

				// A server failure shows a warning popup through RequestEntity and still reaches
				// this handler, which then reports false.
				User.RequestEntity(entities, (HttpManager.HttpStatus httpStatus, JSONObject result) => {
					if (httpStatus == HttpManager.HttpStatus.Ok) {

						var success = result.GetBoolean("success");
						var status = result.GetInt("status");

						if (success) {

							lastDetailInfoUpdated = Timef.time;
						}
						if (callBack != null) {

							callBack(success);
						}

					} else {

						if (callBack != null) {

							callBack(false);
						}
					}
				});
			} else {
				if (callBack != null) {
					callBack(false);
				}
			}
		}

		////////////////////////////////////////////////////////////////////////////////
		//
		// 위에 해리드 리퀘스트 이후 Lobby 각 화면별 해당 정보 업데이트 요청
		//
		////////////////////////////////////////////////////////////////////////////////
		Dictionary<LobbyUIManager.LobbyState, System.DateTime> mUpdateInfoTimes = new Dictionary<LobbyUIManager.LobbyState, System.DateTime>();

		/// <summary>
		/// Forgets every lobby screen's refresh time, so each screen fetches again on its next
		/// visit. Login calls this.
		/// </summary>
		public void ClearUpdateTimes()
		{
			mUpdateInfoTimes.Clear();
		}
		/// <summary>
		/// Makes one screen fetch again on its next visit. GameEnd and PVPEnd use it for the EFC
		/// and PVP screens.
		/// </summary>
		public void ResetUpdateTimes(LobbyUIManager.LobbyState lobbyState)
		{
			//특정 로비에 접속한 적이 있으면 지움.
			if (mUpdateInfoTimes.ContainsKey(lobbyState)) {
				mUpdateInfoTimes.Remove(lobbyState);
			}
		}
		
		/// <summary>
		/// Per-screen refresh. Achievement shares MyTeam's cache entry and Map shares Friends'.
		/// Other screens fetch when they have no entry, when forced, after 60000 ms, or on a new
		/// day. The user entity always asks for id and wealth plus the screen's fields, and some
		/// screens add whole entities such as efc or pvpRanking.
		/// </summary>
		public void UpdateDetailInfo(LobbyUIManager.LobbyState lobbyState, System.Action<bool> callBack = null, bool isforced = false)
		{
			//Warning: 다른 로비화면에서 같이 참고하는 데이터가 아닌이상 마이룸으로 넣어주기 바람.
			if (lobbyState == LobbyUIManager.LobbyState.Achievement) lobbyState = LobbyUIManager.LobbyState.MyTeam;
			if (lobbyState == LobbyUIManager.LobbyState.Map) lobbyState = LobbyUIManager.LobbyState.Friends;

			// These screens make no request, and the callback reports true right away.
			if (lobbyState == LobbyUIManager.LobbyState.Login
				|| lobbyState == LobbyUIManager.LobbyState.Option
				|| lobbyState == LobbyUIManager.LobbyState.CollectGroup
				|| lobbyState == LobbyUIManager.LobbyState.Collect
				|| lobbyState == LobbyUIManager.LobbyState.Tatic) {

				if (callBack != null) {
					callBack(true);
				}

				return;
			}

			// The ContainsKey test comes first, so the later conditions read
			// mUpdateInfoTimes[lobbyState] only when the key exists.
			if (!mUpdateInfoTimes.ContainsKey(lobbyState)
				|| isforced
				|| (Timef.time.Ticks / System.TimeSpan.TicksPerMillisecond - mUpdateInfoTimes[lobbyState].Ticks / System.TimeSpan.TicksPerMillisecond > 60000)
				|| (Timef.time.DayOfYear != mUpdateInfoTimes[lobbyState].DayOfYear)) {

				var entities = new List<Dictionary<string, object>>();
				var usefilds = new List<object>();

				usefilds.Add("id");
				usefilds.Add("wealth");

				switch (lobbyState) {

					case LobbyUIManager.LobbyState.Main:
						usefilds.Add("attendance");
						usefilds.Add("messages");
						usefilds.Add("hasMissions");
						usefilds.Add("noticeCount");
						usefilds.Add("crm");
						usefilds.Add("unitCollects");
						usefilds.Add("runeCollects");
						usefilds.Add("userCollects");
						usefilds.Add("userAchievements");
						usefilds.Add("hasSummons");
						usefilds.Add("userTactic");
						usefilds.Add("userStage");
						usefilds.Add(Util.CreateEntityReq("userRecord", -1, new object[] { "*" }, null));
						usefilds.Add(Util.CreateEntityReq("friendRequests", -1, new object[] { "*" }, null));
						break;
					case LobbyUIManager.LobbyState.Recruit:
						usefilds.Add("events");
						usefilds.Add("slotMachineSales");
						usefilds.Add("slotMachineMileages");
						break;
					case LobbyUIManager.LobbyState.MyTeam:
						usefilds.Add("hasUnits");
						usefilds.Add("unitSlot");
						usefilds.Add("hasItems");
						break;
					case LobbyUIManager.LobbyState.Ready:
						usefilds.Add("hasUnits");
						usefilds.Add("unitSlot");
						usefilds.Add("hasItems");
						usefilds.Add("hasRunes");
						usefilds.Add("heroSlot");
						break;

					case LobbyUIManager.LobbyState.MyHero:
						usefilds.Add("hasRunes");
						usefilds.Add("hasHeros");
						usefilds.Add("heroSlot");
						break;


					case LobbyUIManager.LobbyState.Friends:
						usefilds.Add("events");
						usefilds.Add(Util.CreateEntityReq("friends", -1, new object[] { "*", "userStage" }, null));
						break;

					case LobbyUIManager.LobbyState.EFC:
						// EFC asks for its own efc, ranking and rewards entities alongside the
						// user entity, and friends are nested in the user fields.
						entities.Add(Util.CreateEntityReq("efc", -1, new object[] { "*" }, null));
						entities.Add(Util.CreateEntityReq("ranking", -1, new object[] { "*" }, null));
						entities.Add(Util.CreateEntityReq("rewards", -1, new object[] { "*" }, null));
						usefilds.Add(Util.CreateEntityReq("friends", -1, new object[] { "*", "userStage" }, null));
						break;
						
					case LobbyUIManager.LobbyState.PVP:
						usefilds.Add("pvpInfo");
						usefilds.Add("pvpSlot");
						usefilds.Add("hasRunes");
						usefilds.Add("heroSlot");
						usefilds.Add("hasItems");
						usefilds.Add("purchaseHistory");


						// PVP asks for the season's start and end times and the ranking, besides
						// the player's PVP slot, runes, hero, items and purchase history.
						entities.Add(Util.CreateEntityReq("pvp",				-1, new object[] { "startTime", "endTime" }, null));
						entities.Add(Util.CreateEntityReq("pvpRanking",			-1, new object[] { "*" }, null));
						usefilds.Add(Util.CreateEntityReq("friends",			-1, new object[] { "*" }, null));
						break;

					case LobbyUIManager.LobbyState.GameStart:
						usefilds.Add("hasUnits");
						usefilds.Add("hasRunes");
						usefilds.Add("unitSlot");
						usefilds.Add("heroSlot");
						usefilds.Add("hasItems");
						usefilds.Add("hasSummons");
						entities.Add(Util.CreateEntityReq("efc", -1, new object[] { "*" }, null));
						break;
				}
				// The user entity is appended after any screen-specific entities.
				entities.Add(Util.CreateEntityReq("user", -1, usefilds.ToArray(), null));

				// RequestEntity_NotCancel keeps offering retries until a reply succeeds, so
				// failures do not reach this callback.
				User.RequestEntity_NotCancel(entities, (HttpManager.HttpStatus httpStatus, JSONObject result) => {
					if (httpStatus == HttpManager.HttpStatus.Ok) {

						var success = result.GetBoolean("success");
						var status = result.GetInt("status");

						if (success) {
							lastDetailInfoUpdated = Timef.time;

							// The first successful visit to Main also resets the new-summon and
							// new-collection flags and drains the cleared achievement and mission
							// queues, which leaves both queues empty.
							if (!mUpdateInfoTimes.ContainsKey(lobbyState)) {
								mUpdateInfoTimes.Add(lobbyState, Timef.time);
								if (lobbyState == LobbyUIManager.LobbyState.Main) {
									User.myInfo.isNewSummon = false;
									User.myInfo.isNewCollect = false;
									User.myInfo.isNewRuneCollect = false;
									User.myInfo.isNewEnemyCollect = false;
									var tempList = User.myInfo.GetClearAchievements();
									var tempMissionList = User.myInfo.GetClearMissions();
								}
							} else {
								mUpdateInfoTimes[lobbyState] = Timef.time;
							}
						}
						if (callBack != null) {
							callBack(success);
						}

					} else {

						if (callBack != null) {
                            callBack(false);
						}
					}
				});
			} else {
				if (callBack != null) {
					callBack(true);
				}
			}
		}

        /// <summary>
        /// Light refresh of the user's scalars, messages, wealth and events. It runs when more than
        /// 60000 ms have passed since lastInfoUpdateTime, or when the day of year differs from
        /// lastDetailInfoUpdated's. Otherwise the callback gets false and no request is made.
        /// </summary>
        public void UpdateInfo(System.Action<bool> callBack = null)
		{
			if (Timef.time.Ticks / System.TimeSpan.TicksPerMillisecond - lastInfoUpdateTime.Ticks / System.TimeSpan.TicksPerMillisecond > 60000 || Timef.time.DayOfYear != lastDetailInfoUpdated.DayOfYear) {

				User.RequestEntity(new List<Dictionary<string, object>>() {
					Util.CreateEntityReq("user",		-1,					new object[] { "*", "messages", "wealth", "events" }, null),
				}, (HttpManager.HttpStatus httpStatus, JSONObject result) => {
					if (httpStatus == HttpManager.HttpStatus.Ok) {
						var success		= result.GetBoolean("success");
						var status		= result.GetInt("status");
						if (success) {
							lastInfoUpdateTime = Timef.time;
						}
						if (callBack != null) {
							callBack(success);
						}
					} else {
						if (callBack != null) {
							callBack(false);
						}
					}
				});

			} else {
				if (callBack != null) {
					callBack(false);
				}
			}
		}
	}

	////////////////////////////////////////////////////////////////////////
	//
	// User
	// @{
	public static UserInfo myInfo
	{
		// null until UpdateMyInfo first sees a "user" object, and Logout sets it back to null, so
		// readers must allow for null.
		get;
		private set;
	}

	////////////////////////////////////////////////////////////////////////
	//
	// RespawnInfo[]
	// @{
	public static RespawnInfo[] GetRespawnInfos()
	{
		// Six entries, one per unit slot index. Empty slots, and slots whose unit is a Summon
		// type, stay null.
		var respawnInfos = new RespawnInfo[6];

		// Normally each unit's delay is its own delay times the cool-time factor for the player's
		// coolTime tactic level. Its energy cost comes from the leadership tactic level.
		if (!Synopsys.showSynopsys) {
			for (var i = 0; i < respawnInfos.Length; i++) {

				if (myInfo.equipSlot.unitSlots[i] != null) {

					RespawnInfo respawnInfo = null;

					if (myInfo.equipSlot.unitSlots[i].unitData.unitType != Lorneren.UnitType.Summon) {

						respawnInfo = new RespawnInfo(
							myInfo.equipSlot.unitSlots[i],
							myInfo.equipSlot.unitSlots[i].GetDelayTime() * CommanderTable.baseCommanderData.GetCoolTimeForLevel(myInfo.tactic.GetTacticLevel(TacticsObjectData.TacticsType.coolTime)),
							CommanderTable.baseCommanderData.GetCalcUnitSpendEnergyForLeadershipLv(myInfo.tactic.GetTacticLevel(TacticsObjectData.TacticsType.leadership), myInfo.equipSlot.unitSlots[i].GetSpendResource())
						);
					}
					respawnInfos[i] = respawnInfo;

				} else {

					respawnInfos[i] = null;

				}
			}
		} else {

			// Synopsis mode ignores the player's slots and tactics and uses this fixed lineup with
			// a leadership level of 20.
			var units = new Unit[] {
				new Unit(-1, 47, 50, 4, 0),
				new Unit(-1, 23, 50, 4, 0),
				new Unit(-1, 24, 50, 4, 0),
				new Unit(-1, 48, 50, 4, 0),
				new Unit(-1, 46, 50, 4, 0),
				new Unit(-1, 41, 50, 4, 0),
			};

			for (var i = 0; i < respawnInfos.Length; i++) {

				if (i < units.Length && units[i] != null) {

					respawnInfos[i] = new RespawnInfo(
						units[i],
						units[i].GetDelayTime(),
						CommanderTable.baseCommanderData.GetCalcUnitSpendEnergyForLeadershipLv(20, units[i].GetSpendResource())
						);

				} else {

					respawnInfos[i] = null;
				}
			}
		}


		return respawnInfos;
	}

	/// <summary>
	/// Applies one response object. "user" creates myInfo the first time and updates it after that.
	/// userRecord, friends, friendRequests and friend apply only once myInfo exists, and "userInfo"
	/// goes to OtherUserManager. Then each top-level sub-entity key named by EntityName is routed
	/// through CheckSubData.
	/// </summary>
	public static void UpdateMyInfo(JSONObject data)
	{
		// The first "user" object builds myInfo through the UserInfo constructor, which runs the
		// full Init; later ones merge through Update.
		if (data.Get("user") != null) {
			if (myInfo != null) {
				myInfo.Update(data.GetJSONObject("user"));
			} else {
				myInfo = new UserInfo(data.GetJSONObject("user"));
			}
		}

		// A record change can complete missions and achievements, so both are rechecked right
		// after it.
		if (data.Get("userRecord") != null && myInfo != null) {
			myInfo.userRecord.Update(data.GetJSONObject("userRecord"));
			myInfo.CheckClearMissions();
			myInfo.CheckAchievementsClear();
		}

		if (data.Get("friends") != null && myInfo != null) {
			myInfo.UpdateFriends(data.GetJSONList("friends"));
		}

		if (data.Get("friendRequests") != null && myInfo != null) {
			myInfo.UpdateFriendRequests(data.GetJSONList("friendRequests"));
		}

		if (data.Get("friend") != null && myInfo != null) {
			myInfo.UpdateFriend(data.GetJSONObject("friend"));
		}

		if (data.Get("userInfo") != null) {
			OtherUserManager.UpdateUserData(data.GetJSONObject("userInfo"));
		}


		// sub data
		for (var i = EntityName.userAchievement; i < EntityName.outOfIndex; i++) {
			CheckSubData(i.ToString(), data);
		}
	}

	/// <summary>
	/// Treats a key ending in 's' as a list and anything else as a single object. The owner id
	/// comes from the object's "userId", or from the first list element's, and defaults to myInfo's
	/// id, so an entity without userId is applied to the local player.
	/// </summary>
	public static void CheckSubData(string entityName, JSONObject data)
	{
		if (data.Get(entityName) != null) {

			var id = -1;
			// The plural check looks only at the last letter, so single-entity names must not end
			// in 's'.
			if (entityName[entityName.Length - 1] != 's') {
				var entityData = data.GetJSONObject(entityName);
				if (entityData != null) {
					id = (entityData.Get("userId") == null ? User.myInfo.id : entityData.GetInt("userId"));
					UpdateSubData(entityName, id, entityData);
				}
			} else {
				var entityDatas = data.GetJSONList(entityName);
				if (entityDatas != null && entityDatas.Count > 0) {
					// An empty list is skipped. The first element's userId decides the owner of
					// the whole list.
					id = (entityDatas[0].Get("userId") == null ? User.myInfo.id : entityDatas[0].GetInt("userId"));
					UpdateSubData(entityName, id, null, entityDatas);
				}
			}
		}
	}

	/// <summary>
	/// Dispatches by entity name. The local player's id gets the full set of updaters, and an id in
	/// myInfo.friends gets only slot, stage, tactic and record updates. Any other id, or any name
	/// without a case, changes nothing.
	/// </summary>
	public static void UpdateSubData(string entityName, int userId, JSONObject entityData = null, List<JSONObject> entityDatas = null)
	{
		// myInfo must be set, since its id is read first.
		if (User.myInfo.id == userId) {

			switch (entityName) {
				case "userAchievement":			User.myInfo.UpdateAchievement		(entityData);	break;
				case "userAchievements":		User.myInfo.UpdateAchievements		(entityDatas);	break;
				case "event":					User.myInfo.UpdateEvent				(entityData);	break;
				case "events":					User.myInfo.UpdateEvents			(entityDatas);	break;
				case "unitSlot":				User.myInfo.UpdateEquipSlot			(entityData);	break;
				case "pvpSlot":					User.myInfo.UpdatePVPSlot			(entityData);	break;
				case "userStage":				User.myInfo.UpdateStage				(entityData);	break;
				case "userTactic":				User.myInfo.UpdateTactic			(entityData);	break;
				case "wealth":					User.myInfo.UpdateWealth			(entityData);	break;
				case "message":					User.myInfo.UpdateMessage			(entityData);	break;
				case "messages":				User.myInfo.UpdateMessages			(entityDatas);	break;
				case "hasUnit":					User.myInfo.UpdatehasUnit			(entityData);	break;
				case "hasItem":					User.myInfo.UpdatehasItem			(entityData);	break;
				case "hasItems":				User.myInfo.UpdatehasItems			(entityDatas);	break;
				case "PurchaseHistory":			User.myInfo.UpdatePurchaseHistory	(entityDatas);	break;
				case "hasSummon":				User.myInfo.UpdatehasSummon			(entityData);	break;
				case "hasSummons":				User.myInfo.UpdatehasSummons		(entityDatas);	break;
				case "hasMission":				User.myInfo.UpdateMission			(entityData);	break;
				case "hasMissions":				User.myInfo.UpdateMissions			(entityDatas);	break;
				case "hasUnits":				User.myInfo.UpdatehasUnits			(entityDatas);	break;
				case "userRecord":
					User.myInfo.userRecord.Update(entityData);
					User.myInfo.CheckClearMissions();
					User.myInfo.CheckAchievementsClear();
					break;
			}

		} else if(User.myInfo.friends.ContainsKey(userId)){

			switch (entityName) {
				case "unitSlot":				User.myInfo.friends[userId].UpdateEquipSlot			(entityData);	break;
				case "pvpSlot":					User.myInfo.friends[userId].UpdatePVPSlot			(entityData);	break;
				case "userStage":				User.myInfo.friends[userId].UpdateStage				(entityData);	break;
				case "userTactic":				User.myInfo.friends[userId].UpdateTactic			(entityData);	break;
				// A friend's record is updated without any mission or achievement recheck; those
				// checks exist only for the local player.
				case "userRecord":				User.myInfo.friends[userId].userRecord.Update		(entityData);	break;
			}
		}
	}

	////////////////////////////////////////////////////////////////////////
	//
	// User
	// @{
	//	SetAlarm
	public static void PushSetting(bool isOn, JSON.CallbackJSON callBack)
	{
		// Posts the push setting and asks for the user entity back. The reply goes straight to the
		// callback.
		var entites = new List<Dictionary<string, object>>();

		entites.Add(Util.CreateEntityReq("user", -1, new object[] { "*" }, null));

		JSON.post(Config.URL_USER_SETUP, new Dictionary<string, object>() { { "push", isOn }, { "entities", entites } }, (HttpManager.HttpStatus httpStatus, JSONObject result) => {
			if (callBack != null) {
				callBack(httpStatus, result);
			}
		});
	}
	
	/// <summary>
	/// Same as PushSetting, carrying the language code instead.
	/// </summary>
	public static void LangSetting(string lang, JSON.CallbackJSON callBack)
	{
		var entites = new List<Dictionary<string, object>>();

		entites.Add(Util.CreateEntityReq("user", -1, new object[] { "*" }, null));

		JSON.post(Config.URL_USER_SETUP, new Dictionary<string, object>() { { "lang", lang }, { "entities", entites } }, (HttpManager.HttpStatus httpStatus, JSONObject result) => {
			if (callBack != null) {
				callBack(httpStatus, result);
			}
		});
	}

	/// <summary>
	/// Registration sends the device id, HSPManager's user type and id, the fixed os type "android"
	/// and the language code. The HSPManager id also fills the password field.
	/// </summary>
	public static void Register(JSON.CallbackJSON callBack)
	{
		var deviceId = string.Empty;
		deviceId = PlayerPrefsManager.GetUniqueID();
		var userType = string.Empty;
		userType = SA_Singleton<HSPManager>.Instance.GetUserType;
		var username = SA_Singleton<HSPManager>.Instance.id;
		var osType = string.Empty;
		osType = "android";
		var lang = LangPack.langCode.ToString();

		JSON.post(Config.URL_USER_REGISTER, new Dictionary<string, object>() 
		{
			{"userType", userType},
			{"username", username},
			{"deviceId", deviceId},
			{"password", SA_Singleton<HSPManager>.Instance.id},
			{"osType", osType},
			{"lang", lang},
		}, (HttpManager.HttpStatus httpStatus, JSONObject result) => {
			if (callBack != null)
				callBack(httpStatus, result);
		});
	}

	/// <summary>
	/// Looks a player up by username and forwards the reply unchanged.
	/// </summary>
	public static void GetUserInfo(string username, JSON.CallbackJSON callBack)
	{
		JSON.post(Config.URL_USER_INFO, new Dictionary<string, object>() { { "username", username } }, (HttpManager.HttpStatus httpStatus, JSONObject result) => {
			if (callBack != null)
				callBack(httpStatus, result);
		});
	}

	/// <summary>
	/// Sends the new full name and asks for only fullName back.
	/// </summary>
	public static void UpdateName(string name, JSON.CallbackJSON callBack)
	{
		var entites = new List<Dictionary<string, object>>();
		entites.Add(Util.CreateEntityReq("user", -1, new object[] { "fullName" }, null));

		JSON.post(Config.URL_USER_UPDATE, new Dictionary<string, object>() { { "fullName", name }, { "entities", entites } }, (HttpManager.HttpStatus httpStatus, JSONObject result) => {
			if (callBack != null)
				callBack(httpStatus, result);
		});
	}

	/// <summary>
	/// Claims the reward for the given id and asks for the user, wealth and achievements back.
	/// </summary>
	public static void RequestADReward(string id, JSON.CallbackJSON callBack)
	{

		var entites = new List<Dictionary<string, object>>();
		entites.Add(Util.CreateEntityReq("user", -1, new object[] { "*", "wealth", "userAchievements" }, null));

		JSON.post(Config.URL_AD_REWARD, new Dictionary<string, object>() { { "id", id }, {"entities", entites} }, (HttpManager.HttpStatus httpStatus, JSONObject result) => {
			if (callBack != null)
				callBack(httpStatus, result);
		});
	}

	/// <summary>
	/// Posts a redraw for the currently selected stage and asks for wealth, achievements, items and
	/// both collection lists back.
	/// </summary>
	public static void RetryResult(JSON.CallbackJSON callBack)
	{

		var entites = new List<Dictionary<string, object>>();
		entites.Add(Util.CreateEntityReq("user", -1, new object[] { "*", "wealth", "userAchievements", "hasItems", "unitCollects", "runeCollects" }, null));

		JSON.post(Config.URL_STAGE_REDRAW, new Dictionary<string, object>() { { "stageId", Stage.selectStageData.stageID }, { "entities", entites } }, (HttpManager.HttpStatus httpStatus, JSONObject result) => {
			if (callBack != null)
				callBack(httpStatus, result);

		});
	}

	/// <summary>
	/// Login request without entities. The password is the HSPManager id when a profile exists, and
	/// the device id otherwise.
	/// </summary>
	public static void RetryAuth(JSON.CallbackJSON callBack)
	{

		var deviceId = PlayerPrefsManager.GetUniqueID();
		var userType = string.Empty;
		userType = SA_Singleton<HSPManager>.Instance.GetUserType;
		var username = SA_Singleton<HSPManager>.Instance.id;
		var osType = string.Empty;
		osType = "android";
		var lang = LangPack.langCode.ToString();

		JSON.post(Config.URL_USER_LOGIN, new Dictionary<string, object>() 
		{ 
			{"userType", userType},
			{"username", username},
			{"deviceId", deviceId},
			{"osType", osType},
			{"currentVersion", Config.CURRENT_GAME_VERSION},
			{"password", SA_Singleton<HSPManager>.Instance.hasProfile ? SA_Singleton<HSPManager>.Instance.id : deviceId},
			{"lang", lang},
		}, (status, data) => {
			if (callBack != null) {
				callBack(status, data);
			}
		});
	}

	/// <summary>
	/// Resets the EFC and PVP module state before the post. The reply handler runs the myInfo
	/// housekeeping whenever myInfo is non-null, whatever the status. It then logs a login on
	/// success and passes the reply on.
	/// </summary>
	public static void Login(JSON.CallbackJSON callBack)
	{
		var deviceId = PlayerPrefsManager.GetUniqueID();
		var userType = SA_Singleton<HSPManager>.Instance.GetUserType;
		var username = SA_Singleton<HSPManager>.Instance.id;
		var osType = string.Empty;
		osType = "android";
		var lang = LangPack.langCode.ToString();
		Debug.Log("HSPManager.Instance.GetLoginType : " + SA_Singleton<HSPManager>.Instance.GetLoginType + " HSPManager.Instance.id : " + SA_Singleton<HSPManager>.Instance.id);
		var entites = new List<Dictionary<string, object>>();

		entites.Add(Util.CreateEntityReq("user",		-1, new object[] { "*", "unitSlot", "hasUnits", "userStage", "hasHeros", "heroSlot", "wealth", "tutorial", "purchaseHistory", "slotMachineSales", "slotMachineMileages" }, null));

		//로그인시 EFC 초기화 시 EFCStatus.UnInited 설정해줌. (EFC 진입시 초기화 됨)
		EFC.ResetInited();

		//피브이피정보 초기화.
		PVP.Reset();

		Debug.Log("EarthKeeper Login : " + username);

		JSON.post(Config.URL_USER_LOGIN, new Dictionary<string, object>() 
		{
			{"userType", userType},
			{"username", username},
			{"deviceId", deviceId},
			{"osType", osType},
			{"currentVersion", Config.CURRENT_GAME_VERSION},
			{"password", SA_Singleton<HSPManager>.Instance.id},
			{"profileURL", SA_Singleton<HSPManager>.Instance.profileURL},
			{"lang", lang},
			{"entities", entites},
		}, (status, data) => {

			// Clears the lobby refresh times and the new-summon and new-collection flags, and
			// copies the cleared stage id to MainUI.
			if (myInfo != null) {
				myInfo.ClearUpdateTimes();
				myInfo.isNewSummon = false;
				myInfo.isNewCollect = false;
				myInfo.isNewRuneCollect = false;
				myInfo.isNewEnemyCollect = false;
				MainUI.userClearStage = myInfo.stage.clearStageId;

				Toast.Analytics.GameAnalytics.setUserId(SA_Singleton<HSPManager>.Instance.id, true);


				// An attendance value other than 1 fires the login tracking event.
				if (myInfo.attendance != 1) {
					SendLog.Event(SendLog.TrackEvent.login_event);
				}
			}

			if (status == HttpManager.HttpStatus.Ok) {
				var success = data.GetBoolean("success");
				var errorStatus = data.GetInt("status");
				if (success) {
					var logType = SendLog.LogType.login;
					var dic = new Dictionary<string, string>();
					dic.Add("userID", SA_Singleton<HSPManager>.Instance.id);
					dic.Add("clientID", Config.CURRENT_BUILD_ID);
					dic.Add("osType", osType);
					dic.Add("userName", myInfo.fullname);
					SendLog.Send(logType, dic);
				}
			}

			if (callBack != null) {
				callBack(status, data);
			}
		});
	}

	/// <summary>
	/// On success, drops myInfo and the login state, unloads unused assets, runs a GC and returns
	/// to the title scene. A server error shows its message, and a transport error shows the
	/// connection popup; in both cases myInfo is left as it was.
	/// </summary>
	public static void Logout()
	{
		JSON.post(Config.URL_USER_LOOUT, new Dictionary<string, object>() { }, (status, data) => {
			if (status == HttpManager.HttpStatus.Ok) {
				var success = data.GetBoolean("success");
				var errorStatus = data.GetInt("status");
				if (success) {
					myInfo = null;
					PlayerPrefsManager.SetUserType(HSPCore.HSPLoginType.UNKNOWN);
					SA_Singleton<HSPManager>.Instance.Logout();
					Lorneren.GameService.Logout();
					PVP.Reset();//global init
					EFC.ResetInited();
					PlayerPrefsManager.ResetAlreadyLogin();
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
					SceneManager.LoadLobbySceneToTitle ();
				} else {
					// Error text comes from "error" as an object, else from the first element of
					// an "error" list, and otherwise stays empty.
					var errorMessage = string.Empty;
					if (data.GetJSONObject("error") != null) {
						errorMessage = data.GetJSONObject("error").GetString("message");
					} else if (data.GetJSONList("error") != null) {
						var jsonList = data.GetJSONList("error");
						if (jsonList.Count > 0) {
							errorMessage = jsonList[0].GetString("message");
						}
					}
					InfoPopup.ShowWarningPopup(errorMessage);
				}
			} else {
				ConnectErrorPopup.Show();
			}
		});
	}

	/// <summary>
	/// Builds the stage start request. Equipped items go by item id, the equipped summon by its
	/// owned id, and userRecord's buyItemCount is requested back. isNewSummon is cleared after any
	/// reply.
	/// </summary>
	public static void GameStart(JSON.CallbackJSON callBack = null)
	{

		var query = new Dictionary<string, object>();
		var entites = new List<Dictionary<string, object>>();
		var fields = new List<object>();
		fields.Add("*");
		fields.Add("wealth");
		fields.Add("hasItems");
		fields.Add("hasSummons");
		fields.Add("hasHeros");
		fields.Add("heroSlot");
		var url = Config.URL_STAGE_START;

		// EFC rounds use their own start URL and send the round number; stageId is sent in both
		// cases.
		if (Stage.selectStageData.stageType == StageData.StageType.EFC) {
			url = Config.URL_EFC_START;
			query.Add("round", Stage.selectStageData.stageNumber);
		}
		query.Add("stageId", Stage.selectStageData.stageID);

		var items = new List<int>();


		foreach (var equipSlot in myInfo.equipSlot.itemSlots) {
			if (equipSlot != null) {
				items.Add(equipSlot.itemId);
			}
		}

		if (items.Count > 0) {
			query.Add("items", items.ToArray());
		}
		if (myInfo.equipSlot.summonSlot != null) {
			// summon 적용
			query.Add("hasSummonId", myInfo.equipSlot.summonSlot.id);
		}

		// A friend helper is sent by user id, and that friend's data is requested back. Any other
		// helper is cast to ProductData and sent with friendId -1 and its product id.
		if (myInfo.equipSlot.helperSlot) {
			//친구일 경우
			if (myInfo.equipSlot.helperSlot is User.FriendInfo) {
				query.Add("friendId", ((User.FriendInfo)myInfo.equipSlot.helperSlot).id);
				fields.Add(Util.CreateEntityReq("friend", ((User.FriendInfo)myInfo.equipSlot.helperSlot).id, new object[] { "*", "userStage" }, null));
			} else {
				query.Add("friendId", -1);
				query.Add("productId", ((ProductData)myInfo.equipSlot.helperSlot).id);
			}
		}

		fields.Add(Util.CreateEntityReq("userRecord", -1, new object[] { "buyItemCount" }, null));
		entites.Add(Util.CreateEntityReq("user", -1, fields.ToArray(), null));
		query.Add("entities", entites);

		JSON.post(url, query, (HttpManager.HttpStatus httpStatus, JSONObject data) => {
			if (httpStatus == HttpManager.HttpStatus.Ok) {
				var success = data.GetBoolean("success");
				var errorStatus = data.GetInt("status");
				if (success) {
					System.Text.StringBuilder unitIdBuilder = new System.Text.StringBuilder();

					// Unit ids are joined with commas in slot order, with -1 for an empty slot:
					// three slots with the middle one empty give "12,-1,7".
					for (var i = 0; i < myInfo.equipSlot.unitSlots.Length; i++) {
						if (i != 0)
							unitIdBuilder.Append(",");
						unitIdBuilder.Append(myInfo.equipSlot.unitSlots[i] != null ? myInfo.equipSlot.unitSlots[i].unitID : -1);
					}

					System.Text.StringBuilder itemBuilder = new System.Text.StringBuilder();
					for (var i = 0; i < items.Count; i++) {
						if (i != 0)
							itemBuilder.Append(",");
						itemBuilder.Append(items[i]);
					}

					var logType = SendLog.LogType.selectUnit;
					var dic = new Dictionary<string, string>();
					dic.Add("userID", SA_Singleton<HSPManager>.Instance.id);
					dic.Add("equipSlot", unitIdBuilder.ToString());
					dic.Add("selectItem", itemBuilder.ToString());
					dic.Add("isEFC", Stage.selectStageData.stageType == StageData.StageType.EFC ? "true" : "false");
					dic.Add("stageID", Stage.selectStageData.stageID.ToString());
					dic.Add("useSummon", myInfo.equipSlot.summonSlot != null ? myInfo.equipSlot.summonSlot.unitID.ToString() : "-1");
					SendLog.Send(logType, dic);
				}
			}
			if (myInfo != null) {
				myInfo.isNewSummon = false;
			}
			if (callBack != null) {
				callBack(httpStatus, data);
			}
		});
	}

	/// <summary>
	/// Asks for the fields a result can change. A win also asks for achievements and the win count,
	/// a loss for the lose count. After an OK transport status it logs the battle, fires level
	/// tracking events and runs the native achievement unlocks.
	/// </summary>
	public static void GameEnd(bool isWin, int captureCount, int[] usedItems, bool gmSuccess, long clearTime, JSON.CallbackJSON callBack = null)
	{

		var entites = new List<Dictionary<string, object>>();
		if (isWin) {
			entites.Add(Util.CreateEntityReq("user", -1, new object[] {
				"*",
				"wealth",
				"userAchievements",
				"unitSlot",
				"hasItems",
				"hasSummons",
				"hasHeros",
				"heroSlot",
				"hasRunes",
				"userStage",
				"unitCollects",
                "runeCollects",
                Util.CreateEntityReq("userRecord",	-1,			new object[] { "playCount", "winCount", "captureCount", "obtainGold"}, null)
			}, null));

		} else {
			entites.Add(Util.CreateEntityReq("user", -1, new object[] {
				"*",
				"wealth",
				"unitSlot",
				"hasItems",
				"hasSummons",
				"hasHeros",
				"heroSlot",
				"hasRunes",
				"userStage",
				"unitCollects",
                "runeCollects",
                Util.CreateEntityReq("userRecord",	-1,			new object[] { "playCount", "loseCount", "captureCount", "obtainGold"}, null)
			}, null));
		}
		var query = new Dictionary<string, object>();
		query.Add("stageId", Stage.selectStageData.stageID);

		var isEFC = false;
		var url = Config.URL_STAGE_END;

		// EFC stages use the EFC URL, send the round and clearTime in milliseconds, ask for efc
		// data back, and reset the EFC screen's refresh time.
		if (Stage.selectStageData.stageType == StageData.StageType.EFC) {
			isEFC = true;
			url = Config.URL_EFC_END;
			query.Add("round", Stage.selectStageData.stageNumber);
			query.Add("clearTime", clearTime);
			entites.Add(Util.CreateEntityReq("efc", -1, new object[] { "*" }, null));
			myInfo.ResetUpdateTimes(LobbyUIManager.LobbyState.EFC);
		} else {
			// Other stages send whole seconds rounded up: 61500 ms becomes 62.
			query.Add("clearSecond", Mathf.CeilToInt(clearTime / 1000f));
		}

		query.Add("success", isWin);
		query.Add("captureCount", captureCount);
		query.Add("usedItems", usedItems);
		query.Add("gmSuccess", gmSuccess);
		query.Add("entities", entites);

		// Captured before the post so the reply handler can tell whether the level rose.
		var prevlevel = myInfo.level;

		JSON.post(url, query, (HttpManager.HttpStatus httpStatus, JSONObject data) => {
			if (httpStatus == HttpManager.HttpStatus.Ok) {
				var success = data.GetBoolean("success");
				var errorStatus = data.GetInt("status");

				System.Text.StringBuilder usedItemBuilder = new System.Text.StringBuilder();
				for (var i = 0; i < usedItems.Length; i++) {
					if (i != 0)
						usedItemBuilder.Append(",");
					usedItemBuilder.Append(usedItems[i]);
				}

				var logType = SendLog.LogType.battleResult;
				var dic = new Dictionary<string, string>();
				dic.Add("userID", SA_Singleton<HSPManager>.Instance.id);
				dic.Add("isEFC", Stage.selectStageData.stageType == StageData.StageType.EFC ? "true" : "false");
				dic.Add("stageID", Stage.selectStageData.stageID.ToString());
				dic.Add("useItem", usedItemBuilder.ToString());
				dic.Add("gmSuccess", gmSuccess ? "true" : "false");
				dic.Add("captureCount", captureCount.ToString());
				dic.Add("stageClear", isWin ? "true" : "false");
				SendLog.Send(logType, dic);


				// Walks TrackEvent level5 to level99 in order against the thresholds 5, 10, 20 and
				// so on up to 90, then 99. Only an exact match with myInfo.level at reply time
				// fires, so a level of 21 fires nothing.
				if (prevlevel < myInfo.level) {
					var level = 5;
					for (var eventType = SendLog.TrackEvent.level5; eventType <= SendLog.TrackEvent.level99; eventType++) {
						if (myInfo.level == level) {
							SendLog.Event(eventType);
						}
						if (level == 5) {
							level = 10;
						} else {
							if (level < 90) {
								level += 10;
							} else {
								level = 99;
							}
						}
					}
				}

				myInfo.UnlockAchievementForLevel();

				if (isEFC) {
					myInfo.UnlockAchievementForEFC();
				} else {
					myInfo.UnlockAchievementForStage();
				}
				myInfo.UnlockAchievementForCollect();
			}
			if (callBack != null)
				callBack(httpStatus, data);
		});
	}

	/// <summary>
	/// Asks for the enemy's id, PVP info, slot and tactic as "userInfo", and for the local user's
	/// PVP data. Any reply with an OK transport status is logged as a battle start.
	/// </summary>
	public static void PVPStart(int enemyId, JSON.CallbackJSON callBack = null)
	{
		var query = new Dictionary<string, object>();
		var entites = new List<Dictionary<string, object>>();
		var fields = new List<object>();
		fields.Add("*");
		fields.Add("wealth");
		fields.Add("pvpInfo");
		fields.Add("pvpSlot");
		fields.Add("hasHeros");
		fields.Add("heroSlot");
		var url = Config.URL_PVP_START;

		query.Add("enemyId", enemyId);

		entites.Add(Util.CreateEntityReq("userInfo", enemyId, new object[] {
			"id",
			"pvpInfo",
			"pvpSlot",
			"userTactic", 
		}, null));

		// PVP stages count pvpPlayCount; any other stage type counts guildWarPlayCount.
		if (Stage.selectStageData.stageType == StageData.StageType.PVP) {
			url = Config.URL_PVP_START;
			fields.Add(Util.CreateEntityReq("userRecord",	-1,			new object[] {"pvpPlayCount"}, null));	
		} else {
			fields.Add(Util.CreateEntityReq("userRecord",	-1,			new object[] {"guildWarPlayCount"}, null));	
		}
		entites.Add(Util.CreateEntityReq("user", -1, fields.ToArray(), null));

		query.Add("entities", entites);

		JSON.post(url, query, (HttpManager.HttpStatus httpStatus, JSONObject data) => {
			if (httpStatus == HttpManager.HttpStatus.Ok) {
				var success = data.GetBoolean("success");
				var errorStatus = data.GetInt("status");
				var logType = SendLog.LogType.start_pvp_battle;
				var dic = new Dictionary<string, string>();
				dic.Add("userID", SA_Singleton<HSPManager>.Instance.id);
				SendLog.Send(logType, dic);
			}
			if (callBack != null)
				callBack(httpStatus, data);
		});
	}

	/// <summary>
	/// Sends the result as its integer value together with the capture count. After an OK transport
	/// status it fires level events, unlocks the level, PVP class and collection achievements, and
	/// logs the end.
	/// </summary>
	public static void PVPEnd(StageManager.StageResult stageResult, int enemyId, int captureCount, JSON.CallbackJSON callBack = null)
	{

		var entites = new List<Dictionary<string, object>>();
		entites.Add(Util.CreateEntityReq("user",			-1,			new object[]
			{
				"*", 
				"wealth",
				"pvpInfo",
				"pvpSlot",
				Util.CreateEntityReq("userRecord",			-1, new object[] { "pvpPlayCount","pvpWinCount", "pvpLoseCount", "captureCount" }, null)
			}, null)); 

		var query = new Dictionary<string, object>();
		query.Add("enemyId", enemyId);
		query.Add("result", (int)stageResult);
		query.Add("captureCount", captureCount);
		query.Add("entities", entites);

		var url = Config.URL_PVP_END;
		var prevlevel = myInfo.level;

		// PVP stages also ask for the season times and the ranking, and reset the PVP screen's
		// refresh time.
		if (Stage.selectStageData.stageType == StageData.StageType.PVP) {
			url = Config.URL_PVP_END;
			entites.Add(Util.CreateEntityReq("pvp",			-1, new object[] {
				"startTime",
				"endTime"
			}, null));
			entites.Add(Util.CreateEntityReq("pvpRanking",	-1, new object[] { "*" }, null));
			myInfo.ResetUpdateTimes(LobbyUIManager.LobbyState.PVP);
		} else {
			url = Config.URL_PVP_END;
		}

		JSON.post(url, query, (HttpManager.HttpStatus httpStatus, JSONObject data) => {
			if (httpStatus == HttpManager.HttpStatus.Ok) {
				var success = data.GetBoolean("success");
				var errorStatus = data.GetInt("status");


				// Same level-event walk as in GameEnd: thresholds 5, 10, 20 up to 90, then 99,
				// exact match only.
				if (prevlevel < myInfo.level) {
					var level = 5;
					for (var eventType = SendLog.TrackEvent.level5; eventType <= SendLog.TrackEvent.level99; eventType++) {
						if (myInfo.level == level) {
							SendLog.Event(eventType);
						}
						if (level == 5) {
							level = 10;
						} else {
							if (level < 90) {
								level += 10;
							} else {
								level = 99;
							}
						}
					}
				}

				myInfo.UnlockAchievementForLevel();
				myInfo.UnlockAchievementForVS();
				myInfo.UnlockAchievementForCollect();

				var logType = SendLog.LogType.end_pvp_battle;
				var dic = new Dictionary<string, string>();
				dic.Add("userID", SA_Singleton<HSPManager>.Instance.id);
				SendLog.Send(logType, dic);
			}
			if (callBack != null)
				callBack(httpStatus, data);
		});
	}

	/// <summary>
	/// Generic entity fetch. A successful reply goes to the callback. A server failure shows the
	/// error text in a warning popup and still calls back with the reply.
	/// </summary>
	public static void RequestEntity(List<Dictionary<string, object>> entities, JSON.CallbackJSON callBack = null)
	{
		JSON.post(Config.URL_ENTITY, new Dictionary<string, object>() { { "entities", entities } }, (status, data) => {
			if (status == HttpManager.HttpStatus.Ok) {
				var success = data.GetBoolean("success");
				var errorStatus = data.GetInt("status");
				if (success) {
					if (callBack != null)
						callBack(status, data);
				} else {
					var errorMessage = string.Empty;
					if (data.GetJSONObject("error") != null) {
						errorMessage = data.GetJSONObject("error").GetString("message");
					} else if (data.GetJSONList("error") != null) {
						var jsonList = data.GetJSONList("error");
						if (jsonList.Count > 0) {
							errorMessage = jsonList[0].GetString("message");
						}
					}
					InfoPopup.ShowWarningPopup(errorMessage);
					if (callBack != null)
						callBack(status, data);
				}
			} else {
				// A transport failure offers a retry that resends the same entities. Cancel calls
				// back with the failed status.
				ConnectErrorPopup.ShowRetryPopup(() => { RequestEntity(entities, callBack); }, () => {
					if (callBack != null)
                        callBack(status, data); 
				});
			}
		});
	}
	/// <summary>
	/// 관리자 캔슬 팝업 없음, 리트라이 캔슬 팝업 없음.
	/// 내부에서만 RequestEntity_NotCancel 함수만 재귀로 사용
	/// </summary>
	public static void RequestEntity_NotCancel(List<Dictionary<string, object>> entities, JSON.CallbackJSON callBack = null)
	{
		// Neither popup has a cancel action. Server failures and transport failures both offer
		// only a retry of the same entities, so the callback runs only after a reply succeeds.
		JSON.post(Config.URL_ENTITY, new Dictionary<string, object>() { { "entities", entities } }, (status, data) => {
			if (status == HttpManager.HttpStatus.Ok) {
				var success = data.GetBoolean("success");
				var errorStatus = data.GetInt("status");
				if (success) {
					if (callBack != null)
						callBack(status, data);
				} else {
					var errorMessage = string.Empty;
					if (data.GetJSONObject("error") != null) {
						errorMessage = data.GetJSONObject("error").GetString("message");
					} else if (data.GetJSONList("error") != null) {
						var jsonList = data.GetJSONList("error");
						if (jsonList.Count > 0) {
							errorMessage = jsonList[0].GetString("message");
						}
					}
					// A server failure here offers a retry too, and the error text read above is
					// not displayed.
					ConnectErrorPopup.ShowRetryPopup(() => { RequestEntity_NotCancel(entities, callBack); }, null);
				}
			} else {
				ConnectErrorPopup.ShowRetryPopup(() => { RequestEntity_NotCancel(entities, callBack); }, null);
			}
		});
	}

	/// <summary>
	/// Same handling as the list version, for one entity built from name, id, fields and query. A
	/// retry rebuilds the request from the same arguments.
	/// </summary>
	public static void RequestEntity(string entityName, int id, object[] fieldName, Dictionary<string, object> query, JSON.CallbackJSON callBack = null)
	{
		var entities = new List<Dictionary<string, object>>();
		entities.Add(Util.CreateEntityReq(entityName, id, fieldName, query));

		JSON.post(Config.URL_ENTITY, new Dictionary<string, object>() { { "entities", entities } }, (status, data) => {
			if (status == HttpManager.HttpStatus.Ok) {
				var success = data.GetBoolean("success");
				var errorStatus = data.GetInt("status");
				if (success) {
					if (callBack != null)
						callBack(status, data);
				} else {
					var errorMessage = string.Empty;
					if (data.GetJSONObject("error") != null) {
						errorMessage = data.GetJSONObject("error").GetString("message");
					} else if (data.GetJSONList("error") != null) {
						var jsonList = data.GetJSONList("error");
						if (jsonList.Count > 0) {
							errorMessage = jsonList[0].GetString("message");
						}
					}
					InfoPopup.ShowWarningPopup(errorMessage);
					if (callBack != null)
						callBack(status, data);
				}
			} else {
				ConnectErrorPopup.ShowRetryPopup(() => { RequestEntity(entityName, id, fieldName, query, callBack); }, () => {
					if (callBack != null)
                        callBack(status, data); 
				});
			}
		});
	}

	// friend
	public static void DeleteFriend(User.FriendInfo user, JSON.CallbackJSON callBack = null)
	{
		// Asks the server to remove the friend and return the refreshed friends and request lists.
		// On success it logs the removal and sets requested on the object passed in.
		var entites = new List<Dictionary<string, object>>();
		entites.Add(Util.CreateEntityReq("user", -1, new object[] {
			"id",
			Util.CreateEntityReq("friends", -1, new object[] { "*", "userStage" }, null),
			Util.CreateEntityReq("friendRequests", -1, new object[] { "*" }, null),
		}, null)); 

		JSON.post(Config.URL_FRIEND_DELETE, new Dictionary<string, object>() { { "userId", user.id }, { "entities", entites } }, (HttpManager.HttpStatus httpStatus, JSONObject data) => {
			if (httpStatus == HttpManager.HttpStatus.Ok) {
				var success = data.GetBoolean("success");
				var errorStatus = data.GetInt("status");
				if (success) {
					var logType = SendLog.LogType.del_friends;
					var dic = new Dictionary<string, string>();
					dic.Add("userID", SA_Singleton<HSPManager>.Instance.id);
					dic.Add("friendID", user.id.ToString());
					SendLog.Send(logType, dic);
					user.requested = true;
					if (callBack != null) {
						callBack(httpStatus, data);
					}
				} else {
					var errorMessage = string.Empty;
					// The server status code picks the localized key: status 12 looks up
					// "ErrorMessage12". The error fields are used only when no such key exists.
					if (LangPack.ContainsKey(string.Format("ErrorMessage{0}", errorStatus))) {
						errorMessage = LangPack.Get(string.Format("ErrorMessage{0}", errorStatus));
					} else if (data.GetJSONObject("error") != null) {
						errorMessage = data.GetJSONObject("error").GetString("message");
					} else if (data.GetJSONList("error") != null) {
						var jsonList = data.GetJSONList("error");
						if (jsonList.Count > 0) {
							errorMessage = jsonList[0].GetString("message");
						}
					}
					InfoPopup.ShowWarningPopup(errorMessage);
					if (callBack != null) {
						callBack(httpStatus, data);
					}
				}
			} else {
				// A retry resends the delete for the same user. Cancel calls back with the failed
				// status.
				ConnectErrorPopup.ShowRetryPopup(() => { DeleteFriend(user, callBack); }, () => {
					if (callBack != null) {
						callBack(httpStatus, data);
					}
				});
			}
		});
	}

	public static void RequestFriend(User.FriendInfo user, JSON.CallbackJSON callBack = null)
	{

		// Sends a friend request with no entities to fetch back. On success it logs the request
		// and marks the target requested; errors follow DeleteFriend's pattern.
		JSON.post(Config.URL_FRIEND_REQUEST, new Dictionary<string, object>() { { "userId", user.id } }, (HttpManager.HttpStatus httpStatus, JSONObject data) => {
			if (httpStatus == HttpManager.HttpStatus.Ok) {
				var success = data.GetBoolean("success");
				var errorStatus = data.GetInt("status");
				if (success) {
					var logType = SendLog.LogType.add_friends_candidate;
					var dic = new Dictionary<string, string>();
					dic.Add("userID", SA_Singleton<HSPManager>.Instance.id);
					dic.Add("friendID", user.id.ToString());
					SendLog.Send(logType, dic);
					user.requested = true;
					if (callBack != null) {
						callBack(httpStatus, data);
					}
				} else {
					var errorMessage = string.Empty;
					if (LangPack.ContainsKey(string.Format("ErrorMessage{0}", errorStatus))) {
						errorMessage = LangPack.Get(string.Format("ErrorMessage{0}", errorStatus));
					} else if (data.GetJSONObject("error") != null) {
						errorMessage = data.GetJSONObject("error").GetString("message");
					} else if (data.GetJSONList("error") != null) {
						var jsonList = data.GetJSONList("error");
						if (jsonList.Count > 0) {
							errorMessage = jsonList[0].GetString("message");
						}
					}
					InfoPopup.ShowWarningPopup(errorMessage);
					if (callBack != null) {
						callBack(httpStatus, data);
					}
				}
			} else {
				ConnectErrorPopup.ShowRetryPopup(() => { RequestFriend(user, callBack); }, () => {
					if (callBack != null) {
						callBack(httpStatus, data);
					}
				});
			}
		});
	}

	public static void AddFriend(User.FriendInfo user, JSON.CallbackJSON callBack = null)
	{
		// Adds the user and asks for the refreshed friends and request lists. Success marks the
		// user requested but logs nothing.
		var entites = new List<Dictionary<string, object>>();
		entites.Add(Util.CreateEntityReq("user", -1, new object[] {
			"id",
			Util.CreateEntityReq("friends", -1, new object[] { "*" , "userStage"}, null),
			Util.CreateEntityReq("friendRequests", -1, new object[] { "*" }, null),
		}, null)); 

		JSON.post(Config.URL_FRIEND_ADD, new Dictionary<string, object>() { { "userId", user.id }, { "entities", entites } }, (HttpManager.HttpStatus httpStatus, JSONObject data) => {
			if (httpStatus == HttpManager.HttpStatus.Ok) {
				var success = data.GetBoolean("success");
				var errorStatus = data.GetInt("status");
				if (success) {
					user.requested = true;
					if (callBack != null) {
						callBack(httpStatus, data);
					}
				} else {
					var errorMessage = string.Empty;
					if (LangPack.ContainsKey(string.Format("ErrorMessage{0}", errorStatus))) {
						errorMessage = LangPack.Get(string.Format("ErrorMessage{0}", errorStatus));
					} else if (data.GetJSONObject("error") != null) {
						errorMessage = data.GetJSONObject("error").GetString("message");
					} else if (data.GetJSONList("error") != null) {
						var jsonList = data.GetJSONList("error");
						if (jsonList.Count > 0) {
							errorMessage = jsonList[0].GetString("message");
						}
					}
					InfoPopup.ShowWarningPopup(errorMessage);
					if (callBack != null) {
						callBack(httpStatus, data);
					}
				}
			} else {
				ConnectErrorPopup.ShowRetryPopup(() => { AddFriend(user, callBack); }, () => {
					if (callBack != null) {
						callBack(httpStatus, data);
					}
				});
			}
		});
	}

	public static void AcceptFriendRequest(User.FriendInfo user, bool accept, JSON.CallbackJSON callBack = null)
	{
		var entites = new List<Dictionary<string, object>>();

		// Accepting asks for both friends and requests back; rejecting asks only for requests.
		if (accept) {
			entites.Add(Util.CreateEntityReq("user", -1, new object[] {
				"id",
				Util.CreateEntityReq("friends", -1, new object[] { "*" , "userStage"}, null),
				Util.CreateEntityReq("friendRequests", -1, new object[] { "*" }, null),
			}, null));
		} else {
			entites.Add(Util.CreateEntityReq("user", -1, new object[] {
				"id",
				Util.CreateEntityReq("friendRequests", -1, new object[] { "*" }, null),
			}, null));
		}

		// The request id, not the user id, tells the server which request is answered. On success
		// the answer is logged and the user is marked requested, whether it was accepted or
		// rejected.
		JSON.post(Config.URL_FRIEND_ACCEPT, new Dictionary<string, object>() { { "requestId", user.requestId }, { "accept", accept }, { "entities", entites } }, (HttpManager.HttpStatus httpStatus, JSONObject data) => {
			if (httpStatus == HttpManager.HttpStatus.Ok) {
				var success = data.GetBoolean("success");
				var errorStatus = data.GetInt("status");
				if (success) {
					var logType = SendLog.LogType.push_friend;
					var dic = new Dictionary<string, string>();
					dic.Add("userID", SA_Singleton<HSPManager>.Instance.id);
					dic.Add("friendID", user.id.ToString());
					SendLog.Send(logType, dic);
					user.requested = true;
					if (callBack != null) {
						callBack(httpStatus, data);
					}
				} else {
					var errorMessage = string.Empty;
					if (LangPack.ContainsKey(string.Format("ErrorMessage{0}", errorStatus))) {
						errorMessage = LangPack.Get(string.Format("ErrorMessage{0}", errorStatus));
					} else if (data.GetJSONObject("error") != null) {
						errorMessage = data.GetJSONObject("error").GetString("message");
					} else if (data.GetJSONList("error") != null) {
						var jsonList = data.GetJSONList("error");
						if (jsonList.Count > 0) {
							errorMessage = jsonList[0].GetString("message");
						}
					}
					InfoPopup.ShowWarningPopup(errorMessage);
					if (callBack != null) {
						callBack(httpStatus, data);
					}
				}
			} else {
				ConnectErrorPopup.ShowRetryPopup(() => { AcceptFriendRequest(user, accept, callBack); }, () => {
					if (callBack != null) {
						callBack(httpStatus, data);
					}
				});
			}
		});
	}


	//collect
	public static void RequestCollectReward(int collectId, JSON.CallbackJSON callBack = null)
	{
		// Claims a collection group's reward and asks for wealth, items and all three collection
		// lists back.
		var entites = new List<Dictionary<string, object>>();
		entites.Add(Util.CreateEntityReq("user", -1, new object[] {
			"id",
			"wealth",
			"hasItems",
			"unitCollects",
            "runeCollects",
			"userCollects",
		}, null));

		JSON.post(Config.URL_USER_COLLECT, new Dictionary<string, object>() { { "collectId", collectId }, { "entities", entites } }, (HttpManager.HttpStatus httpStatus, JSONObject data) => {
			if (callBack != null) {
				callBack(httpStatus, data);
			}
		});
	}

	//hsp
	public static void CheckPurchase(string itemId, JSON.CallbackJSON callBack)
	{
		// The caller's callback goes straight to the post with no wrapping or popups.
		JSON.post(Config.URL_USER_PURCHASE, new Dictionary<string, object>() { { "itemId", itemId } }, callBack);
	}

	public static void SetBirthday(int birthday, JSON.CallbackJSON callBack)
	{
		// Sends the birthday value with the caller's callback used directly.
		JSON.post(Config.URL_USER_BIRTHDAY, new Dictionary<string, object>() { { "birthday", birthday } }, callBack);
	}

	//hero
	public static void EquipHero(Hero hero, JSON.CallbackJSON callBack)
	{
		// Sends the hero's owned id as the one to equip and asks for the owned heroes and the hero
		// slot back.
		var entites = new List<Dictionary<string, object>>();

		entites.Add(Util.CreateEntityReq("user",			-1,			new object[]
			{
				"id",
				"hasHeros",
				"heroSlot",
			}, null)); 

		JSON.post(Config.URL_USER_HERO, new Dictionary<string, object>() { { "equip", hero.id }, { "entities", entites } }, (HttpManager.HttpStatus httpStatus, JSONObject data) => {
			if (callBack != null) {
				callBack(httpStatus, data);
			}
		});
	}

	public static void TutorialEnd(JSON.CallbackJSON callBack = null)
	{
		// Posts an empty body and forwards the reply.
		JSON.post(Config.URL_USER_TUTORIAL, new Dictionary<string, object>() { }, (HttpManager.HttpStatus httpStatus, JSONObject data) => {
			if (callBack != null) {
				callBack(httpStatus, data);
			}
		});
	}
}
