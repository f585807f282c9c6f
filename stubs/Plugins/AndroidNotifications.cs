// Stand-in for the Android native plugin's notification services (AndroidNotificationManager for local
// notifications, GoogleCloudMessageService for cloud push): not rebuilt. Local notifications are accepted
// and do nothing; the cloud message service is not reached: a device registration gives this device an
// id of its own (the same for each registration of the run), and no cloud message ever arrives.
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
	public const string CLOUD_MESSAGE_SERVICE_REGISTRATION_RECEIVED = "cloud_message_service_registration_recived";

	static GoogleCloudMessageService _instance;
	public static GoogleCloudMessageService instance
	{
		get { return _instance ?? (_instance = new GoogleCloudMessageService()); }
	}

	/// <summary>The device's id once it is registered, else empty.</summary>
	public string registrationId { get; private set; } = string.Empty;

	public void InitPushNotifications() { }

	/// <summary>The device is registered on the next frame: its id is set and the registration-received event follows.</summary>
	public void RgisterDevice()
	{
		Plugins.NextFrame.Run(() =>
		{
			if (string.IsNullOrEmpty(registrationId))
				registrationId = "device-" + System.Guid.NewGuid().ToString("N");
			dispatch(CLOUD_MESSAGE_SERVICE_REGISTRATION_RECEIVED);
		});
	}
}
