/*
 * Chooses and applies weather presets. On start it gathers the active Weather objects and the
 * light, sky, landmark, rain, snow and lens-flare controllers in its own hierarchy, then applies
 * one preset picked at random. SetWeather pushes a preset's stocks into those controllers and into
 * RenderSettings, records it as current and broadcasts a WeatherChanged event. Switch cycles to
 * the next preset, and Reset collects everything again and reapplies a given preset.
 */
using UnityEngine;
using System.Collections;

namespace RALNEZO
{
    public class WeatherControl : DCIngameMonoLate
    {
        public Camera TargetCamera
        {
            get
            {
                // In orbit camera mode, effects follow the cinematic camera instead of the main
                // one.
                if (CinematicDirector.Mode.ORBIT == CinematicManager.Inst.director.CamState)
                {
                    return CinematicManager.Inst.CinematicCamera;
                }

                return Camera.main;
            }
        }

        /// <summary>
        /// Active Weather components in hierarchy traversal order; each one's index field matches
        /// its position here.
        /// </summary>
        ArrayList weathers = new ArrayList();

        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so it is null outside this component's lifetime.
        /// </summary>
        public static WeatherControl Inst;

        LightControl lightCon;
        SkyControl skyCon;
        LandmarkControl landmarkCon;
        RainControl rainCon;
        SnowControl snowCon;
        LensFlare lensFlare;

        public Weather currentWeather
        {
            get
            {
                Weather res = weathers[current] as Weather;
                return res;
            }
        }
        /// <summary>
        /// Index into weathers; currentWeather needs the list to be non-empty.
        /// </summary>
        int current;

        #region MonoBehaviour

        void Awake()
        {
            Inst = this;
        }

        protected override void DcStart()
        {
            GameObjectEx.Recursive(gameObject, CollectEntities);
            // Integer Random.Range excludes the upper bound, giving 0 to Count - 1; at least one
            // active Weather must have been collected.
            int w = UnityEngine.Random.Range(0, weathers.Count);

            // call twice or fog stuck
            SetWeather(w);
            // current is updated only at the end of SetWeather. On this second call, anything that
            // reads currentWeather during the controller updates, such as the landmark tints, sees
            // the chosen preset.
            SetWeather(w);

            enabled = false;
        }

        void OnDestroy()
        {
            Inst = null;
        }

        #endregion

        public void CollectEntities(GameObject go)
        {
            Weather w = go.GetComponent<Weather>();
            // Inactive Weather objects are skipped and get no index.
            if (null != w && go.activeInHierarchy)
            {
                w.index = weathers.Count;
                weathers.Add(w);
            }

            LightControl lc = go.GetComponent<LightControl>();
            // If several objects carry the same controller type, the last one visited wins.
            if (null != lc)
            {
                lightCon = lc;
            }

            SkyControl sc = go.GetComponent<SkyControl>();
            if (null != sc)
            {
                skyCon = sc;
            }

            LandmarkControl lmc = go.GetComponent<LandmarkControl>();
            if (null != lmc)
            {
                landmarkCon = lmc;
            }

            RainControl rc = go.GetComponent<RainControl>();
            if (null != rc)
            {
                rainCon = rc;
            }

            SnowControl sc2 = go.GetComponent<SnowControl>();
            if (null != sc2)
            {
                snowCon = sc2;
            }

            LensFlare lf = go.GetComponent<LensFlare>();
            if (null != lf)
            {
                lensFlare = lf;
            }
        }

        public void Switch()
        {
            int next = current;
            ++next;
            // Wraps around: with three presets, current 2 goes back to 0.
            if (weathers.Count <= next)
            {
                next = 0;
            }

            SetWeather(next);
        }

        public void SetWeather(int weather)
        {
            DisableAll();

            // weather must be a valid index, and every controller must have been found during
            // collection.
            Weather w = weathers[weather] as Weather;

            lightCon.Set(w.lightInfo.stock);
			skyCon.Set(w.skyInfo.stock);
            rainCon.Set(w.rainInfo.stock);
			snowCon.Set(w.snowInfo.stock);
            landmarkCon.Set(w.landmarkInfo.stock);

            lensFlare.enabled = w.lightInfo.stock.lensFlare;

            RenderSettings.ambientLight = w.ambientInfo.stock.color;

            WeatherFog.Stock fogInfo = w.fogInfo.stock;

            RenderSettings.fog = fogInfo.enable;
            RenderSettings.fogMode = fogInfo.mode;

            // Stock densities are stored 1000 times larger, so 10 becomes 0.01.
            RenderSettings.fogDensity = fogInfo.density * 0.001f;
            RenderSettings.fogColor = fogInfo.color;
            RenderSettings.fogStartDistance = fogInfo.nearDistance;
            RenderSettings.fogEndDistance = fogInfo.farDistance;

            current = weather;

            WeatherChanged changed = WeatherChanged.Instance();
            changed.name = w.gameObject.name;
            changed.ambient = w.ambientInfo.stock;
            changed.fog = w.fogInfo.stock;
            changed.light = w.lightInfo.stock;
			changed.sky = w.skyInfo.stock;
            changed.headlight = w.headlightInfo.stock;
            changed.rain = w.rainInfo.stock;
			changed.snow = w.snowInfo.stock;
            changed.track = w.trackInfo.stock;
            changed.Execute();
        }

        public void Reset(Weather w)
        {
            // Clearing first makes the indices start again at 0. w.index is reassigned during the
            // walk, so w must still be active.
            weathers.Clear();
            GameObjectEx.Recursive(gameObject, CollectEntities);

            SetWeather(w.index);
            SetWeather(w.index);
        }

        void DisableAll()
        {
        }
    }
}
