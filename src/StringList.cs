/*
 * Shared action keys for actors, as static readonly strings, so callers compare against one
 * spelling instead of repeating literals.
 */
using UnityEngine;

public class StringList {
	/// <summary> Actor Action 에 관한 String </summary>
	public static readonly string THROW = "throw";
	public static readonly string ANIMATION = "animation";
	public static readonly string HIDE = "hide";
	public static readonly string ATTACK = "attack";
	/// <summary>
	/// Where a field name joins two words, the value keeps an underscore between them, as with
	/// ATTACKSPECIAL becoming "attack_special".
	/// </summary>
	public static readonly string ATTACKSPECIAL = "attack_special";
	public static readonly string HEALSPECIAL = "heal_special";
	public static readonly string SPECIAL = "special";
	public static readonly string HEAL = "heal";
	public static readonly string HIT = "hit";
	public static readonly string SHOW = "show";
	public static readonly string LOSE = "lose";
	public static readonly string IDLE = "idle";
	public static readonly string WALK = "walk";
	public static readonly string TRANSFORM = "transform";
	public static readonly string REVERSE = "reverse";
	public static readonly string PLAYERGUN = "player_gun";
	public static readonly string APPEAR = "appear";
	public static readonly string DEFENSE = "defense";
	public static readonly string RUNE_ATTACK = "rune_attack";
	/// <summary> 서포트 룬 </summary>
	public static readonly string RUNE_SUPPORT = "rune_support";
	public static readonly string EQUIP = "equip";
}
