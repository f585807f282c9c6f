/*
 * Login scene root: registers itself as Inst, marks its scene as Login, queues the login panel and
 * starts a Login-category load.
 */
using UnityEngine;
using RALNEZO;
using Define = DC.Define;


namespace RALNEZO
{
    public class DCLoginUIRoot : DCUIRoot
    {
        public static DCLoginUIRoot Inst;

        protected override void _Awake()
        {
            Inst = this;
            sceneType = Define.Scene.Login;
        }

        void Start()
        {
            AppendSimplePanel("UIETC", "UI/UIETC/Login/LoginPanel", "LoginPanel", false);
            DoLoad(Loading.Cat.Login);
        }

        void OnDestroy()
        {
            Inst = null;
        }
    }
}
