/*
 * Builds billboard landmarks around this object for the current stage. Start loads one shared quad
 * prefab, and Set rebuilds the children from the stage's landmark names each time a weather is
 * applied. Set destroys the previous children. Then, for every name whose prefab loads and carries
 * a Landmark with a texture, it spawns a scaled, placed and tinted copy of the quad as a child.
 * The loaded prefabs are also recorded in the given stock's landmarks list, which Set clears
 * first, so repeated calls do not pile up entries.
 */
using UnityEngine;
using RALNEZO.Content.Helper;

namespace RALNEZO
{
    public class LandmarkControl : MonoBehaviour
    {
        WeatherLandmark.Stock stock;

        GameObject landmarkPrefab;

        #region MonoBehaviour

        void Start()
        {
            // Loaded once, and every landmark spawned by Set is an instance of this prefab, so Set
            // relies on Start having run.
            landmarkPrefab = MonoSingletonUndying<Loader>.Inst.Resource<GameObject>("Resources", "Weather/Landmark/LandmarkObj.prefab");
            Evaluation.ASSERT(null != landmarkPrefab);
		}

        #endregion

        public void Set(WeatherLandmark.Stock newStock)
        {
            stock = newStock;

			if (null != stock.landmarks) stock.landmarks.Clear();

            foreach (Transform t in transform)
            {
                Destroy(t.gameObject);
            }

            // A null list or a missing stage leaves the object with no landmarks at all, because
            // the old children are already gone by this point.
            if (null == stock.landmarks)
            {
                return;
            }

            if (null == MonoSingletonUndyingPassive<IngameAttb>.INST.IStageInst)
            {
                return;
            }

            Vector3 origin = transform.position;

            var landmarkLs = StageHelper.Landmarks(MonoSingletonUndyingPassive<IngameAttb>.INST.IStageInst);
            string root = "Weather/Landmark_prefab/";
            foreach (string l in landmarkLs)            
            {
                GameObject obj = MonoSingletonUndying<Loader>.Inst.Resource<GameObject>("Resources", root + l + ".prefab");
                if (null == obj)
                {
                    continue;
                }

                Landmark lm = obj.GetComponent<Landmark>();
                if (null == lm)
                {
                    continue;
                }

                if (null == lm.texture)
                {
                    continue;
                }

                stock.landmarks.Add(obj);

                Vector3 scale = new Vector3(lm.width, lm.height, 1f);

                Vector3 p = origin;
                // Centres the quad vertically so its bottom edge sits at skyLineHeight: height 40
                // and skyLineHeight 5 give y = 25, spanning 5 to 45. The y value is absolute, not
                // an offset from origin.
                p.y = (lm.height * 0.5f) + lm.skyLineHeight;
                p.z += lm.distance;

                GameObject landmark = Instantiate(landmarkPrefab) as GameObject;
                landmark.transform.position = p;
                // The quad is first placed straight ahead along z at distance, then swung around
                // the origin's vertical axis by angle degrees.
                landmark.transform.RotateAround(origin, Vector3.up, lm.angle);
                landmark.transform.localScale = scale;

                // The tint is chosen by the name of WeatherControl's current weather.
                string weatherName = WeatherControl.Inst.currentWeather.gameObject.name;
                Material m = MaterialHelper.Get(landmark.renderer, string.Empty);
				m.color = lm.GetColor(weatherName);
                m.mainTexture = lm.texture;
				m.SetTexture("_Illum", lm.mask);

                GameObjectEx.SetParent(landmark, transform);

                DestroyMaterial.Add(landmark.gameObject, string.Empty);
            }
        }
    }
}
