/*
 * Shows a tactics panel by building one data entry for each tactics type, passing the list to the
 * grid, then sizing the help background to the localized message; hiding only deactivates it.
 */
using UnityEngine;
using Lorneren;
using System.Collections.Generic;

public class TacticUI : LobbyUI
{
	public	TacticsGrid 	tacticsGrid;
	public	UILabel			helpLabel;
	public	UISprite		helpBackPanel;

	public override void ShowUI( params object[] datas )
	{
		gameObject.SetActive( true );

		List<TacticsObjectData> tacticObjectDataList = new List<TacticsObjectData>();
		// Steps through the enum from energyCharge up to, but not including, the Max sentinel.
		for( TacticsObjectData.TacticsType tacticsType = TacticsObjectData.TacticsType.energyCharge; tacticsType < TacticsObjectData.TacticsType.Max; ++tacticsType )
		{
			tacticObjectDataList.Add( new TacticsObjectData( tacticsType ) );
		}
		tacticsGrid.UpdateList( tacticObjectDataList, 0 );

		helpLabel.text = LangPack.Get( "Tactic_HelpMessage" );
		// The text must be set first so printedSize is current; the width adds eight font sizes of
		// padding, e.g. 300 + 20 * 8 = 460.
		helpBackPanel.width  = Mathf.RoundToInt( helpLabel.printedSize.x + ( helpLabel.fontSize * 8 ) );
	}

	public override void HideUI()
	{
		gameObject.SetActive( false );
	}

	public override void Refresh()
	{
		tacticsGrid.Refresh();
	}
}
