using UnityEngine;

/// <summary>
/// Declares no members; all data and behavior come from ListDataBase.
/// </summary>
public class TacticsItem : ListDataBase {
}
