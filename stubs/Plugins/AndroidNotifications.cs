// Stand-in for the Android native plugin's notification services (AndroidNotificationManager for local
// notifications, GoogleCloudMessageService for cloud push): not rebuilt. Local notifications are accepted
// and do nothing; the cloud message service cannot be reached here, so a device registration fails.
using UnionAssets.FLE;

public class AndroidNotificationManager : EventDispatcher
{
	static AndroidNotificationManager _instance;
	public static AndroidNotificationManager instance
	{
		get { return _instance ?? (_instance = new AndroidNotificationManager()); }
	}

	int lastId;

	/// <summary>Accepted and never shown; the id is the handle to cancel it by.</summary>
	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		return ++lastId;
	}

	public void CancelLocalNotification(int id, bool clearFromPrefs = true) { }

	public void CancelAllLocalNotifications() { }
}

public class GoogleCloudMessageService : EventDispatcher
{
	public const string CLOUD_MESSAGE_SERVICE_REGISTRATION_FAILED = "cloud_message_service_registration_failed";

	static GoogleCloudMessageService _instance;
	public static GoogleCloudMessageService instance
	{
		get { return _instance ?? (_instance = new GoogleCloudMessageService()); }
	}

	/// <summary>Empty: no device is ever registered here.</summary>
	public string registrationId { get { return string.Empty; } }

	public void InitPushNotifications() { }

	/// <summary>The registration fails on the next frame, through the registration-failed event.</summary>
	public void RgisterDevice()
	{
		Plugins.NextFrame.Run(() => dispatch(CLOUD_MESSAGE_SERVICE_REGISTRATION_FAILED));
	}
}
