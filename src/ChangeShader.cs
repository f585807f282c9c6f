/*
 * Swaps every material under this object to an unlit shader when a ChangeCarBody event targets it,
 * recording each material's original shader. Polling starts after one second and then checks every
 * half second. Once the player is within the outline LOD distance, the original shaders are
 * restored and polling stops. On destroy, the recorded materials are destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RALNEZO
{
	public class ChangeShader 
		: MonoBehaviour, EventManager.IHandler
	{
		#region Private Variable
		private Shader                      simpleToon = null;
		private Transform                   tx = null;
		private Transform                   player = null;
        private Dictionary<Material, Shader>         shaderDic = new Dictionary<Material, Shader>();
		#endregion Private Variable

		#region Unity Event
		private void Awake()
		{
			this.tx = base.transform;
			// Player.Inst must already exist when this Awake runs.
			this.player = Player.Inst.transform;


			Evaluation.ASSERT(this.player);

            this.simpleToon = Shader.Find("RALNEZO/Opaque/OpaqueUnlit");
		}

		private void OnEnable()
		{
			ChangeCarBody.Register(this);
		}

		private void OnDisable()
		{
			ChangeCarBody.Unregister(this);
		}

		private void OnDestroy()
		{
            foreach (KeyValuePair<Material, Shader> kv in this.shaderDic)
            {
                GameObject.Destroy(kv.Key);
            }
            this.shaderDic.Clear();
            this.shaderDic = null;

            this.simpleToon = null;
            this.player = null;
            this.tx = null;
		}
		#endregion Unity Event

		#region EventManager.IHandler Methods
		public void OnEvent(IEvent iEvent)
		{
			if(typeof(ChangeCarBody) != iEvent.GetType())
				return;
			
			ChangeCarBody cEvent = iEvent as ChangeCarBody;
			// Events with no referenced object, or aimed at a different object (compared by
			// instance ID), are ignored.
			GameObject target = (null != cEvent.gameObjRef) ? cEvent.gameObjRef.Target as GameObject : null;
			if (null == target)
				return;
			
			Evaluation.ASSERT(base.gameObject);
			Evaluation.ASSERT(target);
			if(base.gameObject.GetInstanceID() != target.GetInstanceID())
				return;

            CollectionShader(this.tx, ref this.shaderDic);
			// Cancelling first keeps repeated body changes from stacking several polling loops.
			base.CancelInvoke("PlayerDistCheck");
			base.InvokeRepeating("PlayerDistCheck", 1.0f, 0.5f);
		}
		#endregion EventManager.IHandler Methods

        /// <summary>
        /// Recurses into children first, then handles this transform. It skips transforms with no
        /// renderer or whose shared material is named "Default-Diffuse (Instance)".
        /// </summary>
        private void CollectionShader(Transform trans, ref Dictionary<Material, Shader> dic)
		{
			foreach (Transform childTx in trans)
			{
                CollectionShader(childTx, ref dic);
			}

			// change shader property || animation
			// Material.
			Renderer renderer = trans.renderer;
			if (null == renderer)
			{
				return;
			}

			if ("Default-Diffuse (Instance)" == renderer.sharedMaterial.name)
			{
				return;
			}
			
			Material[] materials = MaterialHelper.Gets(renderer, string.Empty);

            foreach (Material mat in materials)
            {
                // Each material is recorded once, so its original shader is kept across repeated
                // body changes on the same object.
                if (false == this.shaderDic.ContainsKey(mat))
                    this.shaderDic.Add(mat, mat.shader);
                mat.shader = this.simpleToon;
            }

			DestroyMaterial.Add(renderer.gameObject, string.Empty);
		}

		private void PlayerDistCheck()
		{
			#region Check Condition
            LODPref lodRef = MonoSingletonUndying<Pref>.Inst.lod;
			// With outline LOD off, the check returns early and polling keeps running while the
			// shaders stay unlit.
			if (false == lodRef.outLineLOD)
			{
				return;
			}
			#endregion Check Condition

			Vector3 diff = this.tx.position - this.player.position;

			// Compares squared values to avoid a square root; for example, outLineDist 30 becomes
			// a limit of 900.
			float dist = diff.sqrMagnitude;
            if (dist < (lodRef.outLineDist * lodRef.outLineDist))
            {
                SetVisualShader();
            }
		}

        /// <summary>
        /// Puts each recorded material back on its original shader and stops the polling loop.
        /// </summary>
        private void SetVisualShader()
        {
            foreach (KeyValuePair<Material, Shader> kv in this.shaderDic)
            {
                kv.Key.shader = kv.Value;
            }

            base.CancelInvoke("PlayerDistCheck");
        }
	}
}
