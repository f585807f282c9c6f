/*
 * Lets a rival use its boost when it falls too far behind the player. FixedUpdate clamps the
 * rival's distance from the player to [-30, 10]. The first step at -30 triggers one BoostWarmUp
 * roll against the player's boost stat. A winning roll starts the booster effects and, after the
 * effect's start delay, the stock's boost; reaching 10 ahead ends it. Awake needs a Rival
 * component or destroys this one, and it schedules a repeating debug log.
 */
using System;
using UnityEngine;

namespace RALNEZO {
    public class CatchPlayerUseBoost : MonoBehaviour {

        private Rival rival;
        private bool boostActive = false;
        private bool boostRolled = false;
        /// <summary>
        /// Distance at or below which a boost may be rolled for (behind the player).
        /// </summary>
        private float startBoostLength = -30f;
        /// <summary>
        /// Distance at or above which an active boost is cancelled (ahead of the player).
        /// </summary>
        private float maxLengthForward = 10f;

        public static CatchPlayerUseBoost Get(GameObject target) {
            return CatchPlayerUseBoost.Create(target);
        }

        public static CatchPlayerUseBoost Create(GameObject taget) {
            CatchPlayerUseBoost com = taget.GetComponent<CatchPlayerUseBoost>();

            if (null == com) {
                com = taget.AddComponent<CatchPlayerUseBoost>();
            }

            return com;
        }

        void Awake() {
            rival = transform.GetComponent<Rival>();

            if (null == rival) {
                // Destroy takes effect at the end of the frame, so the rest of Awake still runs.
                Destroy(this);
            }

            // Logs every 0.5 s after a 1 s delay, and only while a boost is active.
            InvokeRepeating("Debugging", 1.0f, 0.5f);
        }

        void FixedUpdate() {
            float distance = rival.stock.DistanceAbsFrom(PlayerStock.Inst);

            // normalized
            distance = Mathf.Clamp(distance, startBoostLength, maxLengthForward);

            if (distance <= startBoostLength && !boostActive) {
                // boostRolled allows one roll per stretch of falling behind.
                if (!boostRolled) {
                    boostRolled = true;
                    BoostWarmUp();
                }
            } else if (distance >= maxLengthForward && boostActive) {
                BoostEnd();
            }

            // Rising back above -30 allows a new roll the next time the rival falls behind.
            if (distance > startBoostLength) {
                boostRolled = false;
            }
        }

        void BoostWarmUp() {
            // 수치 계산 후 boost 사용 결정
            var playerStat = PlayerAbilityWrapper.GetStat();
            var rivalStat = rival.stock.stat;

            // Each side draws a random number up to its own boostAbstract; the rival boosts unless
            // the player's draw is higher, so ties go to the rival.
            var playerNum = UnityEngine.Random.Range(0, playerStat.boostAbstract);
            var rivalNum = UnityEngine.Random.Range(0, rivalStat.boostAbstract);

            // 스탯이 확률이니 주의할 것
            if (playerNum > rivalNum) {
                return;
            }

            // 추격전이니 boost 써주자
            boostActive = true;
            // boostActive is set before the effects start, so the FixedUpdate check can end the
            // boost even before BoostStart runs.
            Play(true);
        }

        // 부스터 이펙트가 시작되기 전에 발동하면 안되니까....
        void BoostStart() {
            // The stock's boost itself starts only here, once the effect's start delay has passed.
            rival.stock.InstancBoost();
        }

        void BoostEnd() {
            rival.stock.BoostCancel();
            boostActive = false;
            Play(false);
        }

        private void Play(bool play) {
            if (!play) {
                foreach (var item in rival.Boosters) {
                    item.Stop();
                }
                return;
            }

            foreach (var item in rival.Boosters) {
                item.Play();
            }

            // Delay before BoostStart; it stays 0 when there are no boosters or no effect delay is
            // found.
            float maxStartDelay = 0f;

            // boost 발동 반응 이펙트 : 모양은 다르지만 공통으로 처리한다
            // 1. BoosterTint
            if (rival.Boosters.Count > 0) {
                // Only the first booster's BoosterTint is checked for delays.
                var bt = rival.Boosters[0].gameObject.GetComponent<BoosterTint>();
                if (null != bt) {
                    foreach (var go in bt.targets) {
                        // trail effect
                        var pss = go.GetComponentsInChildren<ParticleSystem>(true);
                        if (pss.Length > 0) {
                            foreach (var ps in pss) {
                                // The loop breaks after the first particle system, and each target
                                // overwrites the value, so the last target with a particle system
                                // or IFL sets the delay.
                                maxStartDelay = ps.startDelay;
                                break;
                            }
                        } else {
                            var ifl = go.GetComponent<IFL>();
                            if (null != ifl) {
                                maxStartDelay = ifl.delay;
                            }
                        }
                    }
                }
            }

            // Invoke calls the method by name, so renaming BoostStart requires changing this
            // string.
            Invoke("BoostStart", maxStartDelay);
        }

        // Only debugging 

        private void Debugging() {
            if (!boostActive) {
                return;
            }
            Dev.Log.Warning("[ " + rival.stock.name + " ] Distance : " + rival.stock.DistanceAbsFrom(PlayerStock.Inst) + ", curSpeed : " + rival.stock.curSpeed);
        }
    }
}
