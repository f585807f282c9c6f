// Stand-in for the Android native plugin's dialogs (AndroidMessage, AndroidRateUsPopUp): no screen here, so
// a dialog is written to the log and stays open. The last rate dialog is kept (Last); Press answers it as
// the player's press of one of its buttons would.
using System;
using UnityEngine;

public enum AndroidDialogResult
{
	RATED,
	REMIND,
	DECLINED,
}

public class AndroidMessage
{
	public static AndroidMessage Create(string title, string message)
	{
		Debug.Log("[AndroidMessage] " + title + ": " + message);
		return new AndroidMessage();
	}
}

public class AndroidRateUsPopUp
{
	public event Action<AndroidDialogResult> OnComplete;

	public static AndroidRateUsPopUp Last;
	public string title, message, url;

	public static AndroidRateUsPopUp Create(string title, string message, string url)
	{
		Debug.Log("[AndroidRateUsPopUp] " + title + ": " + message + " (" + url + ")");
		return Last = new AndroidRateUsPopUp { title = title, message = message, url = url };
	}

	public void Press(AndroidDialogResult result)
	{
		if (OnComplete != null) OnComplete(result);
	}
}
