using System.Text;
using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// What the game knows of the device, read once at launch by Cache. Launcher picks the default
	/// quality from graphic.VRAM; the install report and the server get the device's id and a short
	/// summary.
	/// </summary>
	public static class DeviceInfo
	{
		public class Device
		{
			public string	UniqueID		= string.Empty;
			public string	Model			= string.Empty;
			public string	Name			= string.Empty;
			public string	OS				= string.Empty;
			public string	Processor		= string.Empty;
			public int		ProcessorCount;
			/// <summary>System memory in MB.</summary>
			public int		Memory;
		}

		public class Graphic
		{
			public string	Name			= string.Empty;
			/// <summary>Video memory in MB.</summary>
			public int		VRAM;
			public bool		RenderTexture;
			public int		ScreenWidth;
			public int		ScreenHeight;
		}

		public static Device	device	= new Device();
		public static Graphic	graphic	= new Graphic();

		public static void Cache()
		{
			device.UniqueID			= SystemInfo.deviceUniqueIdentifier;
			device.Model			= SystemInfo.deviceModel;
			device.Name				= SystemInfo.deviceName;
			device.OS				= SystemInfo.operatingSystem;
			device.Processor		= SystemInfo.processorType;
			device.ProcessorCount	= SystemInfo.processorCount;
			device.Memory			= SystemInfo.systemMemorySize;

			graphic.Name			= SystemInfo.graphicsDeviceName;
			graphic.VRAM			= SystemInfo.graphicsMemorySize;
			graphic.RenderTexture	= SystemInfo.supportsRenderTextures;
			graphic.ScreenWidth		= Screen.width;
			graphic.ScreenHeight	= Screen.height;
		}

		public static void Log()
		{
			StringBuilder sb = new StringBuilder( 512 );

			sb.AppendLine( "Device info" );
			sb.AppendLine( "id : " + device.UniqueID );
			sb.AppendLine( "model : " + device.Model + " (" + device.Name + ")" );
			sb.AppendLine( "os : " + device.OS );
			sb.AppendLine( "cpu : " + device.Processor + " x" + device.ProcessorCount );
			sb.AppendLine( "memory : " + device.Memory + "MB" );
			sb.AppendLine( "gpu : " + graphic.Name + ", vram " + graphic.VRAM + "MB, render texture " + graphic.RenderTexture );
			sb.AppendLine( "screen : " + graphic.ScreenWidth + "x" + graphic.ScreenHeight );

			RALNEZO.Dev.Log.Normal( sb.ToString() );
		}

		/// <summary>
		/// Saves a one-line summary of the device on the server under the tag "DeviceInfo".
		/// </summary>
		public static void SendSimple()
		{
			SetDataReq req	= SetDataReq.Instance();
			req.datatag		= "DeviceInfo";
			req.datavalue	= string.Format( "{0}|{1}|{2}|{3}MB|{4}MB", device.Model, device.OS, graphic.Name, device.Memory, graphic.VRAM );
			Network.Proxy.Send( req, false );
		}
	}
}
