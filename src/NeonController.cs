/*
 * Shows a flat, tinted neon quad under a vehicle. The quad is found at dm/items/neon, on this
 * object at Awake in the lobby, or else under the Body's first child when a ChangeCarBody event
 * names this object. Its texture is loaded asynchronously into a static field shared by all
 * instances, and its color comes from Open or from CarLight decoration events that match this
 * vehicle's GID. Each physics step the quad is put on the ground at y 0 beneath the body and laid
 * flat with the body's yaw.
 */
using UnityEngine;
using DC.Dev;
using RALNEZO.Content.Flyweight;

namespace RALNEZO
{
	public class NeonController : MonoBehaviour, EventManager.IHandler
	{
		/// <summary>
		/// Shared by all instances; each instance that finds it null starts its own load and the
		/// callback overwrites it, while later instances apply it at once.
		/// </summary>
		static Texture2D neonTexture = null;

		AssetRequest assetRequest = AssetRequest.Create();

		Transform neon;
		Transform geom;
		Renderer neonRender;
		long vehicleGID;

		Texture2D externalNeonTexture;
		
		Color color = Consts.invisible;

		public void Open(long gid)
		{
			this.vehicleGID = gid;
		}

		public void Open(long gid, Color col)
		{
			this.vehicleGID = gid;
			this.color = col;

			// If the quad or the texture is not ready yet, the color is kept and applied when
			// GetNeonAndRenderer or the load callback runs.
			if ( null != neonRender && null != neonTexture)
			{
				SetTexture();
			}
		}

		void Awake()
		{
			if (LoadingCon.currentScene == Define.Scene.Lobby)
			{
				GetNeonAndRenderer(this.transform);
			}

			ChangeCarBody.Register(this);
			SetDecorationEvent.Register(this);
		}

		void FixedUpdate()
		{
			CalcNeonPosition();
		}

		void OnDestroy()
		{
			// Cancels any texture load still pending for this component.
			assetRequest.Cancel();
			if (null != externalNeonTexture)
			{
				Object.Destroy(externalNeonTexture);
			}

			ChangeCarBody.Unregister(this);
			SetDecorationEvent.Unregister(this);
			neon = null;
			geom = null;
			neonRender = null;
		}

		public void OnEvent(IEvent iEvent)
		{
			if (typeof(ChangeCarBody) == iEvent.GetType())
			{
				ChangeCarBody evt = (iEvent as ChangeCarBody);

				GameObject target = (null != evt.gameObjRef) ? evt.gameObjRef.Target as GameObject : null;
				if (null == target || target.GetInstanceID() != this.gameObject.GetInstanceID())
				{
					return;
				}

				geom = evt.geomTxRef.Target as Transform;

				Transform body = geom.Find("Body");
				Evaluation.ASSERT(body);

				GetNeonAndRenderer(body.GetChild(0));
			}
			else if (typeof(SetDecorationEvent) == iEvent.GetType())
			{
				// A GID of 0 means Open has not run, so no decoration event applies yet.
				if (0 == vehicleGID)
				{
					return;
				}

				SetDecorationEvent evt = (iEvent as SetDecorationEvent);
				if (evt.action != Define.SetDecorationAction.CarLight)
				{
					return;
				}

				if (evt.vehicleGID == vehicleGID)
				{
					SetColor(evt.attribLight);
				}
				else if(0 == evt.vehicleGID)
				{
					// An event with GID 0 resets the neon of every listening vehicle to the
					// invisible color.
					SetColor(null);
				}
			}
		}

		void GetNeonAndRenderer(Transform vehicle)
		{
			string neonPath = "dm/items/neon";
			neon = vehicle.Find(neonPath);
			if (null == neon)
			{
				Dev.Log.Warning("[DC] Cannot find neon dummy. obj [" + gameObject.name + "]");
				return;
			}

			neonRender = neon.GetComponent<Renderer>();
			Evaluation.ASSERT(neonRender);
			MaterialHelper.Get(neonRender).color = color;

			if (null == neonTexture)
			{
				string bundleName = "System";
				string assetName = "System/Common/ETC/Neon.bmp";
				assetRequest.AsyncLoadAsset(bundleName, assetName, OnNeonTexLoaded);
			}
			else
			{
				SetTexture();
			}
		}

		void OnNeonTexLoaded(ref AssetRequest request)
		{
			Evaluation.ASSERT(request.Asset);
			neonTexture = request.Asset as Texture2D;

			SetTexture();
		}

		void SetTexture()
		{
			Evaluation.ASSERT(neonTexture);
			Evaluation.ASSERT(neonRender);

			Material mat = MaterialHelper.Get(neonRender);
			mat.mainTexture = neonTexture;
			mat.color = color;
		}

		void SetColor(ItemAttrib.Light attribLight)
		{
			if ( null == neon || null == neonRender)
			{
				return;
			}

			color = null == attribLight ? Consts.invisible : attribLight.color;
			MaterialHelper.Get(neonRender).color = color;
		}

		void CalcNeonPosition()
		{
			// geom is only set by a ChangeCarBody event, so a neon found in the lobby at Awake is
			// not moved until one arrives.
			if(null == neon || null == geom)
			{
				return;
			}

			Vector3 newPos = geom.position;
			newPos.y = 0.0f;
			neon.position = newPos;

			float deg = geom.rotation.eulerAngles.y;
			neon.rotation = Quaternion.Euler(90.0f, deg, 0.0f);
		}

		public void SetNeoneActive(bool isActive)
		{
			if (null == neon)
			{
				return;
			}

			neon.gameObject.SetActive(isActive);
		}
	}
}
