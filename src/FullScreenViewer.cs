/*
 * Full-screen dialog that shows either a vehicle rendered into a texture or a large character
 * image. The static Inst lets other code check whether it is showing or force it closed. Open
 * chooses the mode from the content and raises the content panel and close panel above the dialog
 * panel. While open, it resizes the character texture on FullScreenEvent zoom messages. Hiding
 * runs both close paths, and destroying clears Inst.
 */
using System;

using UnityEngine;

using L = DataBinder.LO.Q;

using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance;
using Character = RALNEZO.Content.Flyweight.Character;

namespace RALNEZO
{
    public class FullScreenViewer : DCDialog, EventManager.IHandler
    {
    	/// <summary>
    	/// Set in _Awake and cleared in _OnDestroy; the assert in _Awake expects only one viewer at
    	/// a time.
    	/// </summary>
    	public static FullScreenViewer	Inst = null;

		public static void Create(IContent iContent)
		{
        	// Creation goes through the prefab loader, which receives the content to open.
        	PopupPrefabLoader.INST.OpenFullScreenViewer(iContent);
    	}
    	
		public static bool IsEnable()
		{
			if (null == Inst) {
				return false;
			}
			return true;
		}

		public static void ForceClose()
		{
			if (null == Inst) {
				return;
			}
			
			Inst.Close();
		}
	
    	public UIPanel	charPanel;
    	public UIWidget	charDisplay;
    	public UITexture	charUITexture;
    	
		public UITexture		vehicleDisplay;
    	private UIPanel			closePanel;
		/// <summary>
		/// Captured in _Start from the texture's designed size. Zoom clamps between one and two
		/// times this size, and CharacterClose restores it.
		/// </summary>
		private Vector2			initialCharSize = Vector2.one;

		/// <summary>
		/// A single request object is reused for every character image load.
		/// </summary>
		private AssetRequest	assetRequest = AssetRequest.Create();

		protected override void _Awake()
		{
			Evaluation.ASSERT(null == Inst);
			Inst = this;

			Evaluation.ASSERT(charPanel);
			Evaluation.ASSERT(charDisplay);
			Evaluation.ASSERT(vehicleDisplay);
			FullScreenEvent.Register(this);
		}
		
		protected override void _Start()
		{
			// closeButton is a base-class member; its panel depth is raised on open and pushed to
			// -5 on hide.
			closePanel = closeButton.GetComponent<UIPanel>();
			Evaluation.ASSERT(closePanel);
			
			initialCharSize.x	= charUITexture.width;
			initialCharSize.y	= charUITexture.height;
		}

		protected override void _OnDestroy()
		{
			FullScreenEvent.Unregister(this);
			Inst = null;
			charPanel		= null;
			charDisplay		= null;
			
			Utility.ReleaseInnerTexture(vehicleDisplay, name);
			vehicleDisplay	= null;
			charUITexture	= null;
		}
		
		public void OnEvent(IEvent iEvent){
            Type type = iEvent.GetType();
            if (typeof(FullScreenEvent) != type) {
                return;
            }
            
            FullScreenEvent castEvenet = iEvent as FullScreenEvent;
            if (Define.FullScreenAction.CharacterTouchScreen == castEvenet.action) {
            	float  actualLimit = 2.0f;
            	// Zoom multiplies the current size rather than the initial one, so factors
            	// compound across drag events. For example, width 400 with factor 1.2 becomes 480,
            	// and another 1.2 gives 576, always clamped to the range 400 to 800.
            	float  actualZoomW = charUITexture.width  * castEvenet.zoomScale;
            	float  actualZoomH = charUITexture.height * castEvenet.zoomScale;
            	actualZoomW		= Mathf.Clamp(actualZoomW, initialCharSize.x, initialCharSize.x * actualLimit);
            	actualZoomH		= Mathf.Clamp(actualZoomH, initialCharSize.y, initialCharSize.y * actualLimit);
            	
            	// The cast to int truncates, dropping the fraction at each step.
            	charUITexture.width		= (int)actualZoomW;
            	charUITexture.height	= (int)actualZoomH;
            }
		}
		
        //-----------------------------------------------------------------------------------------
        public new void Open(IContent iContent)
        {
			// If the content yields both a vehicle and a character, the vehicle wins; content that
			// yields neither leaves the dialog unopened.
			Content.Flyweight.Vehicle car        = Content.Flyweight.Vehicle.Extract(iContent);
			Character character = Character.Extract(iContent);
			
			if (null != car) {
            	base.Open();
				// The close panel sits two above the dialog panel, which keeps it above the
				// character panel at one above.
				closePanel.depth = Panel.depth+2;
            	VehicleOpen();
			} else
			if (null != character) {
            	base.Open();
				closePanel.depth = Panel.depth+2;
				CharacterOpen(iContent);
			}
        }
        
        private void VehicleOpen()
        {
        	// The vehicle shown comes from ViewCar.Inst.viewingFly, not from the content passed to
        	// Open. When nothing is being viewed, the vehicle display stays inactive.
        	if (null == ViewCar.Inst.viewingFly) {
        		return;
        	}
        	vehicleDisplay.gameObject.SetActive(true);

    		Update3DView _action    = Update3DView.Instance();
    		_action.uiTexture = vehicleDisplay;
    		// Requests continuous full-screen rendering into vehicleDisplay, tagged with this
    		// class's name as the user.
    		_action.once      = false;
    		_action.fullscreen= true;
    		_action.user      = GetType().ToString();
    		_action.Execute();

    		FullScreenEvent msg = FullScreenEvent.Instance();
    		msg.action			= Define.FullScreenAction.CarPanelOpen;
    		msg.Execute();
        }
        
        private void VehicleClose()
        {
    		// CarPanelClose is sent before the texture is released. GarageCar answers it by
    		// rendering back into its own texture while its panel is open.
    		FullScreenEvent msg = FullScreenEvent.Instance();
    		msg.action = Define.FullScreenAction.CarPanelClose;
    		msg.Execute();
    		
        	Utility.ReleaseInnerTexture(vehicleDisplay, name);
	     	vehicleDisplay.mainTexture = null;
        	vehicleDisplay.gameObject.SetActive(false);
        }
        
        private void CharacterOpen(IContent iContetnt)
        {
        	charPanel.depth = Panel.depth + 1;
        	charPanel.gameObject.SetActive(true);
			
			Character characterFly = Character.Extract(iContetnt);
			
			// The path is built from the character's Image field, and the load finishes in
			// OnLoadTexture.
			string requestAssetPath = string.Format("Texture/CharacterL/{0}.png", characterFly.Image);
			
			assetRequest.AsyncLoadAsset("CharacterL", requestAssetPath, OnLoadTexture);
        }

        private void OnLoadTexture(ref AssetRequest request)
        {
			Texture2D	 texture	 = request.Asset as Texture2D;
			if (null == texture) {
				Dev.Log.Error("[DC] Cannot find Texture. : " + request.Path);
			} else{
				// _OnDestroy nulls charUITexture, so a load that finishes after the dialog is gone
				// is dropped here.
				if (null != charUITexture) {
					charUITexture.mainTexture = texture;
				}
			}
        }
        
        private void CharacterClose()
        {
        	if (null == charUITexture) {
        		return;
        	}
			charUITexture.mainTexture = null;
			charUITexture.width		= (int)initialCharSize.x;
			charUITexture.height	= (int)initialCharSize.y;
			
        	// The panel is sprung back to position zero, then pushed to depth -5 and hidden.
        	SpringPanel.Begin(charPanel.gameObject, Vector3.zero, 10.0f);
        	charPanel.depth = -5;
        	charPanel.gameObject.SetActive(false);
        }
        //-----------------------------------------------------------------------------------------
        protected override void _Hide()
        {
        	// Both close paths run whichever mode was open, so a CarPanelClose event goes out even
        	// after a character view.
        	VehicleClose();
        	CharacterClose();
        	closePanel.depth = -5;
        }
        //-----------------------------------------------------------------------------------------
		protected override void _OnUserChoiced()
		{
			// A user choice destroys the whole dialog object.
			Destroy(gameObject);
		}
    }
}
