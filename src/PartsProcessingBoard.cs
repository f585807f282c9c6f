using UnityEngine;
using RALNEZO.Network;

namespace RALNEZO
{
    /// <summary>
    /// 개조 제작 효과 보드: the parts retrofit's processing effect. Play shows it and plays its
    /// tweens; when they end it hides and asks the server to upgrade the base part with the
    /// material part and the chosen enhancement, if any. PartsSynthesisEffect shows the answer.
    /// </summary>
    public class PartsProcessingBoard : PartsBase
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

            var req = UpgradeItemReq.Instance();
            req.targetgid = BaseParts.stock.GID;
            req.materialgid = MatParts.stock.GID;
            req.additivegid = (null == Enhancement) ? 0 : Enhancement.stock.GID;
            Proxy.Send(req);
        }
    }
}
