using UnityEngine;
using RALNEZO.Network;

namespace RALNEZO
{
    /// <summary>
    /// 합성 진행 효과 보드: the tuning screen's processing effect. Play shows it and plays its
    /// tweens; when they end it hides and asks the server to tune the base car with the material
    /// car. The result boards show the answer.
    /// </summary>
    public class SynthProcessingBoard : MonoBehaviour
    {
        void Awake()
        {
            gameObject.SetActive(false);
        }

        public void Play()
        {
            gameObject.SetActive(true);
            TweenPlayAll tween = gameObject.AddComponent<TweenPlayAll>();
            tween.onFinished = OnAllTweenFinished;
            tween.resetToBegin = true;
        }

        private void OnAllTweenFinished()
        {
            gameObject.SetActive(false);

            var req = UpgradeCarReq.Instance();
            req.targetgid = SynthBasicVehicle.Inst.target.stock.GID;
            req.materialgid = SynthMaterialVehicle.Inst.target.stock.GID;
            Proxy.Send(req);
        }
    }
}
