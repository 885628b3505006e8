/*
 * Describes a rune slot layout: ten slot types read from columns slot0 to slot9. Helpers turn a
 * slot's type into an icon string and a lobby frame sprite name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class EKRuneSlotData : Entity
{
	public List<EKRuneType> slotTypes = new List<EKRuneType>();

	public EKRuneSlotData( JSONObject data = null ) : base( null )
	{
		this.Init( data );
	}

	/// <summary>
	/// Hides Entity.id, so code keyed on this class must read this property.
	/// </summary>
	public new int id { get; private set; }

	public EKRuneType GetSlotType( int index )
	{
		EKRuneType type = EKRuneType.None;
		// An index past the end of the list gives None here, whereas GetIconType treats the same
		// index as an attack slot and returns "action".
		if( slotTypes.Count > index && slotTypes.Count > 0 )
			type = slotTypes[index];
		return type;
	}

	public string GetIconType( int index )
	{
		EKRuneType type = EKRuneType.Rune_Attack;
		if( slotTypes.Count > index && slotTypes.Count > 0 )
			type = slotTypes[index];
		switch( type )
		{
		case EKRuneType.Rune_Attack:
			return "action";
		case EKRuneType.Rune_Heal:
			return "heal";
		case EKRuneType.Rune_Passive:
			return "passive";
		case EKRuneType.Rune_Summon:
			return "summon";
		case EKRuneType.Rune_Support:
			return "support";
		}
		return "action";
	}

	public string GetLobbyFrameName( int index )
	{
		return string.Format( "icon_rune_{0}_lobby", GetIconType( index ) );
	}

	public override void Init( JSONObject data )
	{
		if( data != null )
		{
			// Clearing first lets Update replace the layout. Afterwards the list holds exactly ten
			// entries, with None for missing or blank columns.
			this.slotTypes.Clear();

			this.id = data.GetInt( "id" );
			for( int slotIndex = 0 ; slotIndex <= 9 ; ++slotIndex )
			{
				if( data.Get( string.Format( "slot{0}", slotIndex ) ) != null )
				{
					string type = data.GetString( string.Format( "slot{0}", slotIndex ) );
					if( type == string.Empty || type == " " )
						type = "None";
					this.slotTypes.Add( Util.Parse<EKRuneType>( type ) );
				}
				else
					this.slotTypes.Add( EKRuneType.None );
			}
		}
	}

	public override void Update( JSONObject data )
	{
		Init( data );
	}
}
