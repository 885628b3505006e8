/*
 * Describes one draw slot, for either units or runes, with the kind fixed by which constructor
 * runs. Each constructor fills the shared settings and sets the other kind's type field to None.
 * isDraw uses slotType to reject candidates of the wrong kind before checking the pool or the
 * grade range. Init and Update are empty, so JSON never changes an instance.
 */
using System.Collections.Generic;

namespace SolmeVia
{
	public class SlotData : Entity
	{
		public enum SlotType
		{
			Unit,
			Rune
		}

		private CytaVan.CSecureVar<int> s_id = new CytaVan.CSecureVar<int>();
		public int id
		{
			get
			{
				return s_id.Get();
			}
			private set
			{
				s_id.Set(value);
			}
		}

		public int displayObjId { get; private set; }
		public string name { get; private set; }
		public int minGrade { get; private set; }
		public int maxGrade { get; private set; }
		public int slotCount { get; private set; }

		/// <summary>
		/// Public field, unlike the other settings, so it can change after construction. It
		/// defaults to friendPoint, but both constructors overwrite it.
		/// </summary>
		public Wealth.WealthType priceType = Wealth.WealthType.friendPoint;
		public int priceValue { get; private set; }
		public List<int> pool { get; private set; }
		public float[] ratios { get; private set; }


		public Lorneren.UnitType unitType { get; private set; }
		public EKRuneType runeType { get; private set; }

		public SlotType slotType { get; private set; }

		public SlotData (int id, int displayUnitId, string name, int minGrade, int maxGrade, int slotCount, Wealth.WealthType priceType, int priceValue, float[] ratios, List<int> pool, Lorneren.UnitType unitType) : base (null)
		{

			this.id = id;
			this.name = name;
			this.displayObjId = displayUnitId;
			this.minGrade = minGrade;
			this.maxGrade = maxGrade;
			this.slotCount = slotCount;
			this.priceType = priceType;
			this.priceValue = priceValue;
			// The caller's list and array are stored by reference, not copied, so later changes to
			// them show up here.
			this.pool = pool;
			this.ratios = ratios;
			this.unitType = unitType;

			this.runeType = EKRuneType.None;
			this.slotType = SlotType.Unit;
		}

		public SlotData (int id, int displayUnitId, string name, int minGrade, int maxGrade, int slotCount, Wealth.WealthType priceType, int priceValue, float[] ratios, List<int> pool, EKRuneType runeType) : base (null)
		{

			this.id = id;
			this.name = name;
			this.displayObjId = displayUnitId;
			this.minGrade = minGrade;
			this.maxGrade = maxGrade;
			this.slotCount = slotCount;
			this.priceType = priceType;
			this.priceValue = priceValue;
			this.pool = pool;
			this.ratios = ratios;

			this.unitType = Lorneren.UnitType.None;
			this.runeType = runeType;
			this.slotType = SlotType.Rune;
		}

		/// <summary>
		/// An explicit pool overrides everything else: the unit qualifies by id alone, and
		/// isDrawUnit and grade are ignored. Without a pool, it needs isDrawUnit and a grade in the
		/// inclusive range, so minGrade 3 and maxGrade 5 accept grade 5 but not grade 6.
		/// </summary>
		public bool isDraw (UnitData unitdata)
		{
			if (slotType == SlotType.Rune)
				return false;

			if (unitdata == null)
				return false;

			if (pool != null)
				return pool.Contains (unitdata.unitID);

			return unitdata.isDrawUnit && minGrade <= unitdata.grade && maxGrade >= unitdata.grade;
		}

		/// <summary>
		/// Applies the same rules to runes: pool membership by id if a pool exists, otherwise the
		/// isDraw flag and the inclusive grade range.
		/// </summary>
		public bool isDraw (EKRuneData runeData)
		{
			if (slotType == SlotType.Unit)
				return false;

			if (runeData == null)
				return false;

			if (pool != null)
				return pool.Contains (runeData.id);

			return runeData.isDraw && minGrade <= runeData.grade && maxGrade >= runeData.grade;
		}

		public override void Init (JSONObject data)
		{
		}
		
		public override void Update (JSONObject data)
		{
		}
	}
	
}
