// Stand-in for the Facebook SDK (FB, FBResult, Facebook.HttpMethod): a sign-in service, not rebuilt.
// Nobody is logged in here: Init succeeds, while a login attempt and every call made while logged out
// fail, with FBResult.Error set, through the callback that the caller passes, on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST,
		DELETE,
	}
}

public class FBResult
{
	public string Text { get; private set; }
	public string Error { get; private set; }

	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}
}

public static class FB
{
	const string NotLoggedIn = "Not logged in to Facebook (Facebook is not reachable here).";

	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get { return false; } }
	public static string UserId { get { return string.Empty; } }
	public static string AccessToken { get { return string.Empty; } }

	public static void Init(Action onInitComplete, Action<bool> onHideUnity = null)
	{
		Plugins.NextFrame.Run(() =>
		{
			IsInitialized = true;
			if (null != onInitComplete)
				onInitComplete();
		});
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		Fail(callback, "Facebook login failed: Facebook is not reachable here.");
	}

	public static void Logout() { }

	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback, WWWForm formData = null)
	{
		Fail(callback, NotLoggedIn);
	}

	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds,
		int? maxRecipients, string data, string title, Action<FBResult> callback)
	{
		Fail(callback, NotLoggedIn);
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
		string picture, string mediaSource, string actionName, string actionLink, string reference,
		Dictionary<string, string[]> properties, Action<FBResult> callback)
	{
		Fail(callback, NotLoggedIn);
	}

	static void Fail(Action<FBResult> callback, string error)
	{
		if (null == callback)
			return;
		Plugins.NextFrame.Run(() => callback(new FBResult(string.Empty, error)));
	}
}
