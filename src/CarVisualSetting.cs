/*
 * Scene singleton holding one set of visual settings for each car category. OnCreation applies
 * them to a new car: it sets the car's layer by type, then sets shadow flags and an outline width
 * on every renderer collected under it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RALNEZO
{
	public class CarVisualSetting 
		: MonoBehaviour
	{
		[System.Serializable]
		public class Info
		{
			[Range(0, 2.0f)]	public float lineWidth;
			public Texture2D rampTex;
			
			public bool castShadow;
			public bool receiveShadow;
		}

		# region Public Variable
		public static CarVisualSetting Inst = null;

		public Info player;
		public Info huv;
		public Info traffic;
		# endregion Public Variable

		# region Unity Event
		
		/// <summary>
		/// The first instance becomes Inst. Any later instance destroys its own game object.
		/// </summary>
		void Awake()
		{
			if (null != CarVisualSetting.Inst)
			{
				Destroy(base.gameObject);
				return;
			}
			
			CarVisualSetting.Inst = this;
		}
		
		void OnDestroy()
		{}

		# endregion Unity Event

		public void OnCreation(Define.Car type, GameObject go)
		{
			int layer = 0;
			Info info = null;

			// Player, Friend and RIVAL cars all use the player settings but different layers. HUV
			// uses its own settings, and any other type counts as traffic.
			if (Define.Car.Player == type)
			{
				layer = MonoSingletonUndying<Layers>.Inst.playerLayer;
				info = this.player;
			}
			else if (Define.Car.Friend == type)
			{
				layer = MonoSingletonUndying<Layers>.Inst.friendLayer;
				info = this.player;
			}
			else if (Define.Car.RIVAL == type)
			{
				layer = MonoSingletonUndying<Layers>.Inst.rivalLayer;
				info = this.player;
			}
			else if(Define.Car.HUV == type)
			{
				layer = MonoSingletonUndying<Layers>.Inst.HUVLayer;
				info = this.huv;
			}
			else
			{
				layer = MonoSingletonUndying<Layers>.Inst.trafficLayer;
				info = this.traffic;
			}

			Utility.SetLayerRecursive(go, layer);

			LinkedList<Renderer> list = new LinkedList<Renderer>();
			Utility.CollectRenderer(go, ref list);

			foreach (Renderer render in list)
			{
				render.castShadows = info.castShadow;
				render.receiveShadows = info.receiveShadow;

				Material[] ms = render.sharedMaterials;
				for (int i = 0; i < ms.Length; ++i)
				{
					if (null == ms[i])
					{
						continue;
					}

					// Writes to shared materials, so the outline width changes for every object
					// that uses those materials.
					ms[i].SetFloat("_Outline", info.lineWidth);
				}
			}
		}
	}
}
