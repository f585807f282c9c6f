/*
 * Floating icon and name tag above each PvP rival. The first instance to wake in PvP becomes the
 * template held in dummyPrefab, and Create clones it under the same parent and opens the clone for
 * a rival. Open sets the name and starts an async character texture load. OnLoadIcon shows the
 * icon, then requests a Facebook picture when the rival has a Facebook ID; that picture replaces
 * the texture when its event arrives. Update tracks the rival on screen and fades the icon with
 * distance.
 */
using UnityEngine;
using System;

using RALNEZO;

namespace RALNEZO
{
	public class UIIngameRivalIcon:MonoBehaviour, EventManager.IHandler
	{
		public UITexture charIcon;
		public UILabel label;


		/* private */private static GameObject dummyPrefab;
		/* private */private Rival rival;
		/* private */private bool activated;
		/* private */private AssetRequest assetRequest = AssetRequest.Create();
		public static void Create(Rival rival)
		{
			// With no template (outside PvP, or before one has woken), no icon is made.
			if(null == dummyPrefab ) {
				return;
			}

			var obj = NGUITools.AddChild(dummyPrefab.transform.parent.gameObject, dummyPrefab);
			var self = obj.GetComponent<UIIngameRivalIcon>();
			self.Open(rival);
		}

		private void Awake()
		{
			// Outside PvP the object removes itself, so dummyPrefab stays null and Create does
			// nothing.
			if (Define.IngameType.PvpMode != MonoSingletonUndyingPassive<IngameAttb>.INST.Type)
			{
				Destroy(this.gameObject);
				return;
			}
			Evaluation.ASSERT(charIcon);
			Evaluation.ASSERT(label);
			// Only non-template instances register for RivalDropped.
			if(null == dummyPrefab) {
				dummyPrefab = this.gameObject;
			}
			else {
				RivalDropped.Register(this);
			}
			// activated is false on a new instance, so it stays hidden until a texture loads and
			// sets it.
			this.gameObject.SetActive(activated);
			charIcon.gameObject.SetActive(false);
			label.gameObject.SetActive(false);
		}

		private void OnDestroy()
		{
			RivalDropped.Unregister(this);
			FacebookPictureLoaded.Unregister(this);
			dummyPrefab = null;
		}

		//UI 위치 갱신..
		private void Update()
		{

			// The icon removes itself once its rival reference compares equal to null.
			if (null == rival) {
				Destroy(this.gameObject);
				return;
			}

			Vector3 rvPos = rival.transform.position;
			rvPos.y += rival.stock.bounds.max.y + 0.5f;

			int maxDist = 50;
			int minDist = 1;
			float minAlpha = 0f;
			float dist = (rvPos - Camera.main.transform.position).magnitude;
			// Alpha falls linearly from 1 at a distance of 1 to 0 at a distance of 50 from the
			// main camera. At 25.5 units, ap is 1 - 24.5/49 = 0.5; values outside 0 to 1 are
			// clamped.
			float ap = 1f - (dist - minDist) / (maxDist - minDist);
			ap = Mathf.Clamp(ap, minAlpha, 1f);

			charIcon.alpha = ap;
			label.alpha = ap;

			//UPDATE POS
			rvPos = Camera.main.WorldToViewportPoint (rvPos);

			// A viewport z of 0 or less means the point is behind the camera, so the icon and name
			// hide even when their flags are on.
			if( BinaryProperty.GetBool("PVP.ShowCharIcon") == true && 0.0f < rvPos.z )
				charIcon.gameObject.SetActive(true);
			else
				charIcon.gameObject.SetActive(false);



			if( BinaryProperty.GetBool("PVP.ShowName") == true && 0.0f < rvPos.z )
				label.gameObject.SetActive(true);
			else
				label.gameObject.SetActive(false);

			// Depth is dropped so the point maps onto the UI camera's plane.
			rvPos.z = 0;

			transform.position = UICamera.mainCamera.ViewportToWorldPoint(rvPos);

			// Scale follows alpha, so distant icons shrink as they fade.
			transform.localScale = new Vector3(ap,ap,ap);
		}

		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is FacebookPictureLoaded)
			{
				var evt = iEvent as FacebookPictureLoaded;
				string fbID = Utility.GetFacebookID(rival.Account);

				// Pictures for other accounts are ignored by matching the event ID against this
				// rival's Facebook ID.
				if( false == string.IsNullOrEmpty(fbID) && evt.id == fbID )
					OnLoadFBPicture(evt.texture);
			}
			else if( iEvent is RivalDropped )
			{
				var evt = iEvent as RivalDropped;

				// Hides this icon only when the dropped rival is its own.
				if( evt.stock == rival.stock )
				{
					this.gameObject.SetActive(false);
				}
			}
		}

		private void Open(Rival _rival)
		{
			if(null == _rival ) {
				UnityEngine.Object.Destroy(this.gameObject);
				return;
			}
			rival = _rival;
			label.text = rival.Account.stock.nickName;

			var f = RALNEZO.Content.Flyweight.Character.Extract(rival.Account);

			if(null == f ) {
				UnityEngine.Object.Destroy(this.gameObject);
				return;
			}
			// The key is built from the character's Image name, and the result arrives in
			// OnLoadIcon.
			var key = string.Format("Texture/CharacterF/{0}.png", f.Image);
			assetRequest.AsyncLoadAsset("CharacterF", key , OnLoadIcon);



		}

		private void OnLoadIcon(ref AssetRequest request)
		{
			Texture tex = (request.Asset as Texture);
			if(null == tex ) {
				Dev.Log.Error("[DC] Cannot find friend character icon.");
			}
			else {
				activated = true;
				this.gameObject.SetActive (true);
				charIcon.mainTexture = tex;
			}


			string fbID = Utility.GetFacebookID (rival.Account);

			// The Facebook listener is registered only after the icon request completes, and only
			// for rivals with a Facebook ID.
			if (false == string.IsNullOrEmpty (fbID)) {
				FacebookPictureLoaded.Register (this);
				MonoSingletonUndyingPassive<FacebookHelper>.INST.LoadPicture (fbID);
			}
		}

		private void OnLoadFBPicture(Texture tex)
		{
			if(null == tex ) {
				Dev.Log.Error("[DC] Cannot load friend facebook picture.");
			}
			else {
				activated = true;
				this.gameObject.SetActive (true);
				charIcon.mainTexture = tex;
			}
		}
	}
}
