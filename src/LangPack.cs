/*
 * Loads a tab-separated language sheet into a key-to-text dictionary for the language stored in
 * player prefs, and supplies fonts and atlas name patterns. The first line is the header, and
 * later rows go through ParseData to Parse. Parse keeps only the current language's column, so
 * switching language must reload the table, as ChangeLangType and ReloadLang do. Get and the
 * dictionary property load the table on first use, and fonts are loaded only with the first table
 * load.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;

public static class LangPack
{
	/// <summary>
	/// OutOfIndex, aliased as MAX, is the language count and sizes every per-language array in the
	/// tables.
	/// </summary>
	public enum LangType
	{
		JPN,
		ENG,
		OutOfIndex,
		MAX = OutOfIndex,
	}

	public enum LangCode
	{
		ja,
		en,
	}

	/// <summary>
	/// Both properties cast the same stored value, so ja pairs with JPN and en with ENG by
	/// position.
	/// </summary>
	public static LangType langType { get { return (LangType)PlayerPrefsManager.GetLang(); } }
	public static LangCode langCode { get { return (LangCode)PlayerPrefsManager.GetLang(); } }

	/// <summary>
	/// Reader and header shared by the load in progress; both are reset after each load.
	/// </summary>
	private static TextReader _reader = null;
	private static string[] _Header = null;

	private static Dictionary<string, string> _fontNames = new Dictionary<string, string> { { "ENG", "American Captain" }, { "JPN", "keifont" }, { "Title", "American Captain" } };
	public static string[] atlasName = { "Lobby_Text_{0}", "Ingame_Text_{0}" };
	private static Dictionary<string, Font> mFonts = new Dictionary<string, Font>();
	public static Dictionary<string, Font> fonts
	{
		get
		{
			return mFonts;
		}
	}

#region LoadData
	public static void LoadLocalData( string name )
	{
		StringBuilder path = new StringBuilder();
		path.Append( Application.temporaryCachePath );
		path.Append( "/Assets/" );
		path.Append( name );
		string temporaryPath = path.ToString();
		TextAsset textAsset = Resources.Load( name, typeof( TextAsset ) ) as TextAsset;
		if( textAsset != null )
			_reader = new StringReader( textAsset.text );
		if( _reader == null )
		{
			Debug.LogError( "File not found or not readable" );
			return;
		}

		int lineCount = 0;
		string line = _reader.ReadLine();
		while( line != null )
		{
			string[] inputValue = line.Split( '\t' );
			if( inputValue.Length == 0 )
				continue;

			ParseData( inputValue, lineCount );

			line = _reader.ReadLine();
			++lineCount;
		}

		_reader.Dispose();
		_reader = null;
	}

	/// <summary>
	/// Prefers a copy at temporaryCachePath/Assets/name over the bundled Resources asset.
	/// </summary>
	public static void LoadFile( string name )
	{
		StringBuilder path = new StringBuilder();
		path.Append( Application.temporaryCachePath );
		path.Append( "/Assets/" );
		path.Append( name );
		string temporaryPath = path.ToString();
		if( !File.Exists( temporaryPath ) )
		{
			TextAsset textAsset = Resources.Load( name, typeof( TextAsset ) ) as TextAsset;
			if( textAsset != null )
				_reader = new StringReader( textAsset.text );
			if( _reader == null )
			{
				Debug.LogError( "File not found or not readable" );
				return;
			}
		}
		else
		{
			FileInfo tempFileInfo = new FileInfo( temporaryPath );
			if( tempFileInfo != null && tempFileInfo.Exists )
				_reader = tempFileInfo.OpenText();
		}

		int lineCount = 0;
		string line = _reader.ReadLine();
		while( line != null )
		{
			string[] inputValue = line.Split( '\t' );
			if( inputValue.Length == 0 )
				continue;

			ParseData( inputValue, lineCount );

			line = _reader.ReadLine();
			++lineCount;
		}

		_reader.Dispose();
		_reader = null;
	}
#endregion

	public static void ChangeLangType( LangType langType )
	{
		PlayerPrefsManager.SetLangType( (int) langType );
		LoadTable();
		// Broadcasts only after the table reload, so listeners read texts in the new language.
		UIRoot.Broadcast( "OnChangeLang" );
	}

	public static void ReloadLang()
	{
		LoadTable();
		UIRoot.Broadcast( "OnChangeLang" );
		if( SceneManager.Instance != null )
			SceneManager.LoadAtlasTexture( SceneManager.Instance.currentSceneNum );
	}

	public static bool ParseData( string[] inputData, int lineCount )
	{
		// 첫 줄은 header이다
		if( lineCount == 0 )
		{
			_Header = inputData;
			return true;
		}

		// Rows with an empty first column are skipped.
		if( VarifyKey( inputData[0] ) == false )
		{
			return false;
		}

		Parse( inputData );
		return true;
	}

	public static void LoadTable( bool isLocal = false )
	{
		// mLanguage holds the enum name, such as "ENG", and also selects the font in GetFont.
		mLanguage = ((LangType) PlayerPrefsManager.GetLang()).ToString();
		if( isLocal )
			LoadLocalTable( "lang" );
		else
			LoadTable( "lang" );
	}

	public static void LoadFont()
	{
		mFonts.Clear();
		foreach( var node in _fontNames )
		{
			Font font = (Font) Resources.Load( node.Value, typeof( Font ) );
			if( font != null )
				mFonts.Add( node.Key, font );
		}
	}

	public static void LoadLocalTable( string fileName )
	{
		if( !isLoadTable )
			LoadFont();
		mDictionary.Clear();
		LoadLocalData( fileName );
		_Header = null;
		isLoadTable = true;
	}

	public static bool isLoadTable = false;
	public static void LoadTable( string fileName )
	{
		if( !isLoadTable )
			LoadFont();
		mDictionary.Clear();
		LoadFile( fileName );
		_Header = null;
		isLoadTable = true;
	}

	public static void Parse( string[] inputData )
	{
		// Rows with fewer columns than the header are ignored.
		if( inputData.Length < _Header.Length )
		{
			return;
		}

		string key = string.Empty;
		string[] dataArray = new string[(int)LangType.OutOfIndex];
		for( int headerCount = 0 ; headerCount < _Header.Length ; ++headerCount )
		{
			switch( _Header[headerCount] )
			{
				case "Key":
					key = inputData[headerCount];
					break;
				default:
					// A header matching a LangType name, "JPN" or "ENG", marks a text column. A
					// literal backslash-n in the text becomes a real line break.
					if( Util.IsDefine<LangType>( _Header[headerCount] ) )
					{
						LangType langType = Util.Parse<LangType>( _Header[headerCount] );
						dataArray[(int)langType] = inputData[headerCount].Replace( "\\n", "\n" );
					}
					break;
			}
		}
		// Duplicate keys keep their first text, and only the current language's text is stored.
		if( !mDictionary.ContainsKey( key ) )
			mDictionary.Add( key, dataArray[(int)langType] );
	}

	public static bool VarifyKey( string keyValue )
	{
		return keyValue != null && keyValue != string.Empty;
	}

#region LangData
	public static Dictionary<string, string> dictionary
	{
		get
		{
			if( !isLoadTable )
				LoadTable();

			return mDictionary;
		}
		set
		{
			isLoadTable = value == null ? false : true;
			mDictionary = value;
		}
	}

	public static string Get( string key )
	{
		if( !isLoadTable )
			LoadTable();

		string ret = null;
		if( mDictionary.TryGetValue( key, out ret ) )
		{
			return Util.GetUTF16Encoding( ret );
		}

		// A missing key returns the key itself, so untranslated text shows its key instead of
		// null.
		return key;
	}

	public static bool ContainsKey( string key )
	{
		// Unlike Get, this does not trigger a load.
		return mDictionary.ContainsKey( key );
	}
#endregion

	private static Dictionary<string, string> mDictionary = new Dictionary<string, string>();
	private static string mLanguage = string.Empty;

	public static Font GetFont()
	{
		Font font = null;
		// Returns null when no font was loaded under the current language name.
		if( mFonts.TryGetValue( mLanguage, out font ) )
			return font;
		return font;
	}
}
