/*
 * Holds per-slot-machine mileage counts parsed from a JSON list and keyed by slotMachineId. Init
 * just calls Update, which rebuilds the whole dictionary.
 */
using System.Collections.Generic;

public class SlotMachineMileage : ListDataBase
{
	public Dictionary<int, MileageData> Datas = new Dictionary<int, MileageData>();

	public class MileageData
	{
		public int slotMachineId;
		public int triggerCount;
		public int currentCount;
	}

	public SlotMachineMileage (List<JSONObject> datas = null)
	{
		if (datas != null)
			Init (datas);
	}

	public void Init (List<JSONObject> datas)
	{
		Update (datas);
	}

	/// <summary>
	/// Clears first, so entries missing from the new list are dropped and a null list leaves it
	/// empty. A repeated slotMachineId keeps the last entry.
	/// </summary>
	public void Update (List<JSONObject> datas)
	{
		Datas.Clear ();

		if (datas == null)
			return;

		for (int i = 0; i < datas.Count; ++i)
		{
			MileageData tmp = new MileageData ();
			tmp.slotMachineId = datas [i].GetInt ("slotMachineId");
			tmp.triggerCount = datas [i].GetInt ("triggerCount");
			tmp.currentCount = datas [i].GetInt ("currentCount");

			if (!Datas.ContainsKey (tmp.slotMachineId))
				Datas.Add (tmp.slotMachineId, tmp);
			else
				Datas [tmp.slotMachineId] = tmp;
		}
	}
}
