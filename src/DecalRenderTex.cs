/*
 * Turns decal requests raised as DecalInfoEvents into render textures, one request at a time.
 * OnEvent resolves each CreateDecal request to a vehicle's decal positions, reuses or allocates a
 * texture for the vehicle GID, and appends the request to a queue; ReleaseDecal frees that
 * texture. While no request is in flight, Update starts the asset load for the queue head. The
 * load callback places one child sprite per decal position. A coroutine then renders those sprites
 * through decalCam into the texture, raises DrawDecal with it, dequeues the head and destroys the
 * sprites.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RALNEZO
{
	public class DecalRenderTex : MonoBehaviour , EventManager.IHandler
	{
		/// <summary>
		/// These names index decalArea; SetDecalArea fills only slots 0 to 5 (Roof through All), so
		/// Area (6) has no rect there.
		/// </summary>
		public enum DecalArea
		{
			Roof,
			Left,
			Right,
			Bumper,
			Trunk,
			All,
			Area,
		}

		/// <summary>
		/// One queued request: the image name, where to place each copy, the content handed back
		/// with DrawDecal, and the target texture, which is shared with every other request for the
		/// same vehicle GID.
		/// </summary>
		private struct DecalStruct
		{
			public IContent iContent;
			public string decalID;
			public RALNEZO.Content.Flyweight.DecalInfo.DecalPos[] decalPos;
			public RenderTexture rt;
		}

		public GameObject prefabTex;
		public Camera decalCam;

		/// <summary>
		/// Set when Update starts a load and cleared when that request finishes or fails, so Update
		/// never starts a second load while one is in flight.
		/// </summary>
		private bool isCreateDecal = false;

		private DecalRect[] decalArea;
		/// <summary>
		/// Holds the sprites spawned for the request in flight, in the same order as its decalPos
		/// array, so index i of one matches index i of the other; it is rebuilt for each request
		/// and nulled when that request finishes.
		/// </summary>
		private List<GameObject> prefabList;
		/// <summary>
		/// Requests are served first in, first out; the head stays in the list while it is
		/// processed and is removed only when it finishes or its asset fails to load.
		/// </summary>
		private LinkedList<DecalStruct> decalList;
		/// <summary>
		/// Keyed by vehicle GID; each texture is released once, on ReleaseDecal (unless a queued
		/// request holds it) or in OnDestroy.
		/// </summary>
		private Dictionary<long, RenderTexture> decalInfoList;

		private AssetRequest assetRequest;

		void Awake()
		{
			DecalInfoEvent.Register (this);

			SetDecalArea ();

			decalList = new LinkedList<DecalStruct> ();
			decalInfoList = new Dictionary<long, RenderTexture>();

			isCreateDecal = false;
		}

		void OnDestroy()
		{
			DecalInfoEvent.Unregister (this);

			if (assetRequest != null)
			{
				assetRequest.Cancel();
			}

			if (null != prefabTex)
			{
				prefabTex = null;
			}
			
			if (null != decalCam)
			{
				decalCam = null;
			}

			StopCoroutine("RenderDecal");
			
			decalList.Clear ();
			decalList = null;
			
			if (null != prefabList)
			{
				prefabList.Clear ();
				prefabList = null;
			}

			// Every texture still mapped is released here, including those that Release kept
			// because a queued request referred to them.
			foreach (KeyValuePair<long, RenderTexture> data in decalInfoList)
			{
				Allocator.Release(data.Value);
			}

			decalInfoList.Clear();
		}
		
		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is DecalInfoEvent)
			{
				DecalInfoEvent realEvent = iEvent as DecalInfoEvent;
				
				switch (realEvent.action)
				{
				case Define.DecalInfoAction.CreateDecal:
					// Only the presence of the key matters; its value is not read.
					if (BinaryProperty.debugVars.ContainsKey("DontDrawDecal"))
					{
						return;
					}
					
					if (realEvent.iContent == null)
					{
						return;
					}
					
					RALNEZO.Content.Flyweight.Vehicle vehicle = ConvertVehicleFly(realEvent.iContent);
					if (vehicle == null)
					{
						return;
					}
					
					RALNEZO.Content.Flyweight.Vehicle recentVehicle;
					// Positions come from the pooled flyweight with the same ID; if the pool has
					// no entry, the request is dropped without being queued.
					if (RALNEZO.Content.Flyweight.Vehicle.POOL.Get(vehicle.ID, out recentVehicle))
					{
						DecalStruct newStruct = new DecalStruct();
						
						newStruct.decalPos = recentVehicle.DecalList[realEvent.decalID];
						newStruct.iContent = realEvent.iContent;
						newStruct.decalID = realEvent.decalID;
						// Two requests for the same GID get the same texture, so a later render
						// overwrites the earlier one.
						newStruct.rt = Create(realEvent.vehicleGID);
						
						decalList.AddLast(newStruct);
					}
					break;
					
				case Define.DecalInfoAction.ReleaseDecal:
					Release(realEvent.vehicleGID);
					break;
				}
			}
		}
		
		private RenderTexture Create(long vehicleGID)
		{
			// Returning the mapped texture keeps a GID from ever holding two allocations.
			if (decalInfoList.ContainsKey(vehicleGID))
			{
				return decalInfoList[vehicleGID];
			}

			// Each side is 512 pixels, which matches the 0 to 511 pixel coordinates used in the
			// decalArea table.
			RenderTexture rt = Allocator.RenderTexture(512, 512, 0, GetType().ToString(), RenderTextureFormat.ARGB32);
			decalInfoList.Add(vehicleGID, rt);
			return rt;
		}

		/// <summary>
		/// A texture that a queued request still holds stays mapped; OnDestroy releases it.
		/// </summary>
		private void Release(long vehicleGID)
		{
			// The check compares the mapped texture by reference with the texture of each queued
			// request, including the head that is currently rendering.
			if (decalInfoList.ContainsKey(vehicleGID) && !decalList.Any(d => d.rt == decalInfoList[vehicleGID]))
			{
				Allocator.Release(decalInfoList[vehicleGID]);
				decalInfoList.Remove(vehicleGID);
			}
		}

		private RALNEZO.Content.Flyweight.Vehicle ConvertVehicleFly(IContent content)
		{
			if (content == null)
			{
				Evaluation.ASSERT(content);
				return null;
			}
			
			RALNEZO.Content.Flyweight.Vehicle vehicle = null;
			
			if (content is RALNEZO.Content.Flyweight.Vehicle)
			{
				vehicle = content as RALNEZO.Content.Flyweight.Vehicle;
			}
			else if (content is RALNEZO.Content.Instance.Vehicle)
			{
				RALNEZO.Content.Instance.Vehicle instanceVehicle = content as RALNEZO.Content.Instance.Vehicle;
				// An instance vehicle is reduced to the flyweight of its stock, so both kinds
				// reach the same pool lookup; any other IContent yields null and OnEvent drops the
				// request.
				vehicle = instanceVehicle.stock.flyweight;
			}
			
			return vehicle;
		}
		
		void Update()
		{
			if (decalList == null)
			{
				return;
			}
			
			if (decalList.Count == 0 || isCreateDecal)
			{
				return;
			}

			isCreateDecal = true;

			DecalStruct decalInfo = decalList.First.Value;
			// The path depends only on decalID, so requests with the same decalID load the same
			// asset.
			string strPath = string.Format("Vehicle/Player/Common/Raw/Textures/{0}.bmp", decalInfo.decalID);

			assetRequest = AssetRequest.Create();
			// The callback is the RenderDecal overload that takes a ref AssetRequest.
			assetRequest.AsyncLoadAsset("Player", strPath, RenderDecal);
		}

		/// <summary>
		/// If the asset fails to load, the queue head is dropped and the next request may start.
		/// </summary>
		private void RenderDecal(ref AssetRequest request)
		{
			if (null == request.Asset)
			{
				Dev.Log.Error ("[DC] failed to find decal texture");
				isCreateDecal = false;
				decalList.RemoveFirst();
				return;
			}

			Texture decalTex = request.Asset as Texture;
			DecalStruct decalInfo = decalList.First.Value;

			prefabList = new List<GameObject>();
			
			for (int i = 0; i < decalInfo.decalPos.Length; ++i)
			{
				// Each clone of prefabTex becomes a child of this object, which is how
				// DestroyDecal finds and removes it later.
				prefabList.Add(NGUITools.AddChild(gameObject, prefabTex));
				RenderDecal(decalInfo.decalPos[i], i, decalTex);
			}

			StartCoroutine(RenderDecal(decalInfo, decalInfo.rt));
		}
		
		IEnumerator RenderDecal(DecalStruct decalInfo, RenderTexture rt)
		{
			IContent iContent = decalInfo.iContent;
			
			// The camera is active only while a request renders, and it is switched off again
			// after DrawDecal.
			decalCam.gameObject.SetActive(true);
			
			rt.name = decalInfo.decalID;
			rt.wrapMode = TextureWrapMode.Clamp;
			rt.filterMode = FilterMode.Bilinear;
			rt.useMipMap = false;
			
			rt.Create();
			
			decalCam.targetTexture = rt;
			// Render draws into rt once, right away; DrawDecal is raised two frames later.
			decalCam.Render();

			yield return null;
			yield return null;


			DecalInfoEvent evt = DecalInfoEvent.Instance();
			evt.action = Define.DecalInfoAction.DrawDecal;
			evt.decalRenTex = rt;
			evt.iContent = iContent;
			evt.Execute();
			
			yield return null;
			
			decalCam.gameObject.SetActive(false);
			
			prefabList.Clear();
			prefabList = null;
			
			isCreateDecal = false;
			// The head is removed only at this point, so while the coroutine runs, Release still
			// sees its texture as held and keeps it.
			decalList.RemoveFirst();

			DestroyDecal();
		}

		private void DestroyDecal()
		{
			// Destroy is deferred to the end of the frame, so children can be destroyed while the
			// transform is being iterated.
			if(0 < gameObject.transform.childCount)
			{
				foreach(Transform child in gameObject.transform)
				{
					Destroy(child.gameObject);
				}
			}
		}
		
		private void RenderDecal(RALNEZO.Content.Flyweight.DecalInfo.DecalPos decalPos, int num, Texture decalTex)
		{
			DecalRect decal = new DecalRect ();
			// Roof (68, 436, 149, 362) gives left 68/511≈0.133 and right 436/511≈0.853. Top and
			// bottom are rows counted from the top, flipped here to (511−149)/511≈0.708 and
			// (511−362)/511≈0.292.
			decal.decalLeft = decalArea [decalPos.decalPart].decalLeft / 511.0f;
			decal.decalTop = (511 - decalArea [decalPos.decalPart].decalTop) / 511.0f;
			decal.decalRight = decalArea [decalPos.decalPart].decalRight / 511.0f;
			decal.decalBottom = (511 - decalArea [decalPos.decalPart].decalBottom) / 511.0f;
			
			float decalLeft = decal.decalLeft;
			// For Roof, the top goes back to 149/511≈0.292, the width is ≈0.720 and the height
			// ≈0.417. The viewport comes out as (0.493, 0.5), which is the area's centre with y
			// measured from the bottom.
			float decalTop = 1 - decal.decalTop;
			float decalWidth = decal.decalRight - decal.decalLeft;
			float decalHeight = decal.decalTop - decal.decalBottom;
			
			GameObject prefab = prefabList [num];
			DecalPosition decalUtility = prefab.GetComponent<DecalPosition>();

			decalUtility.scale = new Vector2 (decalPos.scale.x, decalPos.scale.y);
			decalUtility.viewport = new Vector2 ((decalWidth * 0.5f) + decalLeft, 1 - ((decalHeight * 0.5f) + decalTop));

			// These are pixel sizes: Roof gives 368 by 213.
			float width = decalArea [decalPos.decalPart].decalRight - decalArea [decalPos.decalPart].decalLeft;
			float height = decalArea [decalPos.decalPart].decalBottom - decalArea [decalPos.decalPart].decalTop;

			// A translate of 0.5 keeps the decal at the area centre; 0 or 1 shifts it by half the
			// area, so for Roof an x of 0 gives −184.
			decalUtility.translate = new Vector2 ((decalPos.translate.x - 0.5f) * width, (decalPos.translate.y - 0.5f) * height);
			decalUtility.rotate = decalPos.rotation;


			// Only an exact 1 counts as flipped; any other value, such as 0.999, gives 0.
			float flip_x = decalPos.flip.x == 1f ? 1f : 0f;
			float flip_y = decalPos.flip.y == 1f ? 1f : 0f;
			decalUtility.flip = new Vector2 (flip_x, flip_y);
			decalUtility.InitPos ();

			UITexture prefab_texture = prefab.GetComponent<UITexture> ();
			prefab_texture.mainTexture = decalTex;

			prefab.SetActive (true);
		}
		
		private void SetDecalArea()
		{
			decalArea = new DecalRect[6];
			
			// Rects are in pixels of the 512 texture, with top and bottom in rows from the top.
			// Rows 149 to 362 are split by column into Bumper (0–67), Roof (68–436) and Trunk
			// (437–511). Right covers rows 0 to 148 and Left covers rows 363 to 511, each at full
			// width.
			decalArea[(int)DecalArea.Roof] = new DecalRect(68, 436, 149, 362);
			decalArea[(int)DecalArea.Left] = new DecalRect(0, 511, 363, 511);
			decalArea[(int)DecalArea.Right] = new DecalRect(0, 511, 0, 148);
			decalArea[(int)DecalArea.Bumper] = new DecalRect(0, 67, 149, 362);
			decalArea[(int)DecalArea.Trunk] = new DecalRect(437, 511, 149, 362);
			decalArea[(int)DecalArea.All] = new DecalRect(0, 511, 0, 511);
		}
	}
	
	public class DecalRect
	{
		public float decalLeft;
		public float decalRight;
		public float decalTop;
		public float decalBottom;
		
		public DecalRect()
		{
		}
		
		/// <summary>
		/// The arguments come in the order left, right, top, bottom, not left, top, right, bottom.
		/// </summary>
		public DecalRect(float left, float right, float top, float bottom)
		{
			this.decalLeft = left;
			this.decalRight = right;
			this.decalTop = top;
			this.decalBottom = bottom;
		}
	}
}
