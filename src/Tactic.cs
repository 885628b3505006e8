/*
 * Holds a level for each tactic type, starting every type at 1, and refreshes the levels from JSON
 * keyed by type name. TacticLevelUp posts an upgrade request and passes the raw response to the
 * caller.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tactic : Entity {
	public Dictionary<TacticsObjectData.TacticsType, CytaVan.CSecureVar<int>> tacticLevels = new Dictionary<TacticsObjectData.TacticsType, CytaVan.CSecureVar<int>>();

	public Tactic(JSONObject data = null) : base(null)
	{
		// Fills every enum value below OutOfIndex, so GetTacticLevel finds each real type. Passing
		// OutOfIndex has no entry, and the dictionary indexer throws.
		for(int i = 0; i != (int)TacticsObjectData.TacticsType.OutOfIndex; i++)
			tacticLevels.Add((TacticsObjectData.TacticsType)i, new CytaVan.CSecureVar<int>(1));

		if(data != null)
			Init(data);
	}

	public int GetTacticLevel(TacticsObjectData.TacticsType type)
	{
		return tacticLevels[type].Get();
	}

	/// <summary>
	/// Tactic 데이터 구축
	/// </summary>
	public override void Init (JSONObject data)
	{
		// Keys are the enum names from ToString, such as "maxEnergy"; a missing key keeps the
		// existing level.
		for (TacticsObjectData.TacticsType i = TacticsObjectData.TacticsType.energyCharge; i < TacticsObjectData.TacticsType.OutOfIndex; i++) {
			if(data.Get (i.ToString ()) != null) {
				tacticLevels [i].Set (data.GetInt (i.ToString ()));
			}
		}
	}

	public override void Update (JSONObject data)
	{
		for (TacticsObjectData.TacticsType i = TacticsObjectData.TacticsType.energyCharge; i < TacticsObjectData.TacticsType.OutOfIndex; i++) {
			if(data.Get (i.ToString ()) != null) {
				tacticLevels [i].Set (data.GetInt (i.ToString ()));
			}
		}

	}

	#region Static 메소드
	public static void TacticLevelUp(TacticsObjectData.TacticsType type, JSON.CallbackJSON callBack = null)
	{
		List<Dictionary<string, object>> reqs = new List<Dictionary<string, object>> ();
		// Asks the response to include the id, userTactic and wealth fields for the user entity.
		reqs.Add(Util.CreateEntityReq("user", -1, new object[]{"id", "userTactic", "wealth"})); // 자기 자신


		JSON.post(Config.URL_TACTIC_UP, new Dictionary<string, object>() 
		{
			{"tactic", type.ToString()},
			{"entities", reqs}
		}, 
		(HttpManager.HttpStatus httpStatus, JSONObject data) => {
			// The response is not applied to tacticLevels here; only the callback receives it.
			if (callBack != null) {
				callBack (httpStatus, data);
			}
		});
	}


	#endregion
}
