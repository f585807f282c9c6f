// Stand-in for the AppsFlyer install/event tracking SDK: analytics, not rebuilt; calls are accepted and kept nowhere.
public static class AppsFlyer
{
	public static void setAppsFlyerKey(string key) { }
	public static void setAppID(string appId) { }
	public static void trackAppLaunch() { }
	public static void setCurrencyCode(string currencyCode) { }
	public static void trackEvent(string eventName, string eventValue) { }
}
