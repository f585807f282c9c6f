using System;
using System.Collections.Generic;

namespace RALNEZO
{
	/// <summary>
	/// The development setup of the whole game: the preference groups that Pref takes over (by
	/// reference) and the packet names that PacketAlarm watches, which the settings file's
	/// "Packet." lines add. Made on first use and kept for the process.
	/// </summary>
	public class DevSetup
	{
		[Serializable]
		public class Dev
		{
			public DebugPref				debug			= new DebugPref();
			public DriftPref				drift			= new DriftPref();
			public CameraPref				cam				= new CameraPref();
			public ComboPref				combo			= new ComboPref();
			public InteractionPref			interAct		= new InteractionPref();
			public HUVPref					huv				= new HUVPref();
			public FXPref					fx				= new FXPref();
			public LODPref					lod				= new LODPref();
			public PlayerPref				player			= new PlayerPref();

			public CellCreationPref			cellCreation	= new CellCreationPref();
			public CellAllocationPref		cellCombine		= new CellAllocationPref();
			public TrackPref				track			= new TrackPref();
			public BuildingCreationPref		building		= new BuildingCreationPref();
			public TrafficPref				traffic			= new TrafficPref();
			public TrafficCreationPref		trafficCreation	= new TrafficCreationPref();
			public CheckPointPref			checkPoint		= new CheckPointPref();
		}

		static DevSetup inst;

		public static DevSetup Inst
		{
			get
			{
				if( null == inst )
				{
					inst = new DevSetup();
					Unfold(inst.dev);
				}
				return inst;
			}
		}

		/// <summary>
		/// Gives every [Serializable] class field left null its own object, as Unity's serializer
		/// does for the groups and their nested settings (drift.buildTime, ...).
		/// </summary>
		static void Unfold(object o)
		{
			foreach (var f in o.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
			{
				Type t = f.FieldType;
				if (!t.IsClass || t.IsArray || t == typeof(string) || !t.IsDefined(typeof(SerializableAttribute), false)) continue;
				if (null == f.GetValue(o)) f.SetValue(o, Activator.CreateInstance(t));
				Unfold(f.GetValue(o));
			}
		}

		public Dev			dev				= new Dev();

		/// <summary>
		/// Lowercase packet class names.
		/// </summary>
		public List<string>	packetAlarms	= new List<string>();
	}
}
