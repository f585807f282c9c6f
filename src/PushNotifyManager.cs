/*
 * Schedules, tracks and cancels Android local notifications, and manages the device's
 * cloud-messaging registration ID with the server. Local notifications are kept in notifyList by a
 * caller-chosen ID. Registering an ID again cancels the old entry first, and a coroutine drops
 * entries once they are within cutTime seconds of firing. For remote push, VerifyDeviceID asks the
 * server for data under packetTag, and the GetDataRes reply starts device registration. The
 * received ID is then saved back with SetDataReq, and SetNotifyOnOff saves an empty ID to turn
 * pushes off.
 */
using UnionAssets.FLE;

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace RALNEZO
{
public class PushNotifyManager :
    MonoSingletonUndyingPassive<PushNotifyManager>
    , EventManager.IHandler
{
    /// <summary>
    /// One scheduled notification. Set fills the fields and also schedules it, so each Create or
    /// Set call places a new OS notification and keeps its handle in RegID for cancelling.
    /// </summary>
    public class PushNotify
    {
        public string ID { get; private set; }
        public int RegID { get; private set; }
        public string Title { get; private set; }
        public string Message { get; private set; }
        public int Seconds { get; private set; }
        public DateTime NotifyTime { get; private set; }

        public static PushNotify Create(string id, string title, string message, int seconds)
        {
            PushNotify notify = new PushNotify();
            notify.Set(id, title, message, seconds);
            return notify;
        }

        public void Set(string id, string title, string message, int seconds)
        {
            this.ID = id;
            this.Title = title;
            this.Message = message;
            this.Seconds = seconds;
            // The fire time comes from the local clock at scheduling, and the expiry coroutine
            // compares against it.
            this.NotifyTime = DateTime.Now.AddSeconds(seconds);

            this.RegID = Create();
        }

        private int Create()
        {
            return AndroidNotificationManager.instance.ScheduleLocalNotification(
                this.Title,
                this.Message,
                this.Seconds);
        }
    }

    private Dictionary<string, PushNotify> notifyList = new Dictionary<string, PushNotify>();
    private Coroutine timeChecker;

    string deviceID = string.Empty;
    
    /// <summary>
    /// Seconds between expiry checks, and also the margin: an entry due within this many seconds is
    /// dropped.
    /// </summary>
    int cutTime = 60;
    string packetTag = "gcm_deviceid";

    /// <summary>
    /// Does nothing unless the LocalPushNotify property is on and the user option is not 0; a
    /// missing option counts as on. Each call restarts the expiry coroutine.
    /// </summary>
    public void RegisterLocalNotify(string id, string title, string message, int seconds)
    {
        if (false == BinaryProperty.GetBool("LocalPushNotify")) return;
        if (0 == PlayerPrefs.GetInt("PushNotify", (int)PushNotifyOption.Notify)) return;

        PushNotify notify = null;

        if (notifyList.ContainsKey(id))
        {
            UnregisterLocalNotify(id);
        }

        notify = PushNotify.Create(id, title, message, seconds);
        notifyList.Add(id, notify);

        Dev.Log.Warning("@@localPush regist ID : " + id
            + "\nlocalPush registTime : " + DateTime.Now
            + " localPush notifyTime : " + notify.NotifyTime);

        StartNotifyTimeChecker();
    }

    public void UnregisterLocalNotify(string id)
    {
        CancelLocalNotify(id);
    }

    public void UnregisterAllLocalNotify()
    {
        AndroidNotificationManager.instance.CancelAllLocalNotifications();
    }

    public bool IsRegisteredNotify(string id)
    {
        return notifyList.ContainsKey(id);
    }

    public void VerifyDeviceID()
    {
        GetDataReq packet = GetDataReq.Instance();
        packet.datatag = packetTag;
        Network.Proxy.Send(packet, false);
        
        Dev.Log.Warning("VerifyDeviceID!!");
    }

    /// <summary>
    /// Turning on reuses a known device ID or registers to obtain one. Turning off clears the
    /// stored ID on the server and cancels every scheduled local notification.
    /// </summary>
    public void SetNotifyOnOff(bool notify)
    {
        if (notify)
        {
            if (string.IsNullOrEmpty(this.deviceID))
            {
                RegisterDevice();
            }
            else
            {
                ReqSaveDeviceID(this.deviceID);
            }
        }
        else
        {
            ReqSaveDeviceID(string.Empty);
            UnregisterAllLocalNotify();
        }
    }

    /// <summary>
    /// Registering for GetDataRes lets the reply to VerifyDeviceID reach OnEvent; OnDestroy undoes
    /// the registration.
    /// </summary>
    void Awake()
    {
        Initialize();
        GetDataRes.Register(this);
    }

    public void OnEvent(IEvent iEvent)
    {
        if (iEvent is GetDataRes)
        {
            ResDeviceID(iEvent as GetDataRes);
        }
    }

    void OnDestroy()
    {
        GetDataRes.Unregister(this);
    }

    void StartNotifyTimeChecker()
    {
        if (null != timeChecker)
        {
            Dev.Log.Warning("Stop NotifyTime Check : " + timeChecker.GetHashCode());
            StopCoroutine(timeChecker);
            timeChecker = null;
        }

        if (null == timeChecker)
        {
            timeChecker = StartCoroutine(NotifyTimeCheker());
            
            Dev.Log.Warning("Start NotifyTime Check : " + timeChecker.GetHashCode());
        }

    }

    /// <summary>
    /// The keys are copied because UnregisterLocalNotify removes entries from notifyList inside the
    /// loop. E.g. an entry due in 45 s has remainSec 45 &lt; 60, so it and its OS notification are
    /// cancelled. The loop ends once the list is empty.
    /// </summary>
    IEnumerator NotifyTimeCheker()
    {
        while (0 != notifyList.Count)
        {
            List<string> keyList = new List<string>(notifyList.Keys);

            for (int i = 0; i < keyList.Count; ++i)
            {
                string key = keyList[i];
                PushNotify notify = notifyList[key];
                int remainSec = (Convert.ToInt32(
                    (notify.NotifyTime - DateTime.Now).TotalSeconds));

                //만료되었으면 해제
                if (this.cutTime > remainSec)
                {
                    UnregisterLocalNotify(notify.ID);
                }
            }

            yield return new WaitForSeconds(this.cutTime);
        }

        yield break;
    }

    /// <summary>
    /// Replies for other tags are ignored. Any reply with this tag starts a fresh registration,
    /// whatever value it carries.
    /// </summary>
    void ResDeviceID(GetDataRes packet)
    {
        if (0 != packetTag.CompareTo(packet.datatag))
        {
            return;
        }

        RegisterDevice();
    }

    void ReqSaveDeviceID(string id)
    {
        SetDataReq packet = SetDataReq.Instance();
        packet.datatag = packetTag;
        packet.datavalue = id;
        Network.Proxy.Send(packet, false);
    }
	
	/// <summary>
	/// Logs cloud message payloads that arrive as a string or an ISN_Result; other payload types
	/// are ignored.
	/// </summary>
	void OnPushNotify(CEvent cEvent )  { 
		if(cEvent.data is string) {
			string arg = cEvent.data as string;
            Dev.Log.Error(arg);
		}
		
		if(cEvent.data is ISN_Result) {
			ISN_Result arg = cEvent.data as ISN_Result;
            Dev.Log.Error(arg.ToString());
        }
    }
	
	void OnLocalPushNotify(CEvent cEvent )  { 
    }

    /// <summary>
    /// Clears anything scheduled by an earlier run before hooking the listeners and starting push
    /// setup.
    /// </summary>
    void Initialize()
    {
        AndroidNotificationManager.instance.CancelAllLocalNotifications();

        AndroidNotificationManager.instance.addEventListener("notification_id_loaded", OnLocalPushNotify);
        GoogleCloudMessageService.instance.addEventListener("cloud_message_loaded", OnPushNotify);
        GoogleCloudMessageService.instance.InitPushNotifications();
    }

    /// <summary>
    /// The success listener removes itself once an ID arrives, so each call attaches it again.
    /// </summary>
    void RegisterDevice()
    {
        Dev.Log.Warning("GCM Device Register");
        GoogleCloudMessageService.instance.RgisterDevice();

        GoogleCloudMessageService.instance.addEventListener("cloud_message_service_registration_recived", OnReceivedGcmID);
        GoogleCloudMessageService.instance.addEventListener("cloud_message_service_registration_failed", OnFailedGcmID);
    }

    void OnReceivedGcmID()
    {
        deviceID = GoogleCloudMessageService.instance.registrationId;
        Dev.Log.Warning("GCM ID : " + deviceID);
    
        ReqSaveDeviceID(deviceID);

        GoogleCloudMessageService.instance.removeEventListener("cloud_message_service_registration_recived", OnReceivedGcmID);
    }

    void OnFailedGcmID()
    {
        Dev.Log.Error("GCM Regist Fail.....");
    }

    /// <summary>
    /// Unknown IDs are ignored. A found entry is cancelled through its OS handle and removed from
    /// the list.
    /// </summary>
    void CancelLocalNotify(string id)
    {
        PushNotify notify = null;

        if (notifyList.TryGetValue(id, out notify))
        {
            AndroidNotificationManager.instance.CancelLocalNotification(notify.RegID, true);
            notifyList.Remove(id);
            notify = null;

            Dev.Log.Warning("@@localPush unregist ID : " + id);
        }
    }
}
}
