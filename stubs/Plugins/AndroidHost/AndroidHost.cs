// Stand-in for the game's Android host: the Java activity that the game's own bridge
// (DC.Android.AndroidManager) asks for what only the device can do. It answers as the host does,
// by a message to the named GameObject (UnitySendMessage). Only what AndroidManager asks.
using UnityEngine;

public static class AndroidHost
{
	/// <summary>
	/// The store's licence check. There is no store here, so the answer is always a refusal:
	/// "NOT_LICENSED".
	/// </summary>
	public static void CheckLicense(string gameObjectName, string callbackMethod)
	{
		UnitySendMessage(gameObjectName, callbackMethod, "NOT_LICENSED");
	}

	static void UnitySendMessage(string gameObjectName, string method, string message)
	{
		GameObject go = GameObject.Find(gameObjectName);
		if (go != null) go.SendMessage(method, message);
	}
}
