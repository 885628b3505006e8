/*
 * Holds one rune row: its key, names per language, rune type, grade, skill id, icon name and tint.
 * The rune type is mapped to a short string used to build frame sprite names. The icon name
 * selects textures from the item texture bundle in several folders. Init parses a row, and Update
 * parses it again into the same object, so names, colour and skill id are overwritten in place.
 */
using UnityEngine;
using System.Text;

public class EKRuneData : Entity
{
	private string mSkill_Id;
	/// <summary>
	/// Sized by LangType.OutOfIndex so it holds one name per language, and indexed by the current
	/// LangPack.langType.
	/// </summary>
	public string[] m_name = new string[(int)LangPack.LangType.OutOfIndex];

	public EKRuneData( JSONObject data = null ) : base( null )
	{
		this.Init( data );
	}

	public string key { get; private set; }
	public string name { get { return m_name[(int)LangPack.langType]; } }
	public EKRuneType runeType { get; private set; }
	public int grade { get; private set; }
	public string icon { get; private set; }
	public Color iconColor { get; private set; }
	public bool isDraw { get; private set; }
	public bool isUnique { get; private set; }

	public string iconType
	{
		get
		{
			// Types without a case, such as None, fall back to "action", so every sprite name
			// built from this string still has a type part.
			switch( runeType )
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
	}
	public string runeTypeDesc
	{
		get
		{
			return LangPack.Get( runeType.ToString() );
		}
	}
	public string runeTypeIcon
	{
		get
		{
			switch( runeType )
			{
			case EKRuneType.Rune_Attack:
				return "icon_action";
			case EKRuneType.Rune_Heal:
				return "icon_heal";
			case EKRuneType.Rune_Passive:
				return "icon_passive";
			case EKRuneType.Rune_Summon:
				return "icon_summon";
			case EKRuneType.Rune_Support:
				return "icon_support";
			}
			return "icon_action";
		}
	}
	public Texture2D GetIcon()
	{
		return ResourcesManager.LoadAsset<Texture>( AssetManager.AssetBundleType.Texture_Item, string.Format( "Item/{0}", icon ) ) as Texture2D;
	}
	public Texture2D GetGrayIcon()
	{
		return ResourcesManager.LoadAsset<Texture>( AssetManager.AssetBundleType.Texture_Item, string.Format( "Item/gray/{0}", icon ) ) as Texture2D;
	}
	public Texture2D GetCollectIcon()
	{
		return ResourcesManager.LoadAsset<Texture>( AssetManager.AssetBundleType.Texture_Item, string.Format( "Item/small/{0}", icon ) ) as Texture2D;
	}
	public Texture2D GetCollectGrayIcon()
	{
		return ResourcesManager.LoadAsset<Texture>( AssetManager.AssetBundleType.Texture_Item, string.Format( "Item/small_gray/{0}", icon ) ) as Texture2D;
	}
	public string GetIconPath()
	{
		return string.Format( "Item/{0}", icon );
	}

	public string icon_balck
	{
		get
		{
			return string.Format( "icon_rune_{0}_black", iconType );
		}
	}
	public string icon_front
	{
		get
		{
			// Unique runes use the hero frame instead of the type's front frame.
			if( !isUnique )
				return string.Format( "icon_rune_{0}_front", iconType );
			else
				return icon_hero;
		}
	}
	public string icon_hero
	{
		get
		{
			return string.Format( "hero_rune_{0}", iconType );
		}
	}
	public string icon_back
	{
		get
		{
			return string.Format( "icon_rune_{0}_back", iconType );
		}
	}
	public string icon_lobby
	{
		get
		{
			return string.Format( "icon_rune_{0}_lobby", iconType );
		}
	}

	public EKSkillData GetSkills()
	{
		// The skill is looked up by its stored id on every call rather than cached.
		return EKSkillTable.GetSkillData( mSkill_Id );
	}

	public override void Init( JSONObject data )
	{
		if( data != null )
		{
			this.id = data.GetInt( "id" );
			key = data.GetString( "key" );
			// When the column is absent, isDraw defaults to true and isUnique to false.
			isDraw = data.GetBoolean( "isDraw", true );
			isUnique = data.GetBoolean( "isUnique", false );
			string type = data.GetString( "type" );
			// Blank or single-space types become "None" before they are parsed into EKRuneType.
			if( type == string.Empty || type == " " )
				type = "None";
			runeType = Util.Parse<EKRuneType>( type );

			for( LangPack.LangType i = LangPack.LangType.JPN ; i < LangPack.LangType.OutOfIndex ; ++i )
			{
				// Column names here are "name" plus the whole language name lowercased, for
				// example "namejpn" and "nameeng".
				if( data.Get( string.Format( "name{0}", i.ToString().ToLower() ) ) != null )
					m_name[(int)i] = data.GetString( string.Format( "name{0}", i.ToString().ToLower() ) );
				else
					m_name[(int)i] = string.Empty;
			}

			mSkill_Id = data.GetString( "skill" );
			grade = data.GetInt( "grade" );
			icon = data.GetString( "icon" );
			string[] colorString = data.GetString( "iconColor" ).Split( '/' );
			float[] colors = new float[3];
			// With fewer than three parts, the colour stays black. Each part is read as decimal
			// first and as hex only if that fails, so "255/80/FF" gives (1, 80/255 ≈ 0.31, 1). A
			// part that is neither decimal nor hex throws FormatException.
			if( colorString.Length > 2 )
				for( int i = 0 ; i < colorString.Length && i < colors.Length ; ++i )
				{
					int parseInt = 0;
					if( int.TryParse( colorString[i], out parseInt ) )
						colors[i] = (float)parseInt / (float)255;
					else
						colors[i] = (float)int.Parse( colorString[i], System.Globalization.NumberStyles.HexNumber ) / (float)255;
				}
			iconColor = new Color( colors[0], colors[1], colors[2] );
		}
	}

	public override void Update( JSONObject data )
	{
		this.Init( data );
	}
}
