/*
 * Holds per-slot-machine sale offers parsed from a JSON list and keyed by slotMachineId. Update
 * rebuilds the dictionary on each call, and CheckSale reports whether an offer is still open.
 */
using System.Collections.Generic;

public class SlotMachineSale : ListDataBase
{
	public Dictionary<int, SaleData> Datas = new Dictionary<int, SaleData>();

	public class SaleData
	{
		public int slotMachineId;
		public int price;
		public int offRate;
		public bool paid;
	}

	public SlotMachineSale (List<JSONObject> datas = null)
	{
		if (datas != null)
			Init (datas);
	}

	/// <summary>
	/// True only when an offer exists under that key and its paid flag is false. productId is
	/// compared against the slotMachineId keys.
	/// </summary>
	public bool CheckSale (int productId)
	{
		if (!Datas.ContainsKey (productId))
			return false;

		return !Datas [productId].paid;
	}

	public void Init (List<JSONObject> datas)
	{
		Update (datas);
	}

	/// <summary>
	/// Clears before parsing, so a null list yields no offers. A duplicate slotMachineId keeps the
	/// later entry.
	/// </summary>
	public void Update (List<JSONObject> datas)
	{
		Datas.Clear ();

		if (datas == null)
			return;

		for (int i = 0; i < datas.Count; ++i)
		{
			SaleData tmp = new SaleData ();
			tmp.slotMachineId = datas [i].GetInt ("slotMachineId");
			tmp.price = datas [i].GetInt ("price");
			tmp.offRate = datas [i].GetInt ("offRate");
			tmp.paid = datas [i].GetBoolean ("paid");

			if (!Datas.ContainsKey (tmp.slotMachineId))
				Datas.Add (tmp.slotMachineId, tmp);
			else
				Datas [tmp.slotMachineId] = tmp;
		}
	}
}
