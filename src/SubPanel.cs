/*
 * Base class for sub-panels that hands the screen from one panel to the next through three static
 * slots. OnLoad makes a newly loaded panel Pending and hidden below the others, or destroys it if
 * another is already pending. Its Start then moves Current to Closing and Pending to Current, and
 * announces the panel with an OnStartSubPanel event. Show closes the old panel, clears Pending and
 * raises the new one. Derived classes hook in through the underscored virtual methods.
 */
using System;
using System.Collections.Generic;

namespace RALNEZO
{
	public class SubPanel : UnityEngine.MonoBehaviour
	{
		public static SubPanel Current { get; private set; }
		public static SubPanel Pending { get; private set; }
		public static SubPanel Closing { get; private set; }
		public UIKey UIKey { get; set; }
		public int ExtraData { get; set; }
		public bool IsVisible { get; private set; }
		
		protected struct DepthStock
		{
			public UIPanel panel;
			public int originDepth;
			
			public DepthStock(UIPanel p, int depth)
			{
				panel = p;
				originDepth = depth;
			}
		}
		
		/// <summary>
		/// collectDone makes panel collection run once. panels keeps each UIPanel with the depth it
		/// had when first found, so offsets never accumulate.
		/// </summary>
		protected bool collectDone = false;
		protected List<DepthStock> panels = new List<DepthStock>();
		
		private void Awake()
		{
			_Awake();
		}

		private void OnEnable()
		{
			_OnEnable();
		}
		
		private void OnDisable()
		{
			_OnDisable();
		}
		
		private void OnDestroy()
		{
			_OnDestroy();
		}
		
		protected virtual void _OnDestroy()
		{
		}
		
		protected virtual void _Awake()
		{
		}

		protected virtual void _Start()
		{
		}
		
		//
		// CurrentDirector에 의한 오브젝트가 On 되었다는 시그널
		//
		private void Start()
		{
			Closing = Current;
			Current = Pending;

			OnStartSubPanel cmd = OnStartSubPanel.Instance();
			cmd.go = this.gameObject;
			cmd.key = this.UIKey;
			cmd.Execute();

			UpdateRenderTexture();
			_Start();
		}
		
		public virtual void UpdateRenderTexture()
		{
		}
		
		//
		// Close a previous sub-panel
		//
		public void Show()
		{
			if(null != Closing) {
				Closing.Close();
				Closing = null;
			}

			Pending = null;
			SetDepth(5);
			_Show();
		}
		
		public void Close()
		{
			// Deactivating first runs OnDisable and _OnDisable before _Close and the deferred
			// Destroy.
			gameObject.SetActive(false);
			_Close();
			Destroy(gameObject);
		}

		public static bool OnLoad(UnityEngine.GameObject go, UIKey key, int extraData)
		{
			if(null == go)
			{
				return true;
			}

			SubPanel subpanel = go.GetComponent<SubPanel>();
			if(null == subpanel)
			{
				return false;
			}

			if(null == Pending)
			{
				subpanel.UIKey = key;
				subpanel.ExtraData = extraData;
				// An offset of -5 pushes each child panel below its original depth and marks the
				// panel not visible until Show applies +5.
				subpanel.SetDepth(-5);
				Pending = subpanel;
			}
			else
			{
				subpanel.enabled = false;
				go.SetActive(false);
				UnityEngine.Object.Destroy(go);
			}
			return true;
		}

		public static bool CompareCurrent(UIKey key)
		{
			if(null == Current) {
				return false;
			}
			
			if(false == Current.UIKey.Equals(key)) {
				return false;
			}
			
			return true;
		}

		protected virtual void CollectAllPanel()
		{
			if(collectDone) {
				return;
			}
			
			LinkedList<UIPanel> childPanel = new LinkedList<UIPanel>();
			Utility.CollectPanel(this.gameObject, ref childPanel);
			
			panels.Clear();
			
			if(0 != childPanel.Count) {
				foreach(UIPanel o in childPanel) {
					DepthStock s = new DepthStock(o, o.depth);
					panels.Add(s);
				}
			}
			
			collectDone = true;
		}
		
		public virtual void SetDepth(int depth)
		{
			if(0 == panels.Count) {
				CollectAllPanel();
			}
			
			// Zero counts as visible. With a panel first at depth 10, SetDepth(-5) gives 5 and
			// SetDepth(5) gives 15.
			IsVisible = 0 > depth ? false : true;
			foreach(DepthStock o in panels) {
				o.panel.depth = o.originDepth + depth;
			}
		}

		protected virtual void _OnEnable()
		{
		}
		
		protected virtual void _OnDisable()
		{
		}
		
		protected virtual void _Show()
		{
		}
		
		protected virtual void _Close()
		{
		}
	}

}
