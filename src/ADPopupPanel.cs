/*
 * Opens one ad popup for each entry in the ad manager's "UIPopup" list. Each popup is spawned from
 * a lobby prefab under the lobby UI root. It loads its ad texture through the ad manager, opens
 * the ad's link when clicked, and lets the user tick a box. Closing with the box ticked stores the
 * current time ticks under the ad's texture name, and OpenAll skips any ad whose stored ticks the
 * current time has reached. A static count of live panels is raised in _Awake and lowered in
 * _OnDestroy, and it sets each panel's depth.
 */
using UnityEngine;
using System;

namespace RALNEZO
{
    public class ADPopupPanel : DCDialog
    {
        private string adName = string.Empty;
        public UITexture adImage;
        public GameObject checkBox;
        public GameObject checkMark;
        private static int count = 0;
        public static int Count { get { return count; } }

        public static void OpenAll()
        {
            var values = MonoSingletonUndyingPassive<ADManager>.INST.GetList( "UIPopup" );

            if (null == values)
                return;

            for(var k=0; k<values.Length; k++)
            {
                var v = values[k];

                // Unity returns an empty string for a missing key, so an ad never closed with the
                // box ticked is always shown.
                var bashingTime = PlayerPrefs.GetString( v.textureName );
                if (string.Empty != bashingTime)
                {
                    if( DateTime.Now.Ticks >= long.Parse( bashingTime ) ) 
                        continue;
                }

                var prefab = MonoSingletonUndying<Loader>.Inst.GetLoadedResource<GameObject>("UILobby", "UI/UILobby/03Notice/Ad_GMPanel.prefab");
                Evaluation.ASSERT(prefab);

                var gobj = NGUITools.AddChild(LobbyUIRoot.Inst.gameObject, prefab);

                var dialog = gobj.GetComponent<ADPopupPanel>();
                Evaluation.ASSERT(dialog);

                dialog.Open(v.textureName, v.url);
            }
        }

        public void Open(string _adName, string url)
        {
            base.Open(Close);

            MonoSingletonUndyingPassive<ADManager>.INST.AttachTarget(_adName, OnADTextureLoaded);
            
            adName = _adName;

            var webUrl = url.Contains("http") ? url : "http://" + url;

            UIEventListener.Get(adImage.gameObject).onClick += delegate (GameObject go)
            {
                Application.OpenURL(webUrl);
            };
        }

        protected override void _Awake()
        {
            Evaluation.ASSERT(adImage);

            Evaluation.ASSERT(checkBox);
            Evaluation.ASSERT(checkMark);
            
            checkMark.SetActive(false);

            UIEventListener.Get(checkBox).onClick += delegate (GameObject go)
            {
                checkMark.SetActive(!checkMark.activeSelf);
            };

            count++;
        }

        protected override void _OnDestroy()
        {
            count--;
        }

        protected override void _Show()
        {
            // The count is read when the panel is shown, so a panel shown while three panels are
            // alive gets depth 103.
            Panel.depth = 100 + count;
        }

        protected override void Close()
        {
            base.Close();

            if(checkMark.activeSelf)
            {
                var today = System.DateTime.Now;
                PlayerPrefs.SetString(adName, today.Ticks.ToString() );
            }

            Destroy(this);
        }

        private void OnADTextureLoaded(Texture2D ad)
        {
            adImage.mainTexture = ad;
        }        
    }
}
