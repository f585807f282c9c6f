/*
 * Renders a PNG decal preview icon for each pair of player vehicle and decal ID. The first Loading
 * event at step Finished1 triggers setup: vehicle and decal data are read from the flyweight
 * pools, read-only flags are cleared under the vehicle resource folder, and every vehicle prefab
 * is loaded asynchronously. Once all prefabs are in, a coroutine raises a CreateDecal event for
 * each pair. Each DrawDecal event that arrives carries a decal texture; CreateTexture places the
 * vehicle, renders it with garageCam, converts its pixels and writes the PNG into that model's
 * folder.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using RALNEZO;
using RALNEZO.Content.Flyweight;

namespace RALNEZO 
{
public class VehicleDecalIconGenerator: MonoBehaviour, EventManager.IHandler
{
	public GameObject vehicleRoot;
	public Camera garageCam;
	public Material mat;
	public Shader shader;
	
	private Dictionary<string, GameObject> vehicleList;
	private List<string> decalIDList;
	/// <summary>
	/// Maps a vehicle model name to its ID, so a loaded prefab, named after its model, can be
	/// stored under the vehicle ID.
	/// </summary>
	private Dictionary<string, string> vehicleIDList;
	private Dictionary<string, Vehicle> vehicleFlyList;
	private string decalID;
	private AssetRequest assetRequest;
	/// <summary>
	/// Cleared on first use, so _Start runs only once even if Finished1 is sent again.
	/// </summary>
	private bool isStart = true;

	private void	Awake()	
	{
		Loading.Register(this);
		DecalIconInfoEvent.Register(this);
	}
	
	private void	OnDestroy()	
	{
		Loading.Unregister(this);
		DecalIconInfoEvent.Unregister(this);
	}

	public void	OnEvent(IEvent iEvent)	
	{
		if (iEvent is Loading) 
		{
			Loading evt = iEvent as Loading;
			if (evt.step == Loading.Step.Finished1 && isStart)
			{
				isStart = false;
				_Start();
			}
		}
		else if (iEvent is DecalIconInfoEvent)
		{
			DecalIconInfoEvent evt = iEvent as DecalIconInfoEvent;
			if (evt.action == Define.DecalInfoAction.DrawDecal)
			{
				CreateTexture(evt);
			}
		}
	}
	
	private void GetVehiclesInfo()
	{
		vehicleFlyList = new Dictionary<string, Vehicle>();
		vehicleIDList = new Dictionary<string, string>();
		decalIDList = new List<string>();
		
		IEnumerator vehicles = Vehicle.POOL.GetEnumerator();
		while (vehicles.MoveNext())
		{
			var item = (Vehicle)vehicles.Current;
			// Add throws if two pooled vehicles share a model or an ID.
			vehicleIDList.Add(item.Model, item.ID);
			vehicleFlyList.Add(item.ID, item);
		}

		IEnumerator decalIDs = DecalIDHelper.POOL.GetEnumerator();
		while (decalIDs.MoveNext())
		{
			var item = (DecalIDHelper)decalIDs.Current;
			decalIDList.Add(item.Name);
		}
	}

	protected void	VehicleResourceLoadAll()	
	{
		vehicleList = new Dictionary<string, GameObject>();
		
		IEnumerator enumerator = Vehicle.POOL.GetEnumerator();
		
		while(enumerator.MoveNext())
		{
			var t = (RALNEZO.Content.Flyweight.Vehicle)enumerator.Current;
			string path = string.Format("Vehicle/Player/{0}/{1}.prefab", t.Model, t.Model);
			assetRequest = AssetRequest.Create();
			// Loads complete in any order, so OnVehicleLoaded counts results instead of relying on
			// this loop.
			assetRequest.AsyncLoadAsset(t.Model, path, OnVehicleLoaded);
		}
	}
	
	private void OnVehicleLoaded(ref AssetRequest request)
	{
		if(null == request.Asset)
		{
			Dev.Log.Error("[DC] failed to find vehicle prefab");
		}
		else
		{
			// The prefab name is looked up as a model name; a name missing from vehicleIDList
			// throws here.
			vehicleList.Add(vehicleIDList[request.Asset.name], request.Asset as GameObject);
			
			// Rendering starts only when every pooled vehicle has loaded; one failed load leaves
			// the count short and no icons are made.
			if (vehicleList.Count == Vehicle.POOL.Count)
			{
				Dev.Log.Warning("vehicleList Loaded !");
				StartCoroutine(RenderVehicleIcon());
			}
		}
	}
	
	private void	_Start()	
	{
		GetVehiclesInfo();
		
		string pathRoot = string.Format ("{0}/Resources/Vehicle/Player/", Application.dataPath);

		// Writing over a read-only file throws, so existing PNGs under this folder are made
		// writable first.
		DeleteReadOnly(pathRoot);
		VehicleResourceLoadAll();
	}
	
	System.Collections.IEnumerator RenderVehicleIcon()
	{
		foreach(KeyValuePair<string, GameObject> pair in vehicleList)
		{
			string carID = pair.Key;

			foreach(string decalID in decalIDList)
			{
				DecalIconInfoEvent decalEvt = DecalIconInfoEvent.Instance();
				decalEvt.action = Define.DecalInfoAction.CreateDecal;
				decalEvt.active = true;
				decalEvt.decalID = decalID;
				decalEvt.iContent = vehicleFlyList[carID];
				decalEvt.carID = carID;
				// The prefab name becomes the output folder name in CreateTexture.
				decalEvt.carModelID = pair.Value.name;
				decalEvt.Execute();

				// Three frames pass before the next pair's CreateDecal event is raised.
				yield return null;
				yield return null;
				yield return null;
			}
		}
	}

	private void CreateTexture(DecalIconInfoEvent evt)
	{
		string decalID = evt.decalID;
		string carID = evt.carID;
		string carModelID = evt.carModelID;
		Texture decalRenTex = evt.decalRenTex;
		Evaluation.ASSERT(decalRenTex);
		
		garageCam.gameObject.SetActive(true);

		GameObject go = vehicleList[carID];
		GameObject vehicle = NGUITools.AddChild(vehicleRoot, go);
		// FindChild returns null when there is no "dm" child, and the next line would then throw.
		Transform dm = vehicle.transform.FindChild("dm");
		dm.gameObject.SetActive(false);

	    // Decal materials get the event's texture, and AlphaUnlit materials get _DefaultAlpha set
	    // to 0, before the camera renders.
	    vehicle.Recursive(SetPlayerAlpha);
		vehicle.Recursive(decalRenTex, SetDecal);

		SetVehicleInfo(carID, vehicle);

		// 142x98 gives an aspect of about 1.449, and NextPowerOfTwo turns the size into 256x128.
		// The camera keeps the 142:98 projection while the texture is 256x128.
		int width = 142, height = 98;
		float aspect = (float)width / (float)height;
		width = Mathf.NextPowerOfTwo(width);
		height = Mathf.NextPowerOfTwo(height);
		
		RenderTexture renderTexture = new RenderTexture(width, height, 24, RenderTextureFormat.ARGB32);
		renderTexture.generateMips = false;
		renderTexture.useMipMap = false;
		renderTexture.wrapMode = TextureWrapMode.Clamp;
		renderTexture.filterMode = FilterMode.Bilinear;
		renderTexture.anisoLevel = 0;
		
		Camera cameraToUse = garageCam;
		cameraToUse.aspect = aspect;
		cameraToUse.targetTexture = renderTexture;
		cameraToUse.Render();
		// ReadPixels reads from RenderTexture.active, so the target is swapped in and the previous
		// one is restored afterwards.
		RenderTexture lastRenderTexture = RenderTexture.active;
		RenderTexture.active = renderTexture;
		
		Texture2D iconTexture = new Texture2D(width, height, TextureFormat.RGBA32, false);
		iconTexture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		RenderTexture.active = lastRenderTexture;
		cameraToUse.targetTexture = null;

		var oldIconTexture = iconTexture;
		var newIconTexture = new Texture2D(oldIconTexture.width, oldIconTexture.height, oldIconTexture.format, false);
		for(int y = 0; y < newIconTexture.height; ++y)
		{
			for(int x = 0; x < newIconTexture.width; ++x)
			{
				var color = oldIconTexture.GetPixel(x, y);
				// Fully transparent pixels are zeroed so their leftover RGB does not reach the
				// output.
				color = color.a == 0 ? new Color(0, 0, 0, 0) : color;
				// Each pixel is stored exactly as Utility.RGBtoHSV returns it.
				var tempColor = Utility.RGBtoHSV(color);
				newIconTexture.SetPixel(x, y, tempColor);
			}
		}
		newIconTexture.Apply();
		iconTexture = newIconTexture;
		
		byte[] encodedBytes = iconTexture.EncodeToPNG();

		// For model M and decal D this gives
		// <dataPath>/Resources/Vehicle/Player/M/Raw/Textures/D.png. WriteAllBytes does not create
		// the folder, so it must already exist.
		string pathRoot = string.Format ("{0}/Resources/Vehicle/Player/{1}/Raw/Textures/{2}.png", Application.dataPath, carModelID, decalID);
		File.WriteAllBytes(pathRoot, encodedBytes);
		
		garageCam.gameObject.SetActive(false);
		// The instance is deactivated and then destroyed, so no hidden child is left under
		// vehicleRoot.
		vehicle.SetActive (false);
		Destroy(vehicle);
	}
	
	private void DeleteReadOnly(string folerpath)
	{
		// Recurses depth-first through subfolders. It only clears the ReadOnly attribute and
		// removes nothing.
		string[] files = Directory.GetDirectories(folerpath);
		foreach (string item in files)
		{
			DeleteReadOnly(item);
		}
		
		string[] fileNames = Directory.GetFiles(folerpath);
		foreach (string fileName in fileNames)
		{
			FileAttributes attr = File.GetAttributes(fileName);
			if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
			{
				File.SetAttributes(fileName, FileAttributes.Normal);
			}
		}
	}
	
	/// <summary>
	/// Sets the vehicle info.
	/// </summary>
	private void SetVehicleInfo(string carID, GameObject vehicle)
	{
		// LobbyScale is applied uniformly on all three axes.
		float scale = vehicleFlyList[carID].LobbyScale;
		vehicle.transform.localScale = new Vector3(scale, scale, scale);
	}

	void SetDecal(GameObject go, Texture tex)
	{
		string shader = "DC/Vehicle/PlayerCompactNoGlow";
		
		if(!Utility.HasShader(go, shader))
			return;
		
		// Reading renderer.materials yields per-renderer material instances, so these edits do not
		// change the shared materials.
		Material[] materials = go.renderer.materials;
		
		foreach(var material in materials)
		{
			if(null == material || material.shader.name != shader)
				continue;
			
			// Each property is set only if the material declares it, so shader variants that lack
			// one are skipped.
			if(material.HasProperty("_CreateDecalIcon"))
			{
				material.SetFloat("_CreateDecalIcon", 1f);
			}
			if(material.HasProperty("_Decal"))
			{
				material.SetTexture("_Decal", tex);
			}
			if(material.HasProperty("_MainTex"))
			{
				material.SetTexture("_MainTex", null);
			}
			if(material.HasProperty("_MaskTex"))
			{
				material.SetTexture("_MaskTex", null);
			}
			if(material.HasProperty("_OutlineColor"))
			{
				material.SetColor("_OutlineColor", new Color(0f, 0f, 0f, 0f));
			}
		}
		
		DestroyMaterial.Add(go, string.Empty);
	}

	void SetPlayerAlpha(GameObject go)
	{
		string shader = "DC/Alpha/AlphaUnlit";
		
		if(!Utility.HasShader(go, shader))
			return;
		
		Material[] materials = go.renderer.materials;
		
		foreach(var material in materials)
		{
			if(null == material || material.shader.name != shader)
				continue;
			
			if(material.HasProperty("_DefaultAlpha"))
			{
				material.SetFloat("_DefaultAlpha", 0f);
			}
		}
	}

}
}
