using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;

namespace RALNEZO
{
	/// <summary>
	/// Plain helpers shared by every scene: platform and path names, hierarchy walks, colour and
	/// direction math, and the quit/store actions that the message boxes bind.
	/// </summary>
	public static partial class Utility
	{
		//-------------------------------------------------------------------------------------
		//	application

		public static void Quit()
		{
			Application.Quit();
		}

		/// <summary>
		/// Opens this platform's store page, as the settings file names it.
		/// </summary>
		public static void OpenStore()
		{
			if( Consts.IOS == GetPlatformAlias() )
			{
				Application.OpenURL( BinaryProperty.appleAppStore );
			}
			else
			{
				Application.OpenURL( BinaryProperty.googlePlayStore );
			}
		}

		/// <summary>
		/// The platform's folder name on the CDN: "Android", "IOS" or "Desktop".
		/// </summary>
		public static string GetPlatformAlias()
		{
#if UNITY_ANDROID
			return Consts.Android;
#elif UNITY_IPHONE
			return Consts.IOS;
#else
			return Consts.Desktop;
#endif
		}

		//-------------------------------------------------------------------------------------
		//	paths

		/// <summary>
		/// Ends a folder path with exactly one '/', so a file name can be appended.
		/// </summary>
		public static string EnsureFullpath( string path )
		{
			path = path.Trim();
			return path.TrimEnd( '/', '\\' ) + "/";
		}

		/// <summary>
		/// The file name without folders or extension: "UI/Lobby/Main.prefab" gives "Main".
		/// </summary>
		public static string GetAssetFileName( string path )
		{
			int slash = path.LastIndexOfAny( new char[]{ '/', '\\' } );
			return TrimFileExt( path.Substring( slash + 1 ) );
		}

		/// <summary>
		/// Drops the extension after the last dot of the file name; a name with none is kept.
		/// </summary>
		public static string TrimFileExt( string path )
		{
			int dot		= path.LastIndexOf( '.' );
			int slash	= path.LastIndexOfAny( new char[]{ '/', '\\' } );
			if( dot < 0 || dot < slash ) return path;

			return path.Substring( 0, dot );
		}

		//-------------------------------------------------------------------------------------
		//	text

		/// <summary>
		/// Length as the name fields count it: a one-byte (ASCII) character counts 1, any other
		/// (Hangul, Hanzi, ...) counts 2.
		/// </summary>
		public static int GetStringCount( string text )
		{
			int count = 0;
			foreach( char c in text )
			{
				count += ( c < 0x80 ) ? 1 : 2;
			}
			return count;
		}

		/// <summary>
		/// True when the text holds anything but letters and digits (spaces included).
		/// </summary>
		public static bool HasSpecialChars( string text )
		{
			foreach( char c in text )
			{
				if( false == char.IsLetterOrDigit( c ) ) return true;
			}
			return false;
		}

		/// <summary>
		/// Thousands separated: 1234567 gives "1,234,567".
		/// </summary>
		public static string FormatHugeNum( long num )
		{
			return num.ToString( "#,##0" );
		}

		public static long Min( long a, long b )
		{
			return ( a < b ) ? a : b;
		}

		/// <summary>
		/// The next value of the enum, back to the first after the last.
		/// </summary>
		public static T AdvanceEnum<T>( T val )
		{
			T[] values	= (T[])Enum.GetValues( typeof(T) );
			int index	= Array.IndexOf( values, val );
			return values[ ( index + 1 ) % values.Length ];
		}

		//-------------------------------------------------------------------------------------
		//	hierarchy

		public static void SetLayerRecursive( this GameObject go, int layer )
		{
			TransformEx.Recursive( go.transform, layer, ( g, l ) => g.layer = l );
		}

		public static void SetActiveRecursive( this GameObject go, bool active )
		{
			TransformEx.Recursive( go.transform, active, ( g, a ) => g.SetActive( a ) );
		}

		/// <summary>
		/// Adds every Renderer of go and its descendants to list.
		/// </summary>
		public static void CollectRenderer( GameObject go, ref LinkedList<Renderer> list )
		{
			CollectComponent( go, ref list );
		}

		public static void CollectComponent<T>( GameObject go, ref LinkedList<T> list ) where T : Component
		{
			LinkedList<T> found = list;
			TransformEx.Recursive( go.transform, ( g ) =>
			{
				foreach( T c in g.GetComponents<T>() )
				{
					found.AddLast( c );
				}
			} );
		}

		/// <summary>
		/// True when a material of go's renderer uses the shader of that name.
		/// </summary>
		public static bool HasShader( this GameObject go, string shaderName )
		{
			Renderer renderer = go.GetComponent<Renderer>();
			if( null == renderer ) return false;

			foreach( Material m in renderer.sharedMaterials )
			{
				if( null != m && null != m.shader && shaderName == m.shader.name ) return true;
			}
			return false;
		}

		//-------------------------------------------------------------------------------------
		//	colour

		/// <summary>
		/// Hue, saturation and value, each 0..1, in r, g and b; alpha is kept.
		/// </summary>
		public static Color RGBtoHSV( this Color rgb )
		{
			float max	= Mathf.Max( rgb.r, Mathf.Max( rgb.g, rgb.b ) );
			float min	= Mathf.Min( rgb.r, Mathf.Min( rgb.g, rgb.b ) );
			float delta	= max - min;
			float h		= 0f;

			if( 0f < delta )
			{
				if( max == rgb.r )		h = ( rgb.g - rgb.b ) / delta;
				else if( max == rgb.g )	h = 2f + ( rgb.b - rgb.r ) / delta;
				else					h = 4f + ( rgb.r - rgb.g ) / delta;

				h /= 6f;
				if( h < 0f ) h += 1f;
			}

			float s = ( 0f < max ) ? delta / max : 0f;
			return new Color( h, s, max, rgb.a );
		}

		/// <summary>
		/// From hue, saturation and value, each 0..1, to an opaque colour.
		/// </summary>
		public static Color HSVtoRGB( float h, float s, float v )
		{
			h = ( h - Mathf.Floor( h ) ) * 6f;
			int		i = Mathf.FloorToInt( h ) % 6;
			float	f = h - Mathf.Floor( h );
			float	p = v * ( 1f - s );
			float	q = v * ( 1f - s * f );
			float	t = v * ( 1f - s * ( 1f - f ) );

			switch( i )
			{
			case 0:		return new Color( v, t, p, 1f );
			case 1:		return new Color( q, v, p, 1f );
			case 2:		return new Color( p, v, t, 1f );
			case 3:		return new Color( p, q, v, 1f );
			case 4:		return new Color( t, p, v, 1f );
			default:	return new Color( v, p, q, 1f );
			}
		}

		/// <summary>
		/// The colour of a decoration part. optionVal holds the player's own colour as 0xRRGGBB;
		/// 0 (none chosen) gives the part's own colour from its table ("Decal", "Paint", "Light"
		/// or "Booster", by the item's id).
		/// </summary>
		public static Color StringColorToColor( long rgb, string decoType, string id )
		{
			if( 0 != rgb )
			{
				return new Color( ( ( rgb >> 16 ) & 0xFF ) / 255f, ( ( rgb >> 8 ) & 0xFF ) / 255f, ( rgb & 0xFF ) / 255f, 1f );
			}

			switch( decoType )
			{
			case "Decal":	return Content.Flyweight.ItemAttrib.Decal.POOL.Get( id ).color;
			case "Paint":	return Content.Flyweight.ItemAttrib.Paint.POOL.Get( id ).color;
			case "Light":	return Content.Flyweight.ItemAttrib.Light.POOL.Get( id ).color;
			case "Booster":	return Content.Flyweight.ItemAttrib.Booster.POOL.Get( id ).color;
			}

			Dev.Log.Error( "[RALNEZO] unknown decoration type : " + decoType );
			return Color.white;
		}

		//-------------------------------------------------------------------------------------
		//	direction and speed

		/// <summary>
		/// Degrees around the up axis, 0 along +z, growing towards +x.
		/// </summary>
		public static Vector3 DirToVector( float degree )
		{
			float rad = degree * Mathf.Deg2Rad;
			return new Vector3( Mathf.Sin( rad ), 0f, Mathf.Cos( rad ) );
		}

		public static float DirToDegree( Vector3 dir )
		{
			return (float)Math.Atan2( dir.x, dir.z ) * Mathf.Rad2Deg;
		}

		public static Quaternion DirToQuaternion( Vector3 dir )
		{
			return Quaternion.LookRotation( dir );
		}

		/// <summary>
		/// km/h to metres per second.
		/// </summary>
		public static float KMH2MSec( float kmh )
		{
			return kmh * 1000f / 3600f;
		}

		//-------------------------------------------------------------------------------------
		//	packet schema

		/// <summary>
		/// Reads the packet schema resource ("PacketSchema": a JSON array of {name, type, schema})
		/// and hands each packet's name, type id and schema to onPacket; onFinished, when given,
		/// runs after the last one.
		/// </summary>
		public static void ParsePacketSchema( Action<string, int, JsonSchema> onPacket, Action onFinished )
		{
			TextAsset text = Resources.Load<TextAsset>( "PacketSchema" );
			if( null == text )
			{
				Dev.Log.Error( "[RALNEZO] no packet schema resource" );
				return;
			}

			foreach( JObject packet in JArray.Parse( text.text ) )
			{
				onPacket( (string)packet["name"], (int)packet["type"], JsonSchema.Parse( packet["schema"].ToString() ) );
			}

			if( null != onFinished )
			{
				onFinished();
			}
		}

		//-------------------------------------------------------------------------------------
		//	scenes

		/// <summary>
		/// The lobby's UI root has finished its first loading pass (Finished0); Late waits for the
		/// second (Finished1). The in-game pair reads the in-game UI root the same way.
		/// </summary>
		public static bool IsLobbyReadyFast()
		{
			DCUIRoot root = FindUIRoot( Define.Scene.Lobby );
			return null != root && Loading.Step.Finished0 <= root.loadingStep;
		}

		public static bool IsLobbyReadyLate()
		{
			DCUIRoot root = FindUIRoot( Define.Scene.Lobby );
			return null != root && Loading.Step.Finished1 <= root.loadingStep;
		}

		static DCUIRoot FindUIRoot( Define.Scene scene )
		{
			foreach( UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType( typeof(DCUIRoot) ) )
			{
				DCUIRoot root = (DCUIRoot)o;
				if( scene == root.sceneType ) return root;
			}
			return null;
		}

		public static bool IsIngameReadyFast()
		{
			return null != IngameUIRoot.Inst && Loading.Step.Finished0 <= IngameUIRoot.Inst.loadingStep;
		}

		public static bool IsIngameReadyLate()
		{
			return null != IngameUIRoot.Inst && Loading.Step.Finished1 <= IngameUIRoot.Inst.loadingStep;
		}

		//-------------------------------------------------------------------------------------
		//	ui

		public static void CollectPanel( GameObject go, ref LinkedList<UIPanel> list )
		{
			CollectComponent( go, ref list );
		}

		/// <summary>
		/// Gives the render texture shown in the widget back to RTPool and clears the widget.
		/// </summary>
		public static void ReleaseInnerTexture( UITexture tex, string user )
		{
			if( null == tex ) return;

			RenderTexture rt = tex.mainTexture as RenderTexture;
			if( null == rt ) return;

			Dev.Log.Normal( "release inner texture of " + user );
			tex.mainTexture = null;
			MonoSingletonUndyingPassive<RTPool>.INST.Release( rt );
		}

		/// <summary>
		/// Lets every trigger collider under geom reach root (through AccessToRoot), so what hits
		/// the mounted geometry finds the vehicle it belongs to.
		/// </summary>
		public static void SetTriggerColliderRootAccessor( GameObject root, GameObject geom )
		{
			foreach( Collider c in geom.GetComponentsInChildren<Collider>( true ) )
			{
				if( false == c.isTrigger ) continue;

				AccessToRoot accessor = c.gameObject.GetComponent<AccessToRoot>();
				if( null == accessor ) accessor = c.gameObject.AddComponent<AccessToRoot>();
				accessor.root = root;
			}
		}

		//-------------------------------------------------------------------------------------
		//	offline

		/// <summary>
		/// Offline (the settings say DisableNetwork) no server fills the account, so the lobby
		/// gets the tables' first free car and first free character, handed to the receivers as
		/// if bought, at the levels the start set (GameStartingInfo).
		/// </summary>
		public static void CreateDummyContents()
		{
			foreach( Content.Flyweight.Vehicle vehicle in Content.Flyweight.Vehicle.POOL.GetValueList() )
			{
				if( false == vehicle.FirstFree ) continue;

				BuyCarRes res	= BuyCarRes.Instance();
				res.id			= vehicle.ID;
				res.gid			= 1;
				res.level		= GameStartingInfo.vehicleLevel;
				res.Execute();
				break;
			}

			foreach( Content.Flyweight.Character character in Content.Flyweight.Character.POOL.GetValueList() )
			{
				if( false == character.Firstfree ) continue;

				BuyCharacterRes res	= BuyCharacterRes.Instance();
				res.id				= character.ID;
				res.level			= GameStartingInfo.characterLevel;
				res.Execute();
				break;
			}
		}

		//-------------------------------------------------------------------------------------
		//	race

		/// <summary>
		/// The mission type that the server sends as a number.
		/// </summary>
		public static Define.Quest GetQuestType( long mode )
		{
			return (Define.Quest)mode;
		}

		/// <summary>
		/// The unit shown after a mission result: metres for distance, nothing for counts and points.
		/// </summary>
		public static string GetQuestUnit( Define.Quest type )
		{
			return Define.Quest.Distance == type ? "m" : string.Empty;
		}

		/// <summary>
		/// The sprite of a mission type in the UI atlas: "quest_" and the type in lower case.
		/// </summary>
		public static string GetQuestImage( Define.Quest type )
		{
			return "quest_" + type.ToString().ToLower();
		}

		/// <summary>
		/// A crew's battle score: the points its members earned in the battle.
		/// </summary>
		public static int GetBattleScore( Content.Instance.Crew.BattleScore score )
		{
			return (int)score.point;
		}

		/// <summary>
		/// The medal sprite of the first three places ("rank_medal_1" to "rank_medal_3"); other
		/// places have none.
		/// </summary>
		public static string GetRankMedalIconName( long rank )
		{
			return 1 <= rank && rank <= 3 ? "rank_medal_" + rank : string.Empty;
		}

		/// <summary>
		/// Only curves can be drifted: an arc, alone or after a straight (LineArc).
		/// </summary>
		public static bool IsDriftable( Define.Track type )
		{
			return 0 != ( type & ( Define.Track.Arc | Define.Track.LineArc ) );
		}

		//-------------------------------------------------------------------------------------
		//	vehicle icon

		/// <summary>
		/// Takes a vehicle's icon as it arrives and shows it in the widget, tinted by color. With a
		/// material the icon goes on that material, which the widget then draws with.
		/// </summary>
		public class VehicleIconWrapper
		{
			public Color		color		= Color.white;
			public UITexture	vehicleTex;
			public Material		material;

			public void OnVehicleBasicIconLoaded( ref AssetRequest request )
			{
				if( null == vehicleTex ) return;

				Texture icon = request.Asset as Texture;
				if( null != material )
				{
					material.mainTexture	= icon;
					vehicleTex.material		= material;
				}
				else
				{
					vehicleTex.mainTexture	= icon;
				}
				vehicleTex.color = color;
			}
		}

		/// <summary>
		/// Loads the vehicle's icon (Vehicle/Player/&lt;model&gt;/Raw/Textures/&lt;id&gt;.png, in the
		/// model's bundle) into the widget. An id that the vehicle table does not hold is logged.
		/// </summary>
		public static void VehicleIconAssetLoadAsync( string vehicleID, UITexture tex, Color color, Material material = null )
		{
			Content.Flyweight.Vehicle vehicle;
			if( false == Content.Flyweight.Vehicle.POOL.Get( vehicleID, out vehicle ) )
			{
				Dev.Log.Error( "[RALNEZO] no vehicle : " + vehicleID );
				return;
			}

			VehicleIconWrapper wrapper	= new VehicleIconWrapper();
			wrapper.color				= color;
			wrapper.vehicleTex			= tex;
			wrapper.material			= material;

			string iconPath = string.Format( "Vehicle/Player/{0}/Raw/Textures/{1}.png", vehicle.Model, vehicle.ID );
			AssetRequest.Create().AsyncLoadAsset( vehicle.Model, iconPath, wrapper.OnVehicleBasicIconLoaded );
		}

		public static void VehicleIconAssetLoadAsync( string vehicleID, UITexture tex )
		{
			VehicleIconAssetLoadAsync( vehicleID, tex, Color.white );
		}

		//-------------------------------------------------------------------------------------
		//	content

		public static string GetFacebookID( Content.Instance.Account account )
		{
			return ( null == account ) ? string.Empty : account.FacebookID;
		}

		/// <summary>
		/// A normal stage picked at random from the stage table (crew battles and PVP race on one);
		/// null when the table holds none.
		/// </summary>
		public static Content.Instance.IStage GetRandomNormalStage()
		{
			List<Content.Flyweight.NormalStage> stages = Content.Flyweight.NormalStage.POOL.GetValueList();
			if( 0 == stages.Count ) return null;

			Content.Flyweight.NormalStage stage = stages[ UnityEngine.Random.Range( 0, stages.Count ) ];
			return new Content.Instance.NormalStage( stage.ID );
		}

		/// <summary>
		/// Keeps the stage's best score (isScore) or best distance on this device and tells
		/// whether value beat it; the first record of a stage always does.
		/// </summary>
		public static bool SaveStageRecord( Content.Flyweight.IStage stage, long value, bool isScore )
		{
			string key	= stage.ID + ( isScore ? ".BestScore" : ".BestDistance" );
			string prev	= PlayerPrefs.GetString( key, string.Empty );

			long best;
			if( long.TryParse( prev, out best ) && value <= best ) return false;

			PlayerPrefs.SetString( key, value.ToString() );
			return true;
		}
	}
}
