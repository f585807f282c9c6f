/*
 * Each frame copies the small, middle and large cull distances from Pref into the camera's
 * per-layer cull distances, measured spherically from the camera position; it needs a Camera on
 * the same object.
 */
using UnityEngine;


namespace RALNEZO
{
	public class ObjectCulling : MonoBehaviour
	{
		void Update()
		{
			Evaluation.ASSERT(null != camera);

			float[] distances = camera.layerCullDistances;
			if (null == distances)
			{
				distances = new float[32];
			}

			distances[MonoSingletonUndying<Layers>.Inst.defaultSmallLayer] = MonoSingletonUndying<Pref>.Inst.lod.small.cullDistance;
			distances[MonoSingletonUndying<Layers>.Inst.defaultMiddleLayer] = MonoSingletonUndying<Pref>.Inst.lod.middle.cullDistance;
			distances[MonoSingletonUndying<Layers>.Inst.defaultLargeLayer] = MonoSingletonUndying<Pref>.Inst.lod.large.cullDistance;

			// Assigned back because edits to the fetched array take effect only when it is set on
			// the camera.
			camera.layerCullDistances = distances;

			camera.layerCullSpherical = true;
		}
	}
}
