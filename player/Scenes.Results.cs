// The result screen (in the Ingame and PVP scenes) as its prefab has it: the score panel's three stars (Spine) and its
// unit belt (a unit and its level per team slot, EquipSlot's six).
using UnityEngine;

public static partial class Scenes
{
	static void WireResultScreen(ResultScreen screen)
	{
		ResultStar starInfo = screen.resultScorePanel.starInfo;
		starInfo.stars = Cells<Spine.Unity.SkeletonAnimation>(starInfo.gameObject, 3);
		EquipUnitSlotBelt belt = screen.resultScorePanel.unitSlot;
		belt.unitInfos = Cells<UnitInfoUI>(belt.gameObject, 6);
		belt.levelLabels = Cells<UILabel>(belt.gameObject, 6);
	}
}
