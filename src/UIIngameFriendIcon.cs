/*
 * Shows the race buddy's icon above the buddy's car once the buddy is called, fading and shrinking
 * it with distance from the main camera. Start destroys the object when there is no buddy;
 * otherwise it hides the object and waits for CallRaceBuddy. Open then loads the character icon,
 * and OnLoadIcon requests the buddy's Facebook picture, which replaces the icon when the matching
 * FacebookPictureLoaded event arrives. Update positions the icon every frame and destroys the
 * object once Friend.Inst is gone.
 */
using UnityEngine;

namespace RALNEZO {
public class UIIngameFriendIcon : MonoBehaviour, EventManager.IHandler
{
	// ----------------------------------------
	// Iterator
	// ----------------------------------------
	// ----------------------------------------
	// Type Definition
	// ----------------------------------------
	// ----------------------------------------
	// Public Variable
	// ----------------------------------------
	public UITexture charIcon;

	// ----------------------------------------
	// Protected & Private Variable
	// ----------------------------------------
	AssetRequest assetRequest = AssetRequest.Create();

	// ----------------------------------------
	// Event Handler
	// ----------------------------------------
	#region Event Handler
	void Awake()
	{

	}

	void Start()
	{
		if(IngameAttb.INST.RaceBuddy == 0)
		{
			Destroy(gameObject);
			return;
		}
			
		CallRaceBuddy.Register(this);
		// Hidden until a texture finishes loading; Update does not run while the object is
		// inactive.
		gameObject.SetActive(false);
		charIcon.gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		CallRaceBuddy.Unregister(this);
		FacebookPictureLoaded.Unregister(this);
	}

	void Update()
	{
		if(null == Friend.Inst)
		{
			Destroy(gameObject);
			return;
		}

		Vector3 pos = Friend.Inst.transform.position;
		// Raises the anchor point by the max y of the buddy's bounds plus 0.5.
		pos.y += Friend.Inst.stock.bounds.max.y + 0.5f;

		int distMin = 1;
		int distMax = 50;
		float alphaMin = 0.0f;
		Vector3 dist = pos - Camera.main.transform.position;
		float mag = dist.magnitude;
		// Alpha falls linearly from 1 at distance 1 to 0 at distance 50. At 25.5 units it is 1 -
		// 24.5/49 = 0.5, and beyond 50 it is clamped to 0.
		float alpha = 1.0f - (mag - distMin) / (distMax - distMin);
		alpha = Mathf.Clamp(alpha, alphaMin, 1.0f);

		charIcon.alpha = alpha;

		pos = Camera.main.WorldToViewportPoint(pos);
		// A point behind the camera has a negative viewport z, so the icon is hidden in that case.
		charIcon.gameObject.SetActive(0.0f < pos.z);
		
		pos.z = 0.0f;
		// Viewport x and y are kept with z set to 0, so the widget is placed through the NGUI
		// camera.
		transform.position = UICamera.mainCamera.ViewportToWorldPoint(pos);

		// Scale uses the same alpha, so a distant icon shrinks as it fades.
		transform.localScale = new Vector3(alpha, alpha, alpha);
	}
	#endregion
	
	// ----------------------------------------
	// IEventHandler implements
	// ----------------------------------------
	#region IEventHandler implements
	public void OnEvent(IEvent iEvent)
	{
		if(iEvent is CallRaceBuddy)
		{
			Open();
			return;
		}
		else if(iEvent is FacebookPictureLoaded)
		{
			FacebookPictureLoaded fbPicEvent = iEvent as FacebookPictureLoaded;
			string fbID = Utility.GetFacebookID(Friend.Inst.FriendAccount); 
			if(!string.IsNullOrEmpty(fbID))
			{
				// Only the picture for this buddy's Facebook id is used; loads for other ids are
				// ignored.
				if(fbPicEvent.id == fbID)
					OnLoadFBPicture(fbPicEvent.texture);
			}
		}
	}
	#endregion
	
	// ----------------------------------------
	// aux function
	// ----------------------------------------
	#region aux function
	void Open()
	{
		if(null == Friend.Inst)
		{
			Destroy(gameObject);
			return;
		}

		Content.Flyweight.Character fc = Content.Flyweight.Character.Extract(Friend.Inst.FriendAccount);
		if(null == fc)
		{
			Destroy(gameObject);
			return;
		}

		string path = string.Format("Texture/CharacterF/{0}.png", fc.Image);
		assetRequest.AsyncLoadAsset("CharacterF", path, OnLoadIcon);
	}

	void OnLoadIcon(ref AssetRequest request)
	{
		Texture tex = (request.Asset as Texture);
		if(null == tex)
			Dev.Log.Error("[RALNEZO] Cannot find friend character icon.");
		else
		{
			// The object is shown only once a texture arrives; a failed icon load logs an error
			// and leaves it as it was.
			gameObject.SetActive(true);
			charIcon.mainTexture = tex;
		}

		string fbID = Utility.GetFacebookID(Friend.Inst.FriendAccount);
		if(!string.IsNullOrEmpty(fbID))
		{
			// Registered only when the buddy has a Facebook id; OnDestroy unregisters in either
			// case.
			FacebookPictureLoaded.Register(this);
			FacebookHelper.INST.LoadPicture(fbID);
		}
	}

	void OnLoadFBPicture(Texture tex)
	{
		if(null == tex)
			Dev.Log.Error("[RALNEZO] Cannot load friend facebook picture.");
		else
		{
			gameObject.SetActive(true);
			charIcon.mainTexture = tex;
		}
	}
	#endregion
}
} // namespace RALNEZO
