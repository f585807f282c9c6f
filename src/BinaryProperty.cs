/*
 * Holds process-wide startup settings as static fields: build and binary version strings read from
 * Resources text assets, plus server addresses, timeouts and debug flags read from a property text
 * file downloaded per binary version and platform. Awake reads the build number, and Initialize
 * must run before DownloadBinaryProperty, because the download path uses binaryVersion and the
 * Release-or-not choice in currentServer. Load starts Download and polls the shared text field
 * until Download fills it, then Parse fills the statics, picks the game server and language, and
 * raises BinaryPropertyUpdated. isReady turns true only after that, and other components wait on
 * it. Download, header or line failures open a Quit message box and throw.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RALNEZO.Network;

namespace RALNEZO
{
	public class BinaryProperty : MonoSingletonUndyingPassive<BinaryProperty>
	{
		//-------------------------------------------------------------------------------------
		public static bool		isReady				= false;
		public static string	nation				= "TW";
		public static string	language			= "eng";
		/// <summary>
		/// Filled by Initialize from the BinaryVersion asset; Download uses it as a folder in the
		/// property file path.
		/// </summary>
		public static string	binaryVersion		= string.Empty;
		public static string	buildNumber			= string.Empty;
		/// <summary>
		/// Replaced by the AssetBundleVersion key; stays "None" if the file lacks that key.
		/// </summary>
		public static string	assetBundleVersion	= "None";

		/// <summary>
		/// Both asset addresses keep these relative defaults unless the file supplies
		/// AssetServerURL or AssetDevServerURL.
		/// </summary>
		public static string	assetServerUrl		= "../Build/AssetBundle/";
		public static string	assetDevServerUrl	= "../Build/AssetBundle/";

		//-------------------------------------------------------------------------------------
		public enum ServerType
		{
			None,
			Release,
			Developement,
			QATest,
			Business,
			Review,
		};

		/// <summary>
		/// Initialize sets Release; Parse may switch Release to Review, and SetServer then copies
		/// the matching address into gameServer.
		/// </summary>
		public static ServerType	currentServer = ServerType.None;
		/// <summary>
		/// Empty until SetServer runs for a non-None server type.
		/// </summary>
		public static string		gameServer	= string.Empty;

		/// <summary>
		/// Each per-environment address is filled by Parse from its GameServer.* key; SetServer
		/// only selects one of them.
		/// </summary>
		public static string gameServerDEV		= string.Empty;
		public static string gameServerQATEST	= string.Empty;
		public static string gameServerBusiness	= string.Empty;
		public static string gameServerRelease	= string.Empty;
		public static string gameServerReview	= string.Empty;
		/// <summary>
		/// These three defaults are replaced from the file; a value that int.Parse or float.Parse
		/// rejects aborts the whole parse.
		/// </summary>
		public static int    connectionTryCount	= 2;
		public static float  connectionTimeout	= 10.0f;
		public static float  responseTimeout	= 10.0f;
	    
		/// <summary>
		/// Not read from the property file; FirstNotice downloads its text from here.
		/// </summary>
		public static string firstNoticeUrl		= "http://cdn.game.example/notice.txt";
		public static string googlePlayStore	= "https://play.google.com/store/apps/details?id=com.example.game";
		public static string appleAppStore    = "https://itunes.apple.com/us/app/drift-city-mobile/idYOUR_APP_ID";
		
		//-------------------------------------------------------------------------------------
		//	other
		public static  string adDownloadServer	= "http://cdn.game.example/AD/";
		public static  string devAdDownloadServer	= "http://cdn.game.example/AD_DEV/";

		/// <summary>
		/// Debug and config flags from lines prefixed Debug. or Config., stored with that prefix
		/// removed; Add keeps the first value for a key.
		/// </summary>
		public static Dictionary<string,string> debugVars = new Dictionary<string,string>();

		/// <summary>
		/// Hand-off slot between the two coroutines: null means the download is still pending, and
		/// Load resets it to null after parsing so the next Load waits again.
		/// </summary>
		private string text;

		//-------------------------------------------------------------------------------------
		void Awake()
		{
			ParseBuildNumber();
		}

		public void SelectLanguage()
		{
			// The system language gives the default code, and a saved choice overrides it only if
			// it is one of the three codes handled here.
			SystemLanguage systemLang = Application.systemLanguage;

			switch( systemLang )
			{
			case SystemLanguage.Chinese:            language = "chi"; break;
			case SystemLanguage.English:            language = "eng"; break;
			case SystemLanguage.Korean:             language = "kor"; break;
			default:                                language = "eng"; break;
			}

			string	key		= "Language";
			string	saved	= PlayerPrefs.GetString( key );

			// Example: system language Korean and a saved value "jpn" leaves "kor", which is then
			// written back over the saved value.
			if( string.IsNullOrEmpty( saved ) == false )
			{
				switch( saved )
				{
				case "kor":
				case "eng":
				case "chi":
					language = saved;
					break;
				}
			}

			PlayerPrefs.SetString( key, language );
		}

		//-------------------------------------------------------------------------------------
		void ParseBuildNumber()
		{
			// A missing BuildNumber asset leaves buildNumber empty without any error.
			TextAsset buildNumberTxt = Resources.Load<TextAsset>( "BuildNumber" );
			if( null == buildNumberTxt ) return;

			buildNumber	= buildNumberTxt.text;
		}

		public void Initialize()
		{
			// Set before anything else: Download picks the release property folder only when
			// currentServer is Release.
			currentServer = ServerType.Release;

			TextAsset binaryVersionTxt = Resources.Load<TextAsset>( "BinaryVersion" );
			if( null == binaryVersionTxt )
			{
				// With no BinaryVersion asset the player can only quit, and binaryVersion stays
				// empty.
				MessageBox.Open( "SYS_ERR", "Cannot figure build version.\nTry later please.", "Quit", Utility.Quit, MessageBox.Type.Message );
				return;
			}
			
			binaryVersion	= binaryVersionTxt.text;
		}

		//-------------------------------------------------------------------------------------
		public void DownloadBinaryProperty()
		{
			// Unlike Reload, this keeps existing debugVars and isReady as they are.
			StartCoroutine( Load() );
		}

		//-------------------------------------------------------------------------------------
		public void Reload()
		{
			// Clearing is needed because Add ignores keys it already holds, so a reload would
			// otherwise keep the old values.
			debugVars.Clear();
			isReady = false;
			StartCoroutine( Load() );

		}

		public void SetServer( ServerType server )
		{
			// ServerType.None has no case, so it leaves currentServer and gameServer unchanged.
			switch( server )
			{
			case BinaryProperty.ServerType.Business:
				currentServer	= BinaryProperty.ServerType.Business;
				gameServer		= gameServerBusiness;
				break;
				
			case BinaryProperty.ServerType.QATest:
				currentServer	= BinaryProperty.ServerType.QATest;
				gameServer		= gameServerQATEST;
				break;
				
			case BinaryProperty.ServerType.Developement:
				currentServer	= BinaryProperty.ServerType.Developement;
				gameServer		= gameServerDEV;
				break;
				
			case BinaryProperty.ServerType.Review:
				currentServer	= BinaryProperty.ServerType.Review;
				gameServer		= gameServerReview;
				break;
				
			case BinaryProperty.ServerType.Release:
				currentServer	= BinaryProperty.ServerType.Release;
				gameServer		= gameServerRelease;
				break;
			}
		}

		/// <summary>
		/// A key already present is ignored, so the first value wins. Adding DisableInGameLog also
		/// adds DisableDevLog with an empty value.
		/// </summary>
		public static void	Add( string key, string val = "" )
		{
			if( debugVars.ContainsKey( key ) ) return;

			debugVars.Add( key, val );

			if( "DisableInGameLog" == key )
			{
				Add("DisableDevLog", string.Empty);
			}
		}
		
		/// <summary>
		/// Removing DisableInGameLog also removes DisableDevLog, mirroring Add.
		/// </summary>
		public static void	Remove( string key )
		{
			if( debugVars.ContainsKey( key ) == false )	return;

			debugVars.Remove( key );

			if( "DisableInGameLog" == key )
			{
				Remove("DisableDevLog");
			}
		}

		public static bool	Has( string key )
		{
			return debugVars.ContainsKey( key );
		}

		public static string	Get( string key )
		{
			// Returns null for a missing key; keys are compared case-sensitively by the default
			// dictionary comparer.
			string val	= null;
			debugVars.TryGetValue( key, out val );

			return val;
		}
		
		/// <summary>
		/// A missing or empty value gives 0. Text TryParse rejects, such as "abc", logs an error
		/// and also gives 0, since TryParse leaves the output at 0 on failure.
		/// </summary>
		public static int GetInt( string key )
		{
			string val = Get( key );
			if( string.IsNullOrEmpty( val ) )
				return 0;

			int ret = 0;

			if( Int32.TryParse( val, out ret ) == false )
			{
				RALNEZO.Dev.Log.Error( "GetInt Exception" );
				return ret;
			}

			return ret;
		}

		public static float GetFloat( string key )
		{
			string val = Get( key );
			if( string.IsNullOrEmpty( val ) )
				return 0.0f;

			float ret = 0.0f;
            // Invariant culture with thousands separators allowed, so "1,234.5" reads as 1234.5
            // whatever the device locale is.
            if (float.TryParse(val, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out ret) == false)
			{
				RALNEZO.Dev.Log.Error( "GetFloat Exception" );
                return ret;
			}

			return ret;
        }

		public static bool GetBool( string key )
		{
			string val = Get( key );
			if( string.IsNullOrEmpty( val ) )
				return false;

			bool ret = false;
			// bool.TryParse accepts only "true" or "false", in any letter case, so a value of "1"
			// logs an error and returns false.
			if( bool.TryParse( val, out ret ) == false )
			{
				RALNEZO.Dev.Log.Error( "GetBool Exception" );
				return ret;
			}

			return ret;
		}


		public static bool	isOnline
		{
			get
			{
				// Only the presence of DisableNetwork matters; even an empty value makes this
				// false.
				return ( Has("DisableNetwork") == false );
			}
		}

		IEnumerator	Load()
		{
			// Download runs as its own coroutine; this loop polls the text slot once per frame
			// until it is filled.
			StartCoroutine( Download() );

			while( text == null )
			{
				yield return null;
			}
			
			Parse( text );

			isReady	= true;
			text	= null;
		}

		IEnumerator	 Download()
		{
			string platform			= Utility.GetPlatformAlias();
			// Only the Release server reads the release property folder; every other server type
			// reads the development folder.
			string propertyServer	= (BinaryProperty.ServerType.Release == currentServer) ? ("http://cdn.game.example/Binary/") : ("http://cdn.game.example/Binary_Dev/");
			// Path is base folder, then binaryVersion, then the platform alias, then
			// BinaryProperty.txt.
			string url				= Utility.EnsureFullpath( propertyServer ) + ( binaryVersion + "/" + platform + "/" + "BinaryProperty.txt" );
			string urlRaw			= url;

			Dev.Log.Normal( "binary property RAW location : [" + urlRaw + "]" );

			// Surrounding whitespace is trimmed before the request; both the untrimmed and the
			// request URL are logged.
			url						= url.Trim();

			using( WWW www = new WWW(url) )
			{
				Dev.Log.Normal( "binary property WWW location : [" + www.url + "]" );

				while ( www.isDone == false )
				{
					Dev.Log.Normal( "yield.." );
					yield return null;
				}

				// A failed request shows the Quit box and throws, ending the coroutine without
				// setting text.
				if( string.IsNullOrEmpty( www.error ) == false )
				{
					MessageBox.Open( "SYS_ERR", "Cannot download binary property.\n Check Network, or Try later please.", "Quit", Utility.Quit, MessageBox.Type.Message );
					throw new System.Exception("[DC] BinaryProperty. download failed : " + www.error );
				}

				text	= www.text;
			}
		}

		void Parse( string text )
		{
			// The file is AES-decrypted only when asset bundles are in use; otherwise it is parsed
			// as plain text.
			if( GameStartingInfo.useAssetBundle )
			{
				text = Cryptography.AESDecrypt256( text );
			}
			Dev.Log.Normal( text );

			// Splitting on both \n and \r leaves empty entries between CRLF pairs; the zero-length
			// check below skips them.
			string[]	lines	= text.Split( new char[]{'\n', '\r'} );
			char[]		trims	= new char[]{' ', '\t'};

			// The first line, after trimming, must equal this header exactly, or parsing stops
			// with the Quit box.
			string	head	= lines[0].Trim();
			if( "HEAD:DCMOBILBINARYPROPERTY" != head )
			{
				MessageBox.Open( "SYS_ERR", "Invalid binary property format. (02)\nTry later please.", "Quit", Utility.Quit, MessageBox.Type.Message );
				throw new System.Exception("[DC] BinaryProperty. invalid head");
			}

			for( int i = 1; i < lines.Length; ++i )
			{
				try
				{
					string	line	= lines[i].Trim( trims );
					if( line.Length == 0 ) continue;
					if( line.StartsWith("//") ) continue;

					// The key is the first token; the value is the second token, or the third when
					// the second is "=". Example: GameServer.DEV = "host:1234"; splits into three
					// tokens, and the third, stripped of quotes and semicolons, gives host:1234. A
					// value with spaces keeps only its first word; a key alone gets an empty
					// value.
					string[]	parts	= line.Split(new char[]{' ', '\t'}, System.StringSplitOptions.RemoveEmptyEntries );
					if( parts.Length == 0 )	continue;

					string	key		= parts[0].Trim();
					string	val		= string.Empty;

					if( 1 < parts.Length )
					{
						val	= parts[1].Trim();
						val	= val.Trim( new char[]{';', '"'} );

						if( val == "=" && 3 <= parts.Length )
						{
							val = parts[2].Trim();
							val = val.Trim( new char[]{';', '"'} );
						}
					}

					// Keys match case-sensitively; each known key overwrites its static field, so
					// a repeated key leaves its last value.
					if( string.Compare( key, "AssetBundleVersion" ) == 0 )
					{
						assetBundleVersion = val;
					}

					else if( string.Compare( key, "AssetDevServerURL" ) == 0 )
					{
						assetDevServerUrl = val;	
					}

					else if( string.Compare( key, "AssetServerURL" ) == 0 )
					{
						assetServerUrl = val;	
					}

					else if( string.Compare( key, "GameServer.DEV" ) == 0 )
					{
						gameServerDEV	= val;	
					}

					else if( string.Compare( key, "GameServer.QATEST" ) == 0 )
					{
						gameServerQATEST= val;	
					}

					else if( string.Compare( key, "GameServer.Business" ) == 0 )
					{
						gameServerBusiness	= val;	
					}

					else if( string.Compare( key, "GameServer.Release" ) == 0 )
					{
						gameServerRelease	= val;
					}

					else if( string.Compare( key, "GameServer.Review" ) == 0 )
					{
						gameServerReview	= val;
					}

					else if( string.Compare( key, "GooglePlayStore" ) == 0 )
					{
						googlePlayStore = val;
					}

					else if( string.Compare( key, "AppleAppStore" ) == 0 )
					{
						appleAppStore = val;
					}

					else if( string.Compare( key, "ConnectionTryCount" ) == 0 )
					{
						// A malformed number throws here and reaches the outer catch, which stops
						// the whole load.
						connectionTryCount	= int.Parse( val );	
					}

					else if( string.Compare( key, "ConnectionTimeout" ) == 0 )
					{
						connectionTimeout	= float.Parse( val, System.Globalization.CultureInfo.InvariantCulture );	
					}

					else if( string.Compare( key, "ResponseTimeout" ) == 0 )
					{
						responseTimeout = float.Parse( val, System.Globalization.CultureInfo.InvariantCulture );	
					}
					else if ( string.Compare( key, "AdDownloadServer" ) == 0 )
					{
						adDownloadServer = val;
					}
					else if ( string.Compare( key, "DevAdDownloadServer" ) == 0 )
					{
						devAdDownloadServer = val;
					}

					else if( key.StartsWith("Debug.") || key.StartsWith("Config.") )
					{
						try
						{
							// Text after the first dot becomes the key: Debug.DisableNetwork gives
							// DisableNetwork, and Config.A.B gives A.B.
							string realKey = key.Substring( key.IndexOf(".") + 1 );
							Add( realKey, val );
						}
						catch( System.Exception e )
						{
							RALNEZO.Dev.Log.Error( e.ToString() );
						}
					}

					else if( key.Contains("Packet.") )
					{
						try
						{
							// Drops the first seven characters, the length of "Packet.", and
							// lowercases the rest: Packet.Login gives login for PacketAlarm to
							// match.
							DevSetup.Inst.packetAlarms.Add( key.Substring(7).ToLower() );
						}
						catch( System.Exception e )
						{
							RALNEZO.Dev.Log.Error( e.ToString() );
						}
					}

					else
					{
						// Unknown keys only log a warning and do not stop parsing.
						RALNEZO.Dev.Log.Warning( "Binary property . Unknown key : " + key );
					}
				}
				catch ( System.Exception e )
				{
					RALNEZO.Dev.Log.Error( e.ToString() );
					MessageBox.Open( "SYS_ERR", "Exception while read binary property. (03)\nTry later please.", "Quit", Utility.Quit, MessageBox.Type.Message );
					throw new System.Exception("[DC] BinaryProperty. parse failed");
				}
			}

			// AppReview switches to Review only from Release; other server types ignore it.
			if( true == BinaryProperty.GetBool( "AppReview" ) && BinaryProperty.ServerType.Release == BinaryProperty.currentServer )
			{
				BinaryProperty.currentServer = BinaryProperty.ServerType.Review;
			}

			// Runs after the possible switch to Review, so gameServer points at the address for
			// the final server type.
			SetServer( BinaryProperty.currentServer );
			SelectLanguage();
			Trace();

			// Raised last, so listeners see every field, the chosen server and the language
			// already set.
			BinaryPropertyUpdated.EXECUTE();
		}

		void Trace()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder( 1024 );

			sb.AppendLine( "Build property" );
			sb.AppendLine( "binaryVersion : " + BinaryProperty.binaryVersion );
			sb.AppendLine( "buildNumber : " + BinaryProperty.buildNumber );
			sb.AppendLine( "assetBundleVersion : " + BinaryProperty.assetBundleVersion );
			
			RALNEZO.Dev.Log.Normal( sb.ToString() );
		}
		
	}
}
