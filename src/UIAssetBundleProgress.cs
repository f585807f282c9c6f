/*
 * Shows asset bundle download progress and the prompt that starts the download, driven by
 * AssetBundleDownloadState events. Awake stores the single instance, registers for those events
 * and hides the window. A NeedDownload event wires and shows the download button with text chosen
 * by language, and a click sends a Start event. Downloading events reveal the window and record
 * step counts, which Update turns into the slider value and the percentage text.
 */
using UnityEngine;
using System.Collections.Generic;
using RALNEZO;

namespace RALNEZO
{
    public class UIAssetBundleProgress : MonoBehaviour, EventManager.IHandler
    {
        /// <summary>
        /// Static handle used by ShowMessage. It is set in Awake and cleared in OnDestroy, so
        /// ShowMessage does nothing when no window exists.
        /// </summary>
        public static UIAssetBundleProgress	Inst = null;

        public UISlider slSlider;
        public UILabel lbPercent;
        public UILabel lbBytes;
        public UILabel lbMessage;
        public GameObject btnDownload;
        public UILabel lbDownload;
        private int	totalStep;
        private int curStep;
        private float curStepProgress;
        private bool finished;

        public static void ShowMessage(string msg, Color color)
        {
            if (null != Inst)
            {
                Inst.lbMessage.text = msg;
                Inst.lbMessage.color = color;
            }
        }

        void Awake()
        {
            UIAssetBundleProgress.Inst = this;
            Evaluation.ASSERT(null != slSlider);
            Evaluation.ASSERT(null != lbPercent);
            Evaluation.ASSERT(null != lbBytes);
            Evaluation.ASSERT(null != lbMessage);
            Evaluation.ASSERT(null != btnDownload);

            AssetBundleDownloadState.Register(this);
            lbBytes.text = string.Empty;

            // The object is hidden after registering, so it still receives events, and a
            // Downloading event switches it back on.
            this.gameObject.SetActive(false);
            btnDownload.SetActive(false);
        }

        void OnDestroy()
        {
            Inst = null;
            AssetBundleDownloadState.Unregister(this); // 자기 자신이 Unregister필요
        }

        public void OnEvent(IEvent iEvent)
        {
            if (true == (iEvent is AssetBundleDownloadState))
            {
                AssetBundleDownloadState cast = iEvent as AssetBundleDownloadState;
                if (cast.action == BundleDownloader.State.NeedDownload)
                {
                    UIEventListener.Get(btnDownload).onClick += OnDownloadClicked;
                    btnDownload.SetActive(true);

                    string[] messages = new string[]{
                        "Game data will be downloaded.\nCheck your WIFI connection, \nand touch button below..",
						"게임 데이타를 다운로드하려고 합니다. WIFI 연결이 되어 있는지 확인하시고 아래 버튼을 누르세요.",
						"下載遊戲資料，請確認您的連線為WIFI，並點選下方的下載鈕"
					};

                    // Language codes other than eng, kor and chi fall back to the English text.
                    switch (BinaryProperty.language)
                    {
                        case "eng":
                            lbMessage.text = messages[0];
                            break;

                        case "kor":
                            lbMessage.text = messages[1];
                            break;

                        case "chi":
                            lbMessage.text = messages[2];
                            break;

                        default:
                            lbMessage.text = messages[0];
                            break;
                    }

                    string[] messages2 = new string[]{
                        "DOWNLOAD NOW", "다운로드 시작", "下載"
                    };


                    switch (BinaryProperty.language)
                    {
                        case "eng":
                            lbDownload.text = messages2[0];
                            break;

                        case "kor":
                            lbDownload.text = messages2[1];
                            break;

                        case "chi":
                            lbDownload.text = messages2[2];
                            break;

                        default:
                            lbDownload.text = messages2[0];
                            break;
                    }

                }
                else if (cast.action == BundleDownloader.State.Downloading)
                {
                    this.gameObject.SetActive(true);
                    totalStep = cast.totalCount;
                    // curCount is stored one-based, so Update can count the steps already
                    // completed as curStep - 1.
                    curStep = cast.curCount + 1;
                    curStepProgress = cast.curProgress;
                }
            }
        }

        private static Dictionary<string, int> messageIndex;
        private static Dictionary<string, int> labelIndex;

        void Update()
        {
            // The value is completed steps plus the fraction of the current step, divided by
            // totalStep. With 4 steps, curCount 1 and curProgress 0.5, this gives 1/4 + 0.5/4 =
            // 0.375, shown as 37.5%.
            float stepPercent = (float)(curStep - 1) / (float)totalStep;
            // Max keeps the completed share from going negative while curStep is still 0, and
            // Clamp01 caps the result at 1.
            float percent = Mathf.Max(0 , stepPercent) + curStepProgress / totalStep;
            percent = Mathf.Clamp01(percent);
            slSlider.value = percent;
            lbPercent.text = (percent * 100).ToString("F1") + "%";

            // finished makes the Connecting message appear only once, when progress first passes
            // 99.9%.
            if (!finished && percent > 0.999f)
            {
                lbMessage.text = "Connecting...";
                finished = true;
            }
        }

        void OnDownloadClicked(GameObject go)
        {
            lbMessage.text = "Downloading game data...";
            btnDownload.SetActive(false);

            // The click posts a Start action through the same event type this window listens to.
            AssetBundleDownloadState cmd = AssetBundleDownloadState.Instance();
            cmd.action = BundleDownloader.State.Start;
            cmd.Execute();
        }
    }
}
