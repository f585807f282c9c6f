/*
 * Keeps a sky dome centred under the player. OnEnable puts the DC/SkyDome shader on the renderer's
 * material, and Set rebuilds the dome mesh and applies the weather's texture and tint. FixedUpdate
 * recentres the dome each step once both a player and a stock exist.
 */
using UnityEngine;

namespace RALNEZO
{
    public class SkyControl : MonoBehaviour
    {
        const float radius = 400f;
        const float height = 400f;
        const float skyline = 20f;
        const int texRepeat = 4;

        WeatherSky.Stock stock;

        #region MonoBehaviour

        void Start()
        {
        }

        void OnEnable()
        {
            Shader shader = Shader.Find("DC/SkyDome");
			Evaluation.ASSERT(null != shader);

			Material m = MaterialHelper.Get(renderer, string.Empty);
            m.shader = shader;

            DestroyMaterial.Add(gameObject, string.Empty);
        }

        void FixedUpdate()
        {
            if(null == Player.Inst)
            {
                return;
            }

            if (null == stock)
            {
                return;
            }

            ResetPosition();
        }

        #endregion

        public void Set(WeatherSky.Stock newStock)
        {
            stock = newStock;

            // The mesh is regenerated on every Set, with radius 400, height 400 and the texture
            // repeated 4 times.
            CreateDome();

            ResetPosition();

            Material m = MaterialHelper.Get(renderer, string.Empty);

            if (m.mainTexture != stock.texture)
            {
                m.mainTexture = stock.texture;
            }

            m.color = stock.color;
        }

        void ResetPosition()
        {
            Vector3 p = Player.Inst.transform.position;
            // Follows the player horizontally but keeps the dome's base 20 units below world zero.
            // Set calls this directly, so Player.Inst must exist at that point.
            p.y = -skyline;
            transform.position = p;
        }

        void CreateDome()
        {
            MeshFilter mf = gameObject.GetComponent<MeshFilter>();
            Utility.CreateSkyDome(radius, height, texRepeat, ref mf);
        }
    }
}
