/*
 * Sends each app install step once to a statistics endpoint as an HTTP GET, and stores in
 * PlayerPrefs which steps have succeeded. Create builds at most one persistent reporter, and none
 * once the final step "PacketFenveviaLoginRes" is stored. Init builds the query format, and GetURL
 * fills its {0} with the step name. ReportAppStep starts a coroutine that waits for the response
 * and records the step only on success.
 */
using System.Collections;
using UnityEngine;
using Dev;

namespace RALNEZO
{
    public class AppInstallReporter : MonoBehaviour
    {
        private static AppInstallReporter Inst = null;
        private const string url = "http://stats.example/dcm_api_public_client_statistics.php?mode=AppInstallStepReq";
        private static int allocCount = 0;
        private string stepformat = string.Empty;

        public static void Create()
        {
        
            if ("PacketFenveviaLoginRes" == PlayerPrefs.GetString("InstallReportStep", string.Empty))
            {
                allocCount++;
            }

            // allocCount is nonzero if the final step is already stored or a reporter already
            // exists.
            if (allocCount != 0) return;

            GameObject obj = new GameObject("AppInstallReporter");
            Inst = obj.AddComponent<AppInstallReporter>();
            Inst.Init();
        }

        public static void ReportAppStep(string step)
        {
            if (null == Inst) return;
            // A stored flag of 1 means the step already succeeded. Failed requests leave the flag
            // unset, so a later call retries that step.
            if (1 == PlayerPrefs.GetInt(step, 0)) return;
            Inst.StartCoroutine(Inst.ReportStep(step));
        }

        void Start()
        {
        
            if (allocCount != 1)
            {
                Log.Error("AllocCount Over!! Check AppInstrall Reporter.");
            }
        }

        void Init()
        {
            string[] v = BinaryProperty.binaryVersion.Split('.');
            string store = Utility.GetPlatformAlias() == "Android" ? "0" : "1";
            string devID = "&deviceid=" + DeviceInfo.device.UniqueID;
            string step = "&step={0}";
            string storestr = "&store=" + store;
            // Only the last dot-separated part of the version is used, so "1.2.345" gives 345.
            string clientVer = "&clientver=" + v[v.Length - 1];
            string clientverstr = "&clientverstr=" + BinaryProperty.binaryVersion;
            stepformat = devID + step + storestr + clientVer + clientverstr;
            
            Log.Normal("AppInstall URL : " + url + stepformat);
            DontDestroyOnLoad(gameObject);
            allocCount++;
        }

        string GetURL(string step)
        {
            return url + string.Format(stepformat, step);
        }

        void SetSetp(string step)
        {
            PlayerPrefs.SetString("InstallReportStep", step);
            PlayerPrefs.SetInt(step, 1);
            // After the final step, Inst is null, so ReportAppStep ignores all later steps.
            if ("PacketFenveviaLoginRes" == step)
            {
                Inst = null;
                this.gameObject.SetActive(false);
            }
        }

        IEnumerator ReportStep(string step)
        {
            using (WWW www = new WWW(GetURL(step)))
            {
                while (!www.isDone) { yield return null; }

                if (!string.IsNullOrEmpty(www.error)) { Log.Error(www.error); yield break; }

                Log.Normal("InstallStep [ " + step + " ] : " + www.text);
                SetSetp(step);
            }
        }
    }
}
