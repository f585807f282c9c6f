/*
 * Speeds snow particles up with the player. Start gathers one ParticleSystem from each object in
 * this hierarchy, and Set activates the object according to the weather and caches the player's
 * stock. FixedUpdate then scales the playback speed of every gathered system on each step.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RALNEZO
{
    public class SnowControl : MonoBehaviour
    {
        WeatherSnow.Stock stock;

        List<ParticleSystem> listTmp = new List<ParticleSystem>();
        PlayerStock playerStock;
        ParticleSystem[] particles;

        #region MonoBehaviour

        void Start()
        {
            Evaluation.ASSERT(null != transform.parent.GetComponent<Camera>(), "[DC] please attach to camera");

            GameObjectEx.Recursive(gameObject, CollectParticleSystems);

            particles = listTmp.ToArray();
            // The temporary list is needed only while collecting.
            listTmp = null;
        }

        void FixedUpdate()
        {
            if (null == stock)
            {
                return;
            }

            // Playback runs at 1 + SpeedFactor × maxSpeedAmp: SpeedFactor 0.5 with amp 1 gives
            // 1.5× speed, and a factor of 0 keeps normal speed.
            float deltaAmp = playerStock.SpeedFactor * stock.maxSpeedAmp;

            for (int i = 0; i < particles.Length; ++i)
            {
                ParticleSystem ps = particles[i];
                ps.playbackSpeed = 1f + deltaAmp;
            }
        }

        #endregion

        public void Set(WeatherSnow.Stock newStock)
        {
            stock = newStock;
            playerStock = PlayerStock.Inst;

            if (null == stock)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(stock.enable);
            }
        }

        public void CollectParticleSystems(GameObject go)
        {
            ParticleSystem[] psLst = go.GetComponents<ParticleSystem>();

            foreach (ParticleSystem part in psLst)
            {
                listTmp.Add(part);

                // The break keeps at most the first system of each object.
                break; // only one
            }
        }
    }
}
