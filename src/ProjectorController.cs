/*
 * Drives a Projector that follows a car's Geometry child. It starts disabled. After one second,
 * and then every 0.2 seconds, a check rebuilds the geometry's renderer bounds and enables the
 * projector only while those bounds are in the main camera's view and the geometry is within
 * Pref's projectorCheckDist of the SYS_Player object. While enabled, each physics step moves it
 * over the geometry at its starting height, and a ChangeCarBody event for this geometry refits its
 * size.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RALNEZO
{
	public class ProjectorController : DCIngameMonoFast, EventManager.IHandler
	{
		float originY;
		Transform tx;
		Transform geometry;
		Transform playerTx;
		
		Projector projector;

		Plane[] frustum;
		Bounds objBounds;

		LinkedList<Renderer> renders;

		void Awake()
		{
			tx = this.transform;
			originY = tx.position.y;
			// Geometry must be a sibling of this object, under the same parent.
			geometry = tx.parent.FindChild("Geometry");
			Evaluation.ASSERT(geometry);
			
			projector = this.GetComponent<Projector>();
			Evaluation.ASSERT(projector);
			projector.enabled = false;
		}

		protected override void DcStart()
		{
			this.playerTx = GameObject.FindWithTag("SYS_Player").transform;

			InvokeRepeating("PlayerFrustumDistCheck", 1.0f, 0.2f);
		}

		void OnEnable()
		{
			ChangeCarBody.Register(this);
		}

		void OnDisable()
		{
			ChangeCarBody.Unregister(this);
		}

		void OnDestroy()
		{
			tx = null;
			geometry = null;
			projector = null;
			frustum = null;
		}

		void FixedUpdate()
		{
			fixedUpdate.Invoke();
		}

		protected override void DcFixedUpdate()
		{
			if (false == projector.enabled)
			{
				return;
			}

			PojectionPositionCalc();
		}

		public void OnEvent(IEvent iEvent)
		{
			if (typeof(ChangeCarBody) != iEvent.GetType())
			{
				return;
			}

			ChangeCarBody evt = (iEvent as ChangeCarBody);

			Transform target = (null != evt.geomTxRef) ? evt.geomTxRef.Target as Transform : null;
			if (null == target || geometry.GetInstanceID() != target.GetInstanceID())
			{
				return;
			}

			#region Projector Aspect Ratio Calculation
			// Clearing the cache makes UpdateBound gather the renderers of the new body.
			renders = null;
			UpdateBound();
			MeshFilter[] filters = geometry.GetComponentsInChildren<MeshFilter>();
			Vector3 result = Vector3.zero;
			// Keeps the mesh bounds size with the longest diagonal; a size of 4 by 2 gives an
			// aspect ratio of 2 and an orthographic size of 2.
			foreach (MeshFilter filter in filters)
			{
				Vector3 size = filter.sharedMesh.bounds.size;
				if (result.sqrMagnitude < size.sqrMagnitude)
				{
					result = size;
				}
			}
			
			projector.aspectRatio = Mathf.Abs(result.x) / Mathf.Abs(result.y);
			projector.orthographicSize = Mathf.Abs(result.y);
			#endregion

			// frustum is only set by the timed check; a body that comes before it waits for that check.
			if (null != frustum && GeometryUtility.TestPlanesAABB(frustum, objBounds))
			{
				projector.enabled = true;
			}
		}

		void UpdateBound()
		{
			// Renderers are collected once, and again for each body swapped in.
			if (null == renders)
			{
				renders = new LinkedList<Renderer>();
				Utility.CollectRenderer(geometry.gameObject, ref renders);
			}

			// With no renderers, objBounds keeps its previous value.
			if(0 == renders.Count)
			{
				return;
			}

			var iter = renders.First;
			objBounds = iter.Value.bounds;
			iter = iter.Next;

			while (null != iter)
			{
				objBounds.Encapsulate(iter.Value.bounds);

				iter = iter.Next;
			}
		}

		void PojectionPositionCalc()
		{
			//Position
			Vector3 pos = geometry.position;
			pos.y = originY;

			//Angle
			float deg = geometry.rotation.eulerAngles.y;
			// A 90 degree tilt about x turns the projector's forward axis straight down, and the
			// yaw then matches the car's heading.
			Quaternion axis = Quaternion.AngleAxis(deg, Vector3.up);
			Quaternion shapeXZAxis = Quaternion.AngleAxis(90.0f, Vector3.right);

			transform.position = pos;
			transform.rotation = axis * shapeXZAxis;
		}

		void PlayerFrustumDistCheck()
		{
			UpdateBound();
			frustum = GeometryUtility.CalculateFrustumPlanes(Camera.main);
			
			if (false == GeometryUtility.TestPlanesAABB(frustum, objBounds))
			{
				projector.enabled = false;
				return;
			}

			float dist = Vector3.Distance(this.playerTx.position, geometry.position);
			if (dist > MonoSingletonUndying<Pref>.Inst.interAct.projectorCheckDist)
			{
				projector.enabled = false;
			}
			else
			{
				projector.enabled = true;
			}
		}
	}
}
