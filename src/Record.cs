/*
 * Holds a player's play statistics for three periods (total, weekly and today), each a RecordData
 * block of counters read from JSON. Record creates all three blocks in Init. Update then routes
 * the "total", "weekly" and "today" sub-objects to the matching block, and the per-counter
 * accessors index that array by RecordType. RecordData keeps each counter in a
 * CytaVan.CSecureVar<int> behind a property with a protected setter, so outside code only reads
 * them while its constructor, Init and Update write them.
 */
using UnityEngine;

public class Record : Entity
{
    /// <summary>
    /// Indexed by casting a RecordType. Its length is OutOfIndex, which is 3, so Total, Weekly and
    /// ToDay map to slots 0, 1 and 2. The slots stay null until Init fills them.
    /// </summary>
    public RecordData[] recordData = new RecordData[(int)RecordType.OutOfIndex];

    /// <summary>
    /// OutOfIndex is a count, not a period. Passing it to the accessors below indexes past the
    /// array and throws IndexOutOfRangeException.
    /// </summary>
    public enum RecordType
    {
        Total = 0,
        Weekly,
        ToDay,
        /// <summary>
        /// Today is an alias with the same value 2 as ToDay, so either name selects the same slot.
        /// </summary>
        Today = ToDay,
        OutOfIndex,
    }

    /// <summary>
    /// Passes null to the base and defers to Init, so a Record built without data still has three
    /// fresh blocks.
    /// </summary>
    public Record (JSONObject data = null) : base (null)
    {
        Init (data);
    }

    /// <summary>
    /// New RecordData objects replace any existing blocks before Update runs, so calling Init again
    /// discards earlier counts.
    /// </summary>
    public override void Init (JSONObject data)
    {
        for (int i = 0; i < (int)RecordType.OutOfIndex; ++i)
            recordData [i] = new RecordData ();

        if (data != null)
            Update (data);
    }

    /// <summary>
    /// Each period is applied only when its key exists, and an absent key leaves that block
    /// untouched. data must not be null here: Init checks it, but direct callers have to.
    /// </summary>
    public override void Update(JSONObject data)
    {
        if (data.Get("total") != null)
        {
            recordData[(int)RecordType.Total].Update (data.GetJSONObject ("total"));
        }

        if (data.Get("weekly") != null)
        {
            recordData[(int)RecordType.Weekly].Update (data.GetJSONObject ("weekly"));
        }

        if (data.Get("today") != null)
        {
            recordData[(int)RecordType.ToDay].Update (data.GetJSONObject ("today"));
        }
    }

    /// <summary>
    /// Each accessor reads one counter from the block chosen by recordType. For example,
    /// playCount(RecordType.Weekly) returns recordData[1].playCount.
    /// </summary>
    public int playCount (RecordType recordType)
    {
        return recordData [(int)recordType].playCount;
    }

    public int winCount (RecordType recordType)
    {
        return recordData [(int)recordType].winCount;
    }

    public int loseCount (RecordType recordType)
    {
        return recordData [(int)recordType].loseCount;
    }

    public int efcPlayCount (RecordType recordType)
    {
        return recordData [(int)recordType].efcPlayCount;
    }

    public int efcWinCount (RecordType recordType)
    {
        return recordData [(int)recordType].efcWinCount;
    }

    public int efcLoseCount (RecordType recordType)
    {
        return recordData [(int)recordType].efcLoseCount;
    }

    public int captureCount (RecordType recordType)
    {
        return recordData [(int)recordType].captureCount;
    }

    public int reinforceCount (RecordType recordType)
    {
        return recordData [(int)recordType].reinforceCount;
    }

    public int buyItemCount (RecordType recordType)
    {
        return recordData [(int)recordType].buyItemCount;
    }
    public int drawCount (RecordType recordType)
    {
        return recordData [(int)recordType].drawCount;
    }
    public int obtainGold (RecordType recordType)
    {
        return recordData [(int)recordType].obtainGold;
    }

    /// <summary>
    /// Holds one period's counters. Init sets each counter it reads to 0 when the key is missing,
    /// while Update changes only the keys present. Init therefore suits a full snapshot and Update
    /// a partial one.
    /// </summary>
    public class RecordData : Entity
    {
        /// <summary>
        /// Each counter is reached only through the matching property below, which calls Get and
        /// Set on its wrapper.
        /// </summary>
        protected CytaVan.CSecureVar<int> se_playCount = new CytaVan.CSecureVar<int>();
        protected CytaVan.CSecureVar<int> se_winCount = new CytaVan.CSecureVar<int>();
        protected CytaVan.CSecureVar<int> se_loseCount = new CytaVan.CSecureVar<int>();

        protected CytaVan.CSecureVar<int> se_efcPlayCount = new CytaVan.CSecureVar<int>();
        protected CytaVan.CSecureVar<int> se_efcWinCount = new CytaVan.CSecureVar<int>();
        protected CytaVan.CSecureVar<int> se_efcLoseCount = new CytaVan.CSecureVar<int>();

        protected CytaVan.CSecureVar<int> se_captureCount = new CytaVan.CSecureVar<int>();
        protected CytaVan.CSecureVar<int> se_reinforceCount = new CytaVan.CSecureVar<int>();
        protected CytaVan.CSecureVar<int> se_buyItemCount = new CytaVan.CSecureVar<int>();

        protected CytaVan.CSecureVar<int> se_drawCount = new CytaVan.CSecureVar<int>();

        protected CytaVan.CSecureVar<int> se_obtainGold = new CytaVan.CSecureVar<int>();

        /// <summary>
        /// With data, Init fills the counters from it. Without data, the listed counters are set to
        /// 0 one by one through the property setters.
        /// </summary>
        public RecordData (JSONObject data = null) : base (null)
        {
            if (data != null)
            {
                Init (data);
            }
            else
            {
                playCount = 0;
                winCount = 0;
                loseCount = 0;
                efcPlayCount = 0;
                efcWinCount = 0;
                efcLoseCount = 0;
                captureCount = 0;
                reinforceCount = 0;
                buyItemCount = 0;
                obtainGold = 0;
            }
        }

        public int playCount
        {
            get { return se_playCount.Get (); }
            protected set { se_playCount.Set (value); }
        }

        public int winCount
        {
            get { return se_winCount.Get (); }
            protected set { se_winCount.Set (value); }
        }

        public int loseCount
        {
            get { return se_loseCount.Get (); }
            protected set { se_loseCount.Set (value); }
        }

        public int efcPlayCount
        {
            get { return se_efcPlayCount.Get (); }
            protected set { se_efcPlayCount.Set (value); }
        }

        public int efcWinCount
        {
            get { return se_efcWinCount.Get (); }
            protected set { se_efcWinCount.Set (value); }
        }

        public int efcLoseCount
        {
            get { return se_efcLoseCount.Get (); }
            protected set { se_efcLoseCount.Set (value); }
        }

        public int captureCount
        {
            get { return se_captureCount.Get (); }
            protected set { se_captureCount.Set (value); }
        }

        public int reinforceCount
        {
            get { return se_reinforceCount.Get (); }
            protected set { se_reinforceCount.Set (value); }
        }

        public int buyItemCount
        {
            get { return se_buyItemCount.Get (); }
            protected set { se_buyItemCount.Set (value); }
        }

        public int drawCount
        {
            get { return se_drawCount.Get (); }
            protected set { se_drawCount.Set (value); }
        }
        public int obtainGold
        {
            get { return se_obtainGold.Get (); }
            protected set { se_obtainGold.Set (value); }
        }
        
        /// <summary>
        /// GetInt's second argument is the fallback, so a missing key resets that counter to 0
        /// rather than keeping its old value.
        /// </summary>
        public override void Init (JSONObject data)
        {
            playCount = data.GetInt ("playCount", 0);
            winCount = data.GetInt ("winCount", 0);
            loseCount = data.GetInt ("loseCount", 0);
            efcPlayCount = data.GetInt ("efcPlayCount", 0);
            efcWinCount = data.GetInt ("efcWinCount", 0);
            efcLoseCount = data.GetInt ("efcLoseCount", 0);
            captureCount = data.GetInt ("captureCount", 0);
            reinforceCount = data.GetInt ("reinforceCount", 0);
            buyItemCount = data.GetInt ("buyItemCount", 0);
            obtainGold = data.GetInt ("obtainGold", 0);
        }

        /// <summary>
        /// The null check keeps absent keys from changing a counter. A payload like {"winCount": 4}
        /// sets winCount to 4 and leaves every other counter as it was.
        /// </summary>
        public override void Update(JSONObject data)
        {
            if (data.Get ("playCount") != null) {
                playCount = data.GetInt ("playCount");
            }
            if (data.Get ("winCount") != null) {
                winCount = data.GetInt ("winCount");
            }
            if (data.Get ("loseCount") != null) {
                loseCount = data.GetInt ("loseCount");
            }
            if (data.Get ("efcPlayCount") != null) {
                efcPlayCount = data.GetInt ("efcPlayCount");
            }
            if (data.Get ("efcWinCount") != null) {
                efcWinCount = data.GetInt ("efcWinCount");
            }
            if (data.Get ("efcLoseCount") != null) {
                efcLoseCount = data.GetInt ("efcLoseCount");
            }
            if (data.Get ("captureCount") != null) {
                captureCount = data.GetInt ("captureCount");
            }
            if (data.Get ("reinforceCount") != null) {
                reinforceCount = data.GetInt ("reinforceCount");
            }
            if (data.Get ("buyItemCount") != null) {
                buyItemCount = data.GetInt ("buyItemCount");
            }
            if (data.Get ("obtainGold") != null) {
                obtainGold = data.GetInt ("obtainGold");
            }
            if (data.Get ("drawCount") != null) {
                drawCount = data.GetInt ("drawCount");
            }
        }
    }
}
