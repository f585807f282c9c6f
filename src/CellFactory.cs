/*
 * Builds one prototype cell per track shape during loading and hands out copies of them to the
 * level. Start fills a list of nine track types and gives OnStartLoad and Load to Loading.
 * OnStartLoad fetches the textures and prefabs, and each Load call builds one prototype under the
 * Flyweight child. Capture clones a prototype and deep-copies its Cell data. Release destroys the
 * clone or, while the BuildingsMerge debug variable is set, deactivates it and parks it per track
 * type so Capture can reuse it. Weather and console events restyle the road material of every
 * prototype.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Define = RALNEZO.Define;
using RALNEZO.CellBuilder;
using Evaluation = RALNEZO.Evaluation;

namespace RALNEZO
{
public class CellFactory : MonoBehaviour, EventManager.IHandler
{
	static public CellFactory Inst;

	/// <summary>
	/// Prototype per track type, filled by BuildPrototype; Capture clones from it and the event
	/// handlers restyle it.
	/// </summary>
	Dictionary<Define.Track, GameObject> cells;
	/// <summary>
	/// Deactivated cells per track type waiting for reuse, used only while BuildingsMerge is set.
	/// </summary>
	Dictionary<Define.Track, LinkedList<GameObject>> keepCells;

	//
	// LEVEL
	//
	public Texture roadTex;
	public Texture outsideTex;
	public GameObject dummyCellPrefab;
	public GameObject enterGatePrefab;
	public GameObject exitGatePrefab;

	//
	// SHADER
	//
	string[] shaders;
	/// <summary>
	/// Index into shaders; it starts at 0, so the first console command selects the second entry.
	/// </summary>
	int idx;

	//
	// TRACK INFO
	//
	float _minTrackLength = float.MaxValue;
	float _maxTrackLength = float.MinValue;
	public float minTranckLength { get { return _minTrackLength; } }
	public float maxTranckLength { get { return _maxTrackLength; } }

	List<Define.Track> trackTypes;
	Transform parentHolder;
	List<GameObject> cellObjList = new List<GameObject>();

	void Awake()
	{
		// Set in Awake, before Start begins loading.
		Inst = this;
	}

	void Start()
	{
		WeatherChanged.Register(this);
		ConsoleEvent.Register(this);

		PrepareLoad();

		var loading = Loading.Instance();
		loading.cat = Loading.Cat.Ingame;
		loading.step = Loading.Step.Regist;
		// Nine at this point, one per type added by PrepareLoad.
		loading.count = trackTypes.Count;
		loading.onStart = OnStartLoad;
		loading.loader = Load;
		loading.Execute();
	}

	void OnDestroy()
	{
		WeatherChanged.Unregister(this);
		ConsoleEvent.Unregister(this);

		// Null until PrepareLoad has run.
		if (null != cells)
		{
			foreach (var cell in cells)
			{
				Destroy(cell.Value);
			}
			cells.Clear();
			
			cells = null;
		}

		Inst = null;
	}

#region EVENT
	public void OnEvent(IEvent iEvent)
	{
		if (iEvent is WeatherChanged)
		{
			var e = iEvent as WeatherChanged;

			foreach (var cell in cells)
			{
				var cellGo = cell.Value;
				// Each prototype needs a child named Road with a MeshRenderer; if one is missing,
				// this line throws.
				var road = cellGo.transform.FindChild("Road").gameObject;
				var mr = road.GetComponent<MeshRenderer>();
				var tex = mr.sharedMaterial.mainTexture;
				// Swapping in the weather's track material replaces the road texture, so the
				// texture is read first and put back through MaterialHelper.Get afterwards.
				MaterialHelper.Set(mr, e.track.material, false);
				MaterialHelper.Get(mr, mr.gameObject.name + "(" + mr.gameObject.GetInstanceID() + ")").mainTexture = tex;		// for texture...
			}
		}
		else if (iEvent is ConsoleEvent)
		{
			var e = iEvent as ConsoleEvent;
			if (e.consoleType != Define.ConsoleAction.CommandInput) return;
			ProcessConsoleCommand(e.command, e.args);
		}
	}

	void ProcessConsoleCommand(string cmd, string[] args)
	{
		// Handles only the track command; arguments must be present, but their values are not
		// read.
		if ("track" != cmd) return;
		if (null == args || args.Length == 0) return;

		if (null == shaders)
		{
			shaders = new string[] { "Reflective/Diffuse", "Reflective/Bumped Diffuse", "Reflective/Bumped Unlit", "Reflective/Bumped VertexLit" };
		}

		idx++;
		// Cycles through the four shader names: 1, 2, 3, 0, 1 and so on.
		if (idx == shaders.Length) idx = 0;

		foreach (var cell in cells)
		{
			var cellGo = cell.Value;
			var road = cellGo.transform.FindChild("Road").gameObject;
			var mr = road.GetComponent<MeshRenderer>();

			// Setting the shader on sharedMaterial changes it for every renderer that shares that
			// material.
			mr.sharedMaterial.shader = Shader.Find(shaders[idx]);
		}
	}
#endregion EVENT

#region LOAD
	void PrepareLoad()
	{
		if (Pref.Inst.drift.buildTime.splitDriftZoneWithDirection)
		{
			// Splitting drift zones by direction forces drift lines to be cut on cell edges.
			Pref.Inst.drift.buildTime.cutDriftLineOnCellEdge = true;
		}

		cells = new Dictionary<Define.Track, GameObject>();
		keepCells = new Dictionary<Define.Track, LinkedList<GameObject>>();

		parentHolder = transform.Find("Flyweight");
		// The prototypes are parented under this child, which must exist.
		Evaluation.ASSERT(parentHolder);

		trackTypes = new List<Define.Track>(8);
		trackTypes.Add(Define.Track.Line);
		trackTypes.Add(Define.Track.ShortRight);
		trackTypes.Add(Define.Track.ShortLeft);
		trackTypes.Add(Define.Track.LongRight);
		trackTypes.Add(Define.Track.LongLeft);
		trackTypes.Add(Define.Track.LineShortRight);
		trackTypes.Add(Define.Track.LineShortLeft);
		trackTypes.Add(Define.Track.LineLongRight);
		trackTypes.Add(Define.Track.LineLongLeft);
	}

	void OnStartLoad()
	{
        string road_tex = Pref.Inst.track.buildtime.trackTexture;
        string outside_tex = Pref.Inst.track.buildtime.outsideTexture;

        roadTex = Loader.Inst.GetLoadedResource<Texture>("System", "System/Common/Track/" + road_tex + ".psd");
        outsideTex = Loader.Inst.GetLoadedResource<Texture>("System", "System/Common/Track/" + outside_tex + ".psd");
		dummyCellPrefab = Loader.Inst.GetLoadedResource<GameObject>("Resource", "Prefab/System/Level/Cell/CellDummy.prefab");
		enterGatePrefab = Loader.Inst.GetLoadedResource<GameObject>("Resource", "Prefab/System/Level/Gate/GateEntrancePrefab.prefab");
		exitGatePrefab = Loader.Inst.GetLoadedResource<GameObject>("Resource", "Prefab/System/Level/Gate/GateExitPrefab.prefab");
	}

	int Load()
	{
		// One type is consumed per call, and the list is dropped once it is empty. Example: nine
		// calls build nine prototypes, and the tenth returns 0.
		if (trackTypes.Count == 0)
		{
			trackTypes = null;
			return 0;
		}

		var track = trackTypes[0];
		trackTypes.RemoveAt(0);
		BuildPrototype(track, parentHolder);
		return 1;
	}

	void BuildPrototype(Define.Track track, Transform parent)
	{
		PrototypeBuilder cellBuilder = new PrototypeBuilder();
		var instance = cellBuilder.Execute(track, parent, ref _minTrackLength, ref _maxTrackLength);
		// Each type is built only once; Dictionary.Add throws on a repeat.
		cells.Add(track, instance);
	}
#endregion LOAD

	//
	// API CellInfo
	//
	public Vector3 GetLocalPosNextCell(Define.Track type)
	{
		// None has no prototype; any other type must already be loaded, or the lookup throws.
		if (Define.Track.None == type) return Vector3.zero;

		var cellGo = cells[type];
		var cellInfo = cellGo.GetComponent<Cell>();
		return cellInfo.localPosOfNextCell;
	}

	//
	// API CellObject
	//
	public GameObject Capture(Define.Track type)
	{
		if (Define.Track.None == type) return null;

		// A parked cell of this type is reused first and returned as Release left it, deactivated.
		if (BinaryProperty.debugVars.ContainsKey("BuildingsMerge"))
		{
			LinkedList<GameObject> container;
			if (keepCells.TryGetValue(type, out container))
			{
				if (0 != container.Count)
				{
					var first = container.First;
					container.RemoveFirst();
					return first.Value;
				}
			}
		}

		var prototype = cells[type];

		var go = UnityEngine.Object.Instantiate(prototype) as GameObject;
		var prototypeCell = prototype.GetComponent<Cell>();
		var copiedCell = go.GetComponent<Cell>();
		// After cloning, the prototype's Cell also deep-copies its data into the clone's Cell.
		prototypeCell.DeepCopyTo(copiedCell);
		return go;
	}

	void Recursive(Transform cellObj)
	{
		foreach (Transform ch in cellObj)
		{
			cellObjList.Add(ch.gameObject);
		}
	}

	public void Release(GameObject cellObj)
	{
		if (null == cellObj) return;

		if (BinaryProperty.debugVars.ContainsKey("BuildingsMerge"))
		{
			LinkedList<GameObject> container;

			var cell = cellObj.GetComponent<Cell>();
			// Cells are parked under their own track type so that Capture hands back the same
			// shape.
			if (keepCells.TryGetValue(cell.track.type, out container))
			{
				container.AddLast(cellObj);
			}
			else
			{
				container = new LinkedList<GameObject>();
				container.AddLast(cellObj);
				keepCells.Add(cell.track.type, container);
			}

			// The cell stays in the scene, deactivated rather than destroyed.
			cellObj.SetActive(false);
		}
		else
		{
			Destroy(cellObj);
			cellObj = null;
		}
	}
}
}
