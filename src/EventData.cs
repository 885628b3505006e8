/*
 * Holds a timed game event read from a JSON object: an id, an event kind, one integer value, a
 * list of integers and a start and end time. Init fills every field and uses defaults for missing
 * keys. Update changes only the keys that are present. isOnEvent and RemainTime compare the stored
 * window with Timef.time. Kind and value are kept in CSecureVar fields, and their setters are
 * protected.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class EventData : global::Entity
{
    /// <summary>
    /// Setting none to -1 makes the named kinds count up from 0, and the int held in se_type is
    /// cast back to this enum.
    /// </summary>
    public enum EventType : int
    {
        none = -1,              //none
        bonusStage,             //bonusStage
        extraStage,             //extraStage
        goldBonus,              //goldBonus
        expBonus,               //expBonus
        SlotMachineRateUP,      //SlotMachineRateUP
        specialSlotMachine,     //SlotMachineSpecial
    }

    protected CytaVan.CSecureVar<int> se_type = new CytaVan.CSecureVar<int>();
    public EventType type
    {
        get
        {
            return (EventType)se_type.Get();
        }
        protected set
        {
            se_type.Set((int)value);
        }
    }

    protected CytaVan.CSecureVar<int> se_value = new CytaVan.CSecureVar<int>();
    public int value
    {
        get
        {
            return se_value.Get();
        }
        protected set
        {
            se_value.Set(value);
        }
    }

    /// <summary>
    /// Each parse assigns a new list rather than clearing this one, so a reference held elsewhere
    /// keeps the old values.
    /// </summary>
    public List<int> datas = new List<int>();

    public DateTime startTime
    {
        get;
        protected set;
    }

    public DateTime endTime
    {
        get;
        protected set;
    }

    /// <summary>
    /// Without data nothing is parsed, so both times stay at DateTime's default and isOnEvent
    /// returns false until Init runs.
    /// </summary>
    public EventData(JSONObject data = null)
    {
        if (data != null)
        {
            Init(data);
        }
    }

    /// <summary>
    /// The window is half-open: the event is on at startTime itself and off once endTime is
    /// reached.
    /// </summary>
    public bool isOnEvent()
    {
        return Timef.time >= startTime && Timef.time < endTime;
    }

    /// <summary>
    /// Both times are cut to whole milliseconds before subtracting. After the event ends the result
    /// is negative, so an endTime 1.5 s before now gives -1500.
    /// </summary>
    public long RemainTime()
    {
        return (long)(endTime.Ticks / TimeSpan.TicksPerMillisecond) - (long)(Timef.time.Ticks / TimeSpan.TicksPerMillisecond);
    }

    public override void Init(JSONObject data)
    {
        id = data.GetInt("id", -1);

        type = Util.Parse<EventType>(data.GetString("type", "none"));
        value = data.GetInt("value", 0);

        string tempdata = data.GetString("datas");
        // An input of "3,,7" gives [3, 7] because empty entries are dropped, and any non-numeric
        // entry makes int.Parse throw.
        string[] tempstr = tempdata.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

        datas = new List<int>();
        for (int i = 0; i < tempstr.Length; i++)
        {
            datas.Add(int.Parse(tempstr[i]));
        }

        // Times are 14-digit yyyyMMddHHmmss strings. A missing start becomes now and a missing end
        // becomes one day later, so the default window opens at once and lasts a day.
        startTime = DateTime.ParseExact(data.GetString("startTime", Timef.time.ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        endTime = DateTime.ParseExact(data.GetString("endTime", Timef.time.AddDays(1).ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Keys missing from data keep their current values here, whereas Init resets them to defaults.
    /// </summary>
    public override void Update(JSONObject data)
    {
        if (data.Get("id") != null)
        {
            id = data.GetInt("id");
        }

        if (data.Get("type") != null)
        {
            type = Util.Parse<EventType>(data.GetString("type"));
        }

        if (data.Get("value") != null)
        {
            value = data.GetInt("value");
        }

        if (data.Get("datas") != null)
        {
            string tempdata = data.GetString("datas");
            string[] tempstr = tempdata.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            datas = new List<int>();
            for (int i = 0; i < tempstr.Length; i++)
            {
                datas.Add(int.Parse(tempstr[i]));
            }
        }

        if (data.Get("startTime") != null)
        {
            startTime = DateTime.ParseExact(data.GetString("startTime", Timef.time.ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }

        if (data.Get("endTime") != null)
        {
            endTime = DateTime.ParseExact(data.GetString("endTime", Timef.time.AddDays(1).ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }
    }
}
