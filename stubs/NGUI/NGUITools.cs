// Part of the NGUI stand-in (the user-interface kit): helper functions on objects, text and math.
using System.Text.RegularExpressions;
using UnityEngine;

public static partial class NGUITools
{
	static float mGlobalVolume = 1f;

	/// <summary>The volume of UI sounds (0..1).</summary>
	public static float soundVolume
	{
		get { return mGlobalVolume; }
		set { mGlobalVolume = Mathf.Clamp01(value); }
	}

	/// <summary>Nothing is heard in the stand-in, so no audio source plays the clip: null.</summary>
	public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f, 1f); }
	public static AudioSource PlaySound(AudioClip clip, float volume) { return PlaySound(clip, volume, 1f); }
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch) { return null; }

	/// <summary>A new empty child object of the parent, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		Attach(parent, go);
		return go;
	}

	/// <summary>A copy of the prefab made a child of the parent, reset to the parent's origin and layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		Attach(parent, go);
		return go;
	}

	static void Attach(GameObject parent, GameObject go)
	{
		if (go == null || parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = typeof(T).Name;
		return go.AddComponent<T>();
	}

	/// <summary>A new widget of type T under the parent, drawn above the widgets already there.</summary>
	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = CalculateNextDepth(go);
		T widget = AddChild<T>(go);
		widget.width = 100;
		widget.height = 100;
		widget.depth = depth;
		return widget;
	}

	public static int CalculateNextDepth(GameObject go)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
			depth = Mathf.Max(depth, w.depth);
		return depth + 1;
	}

	public static T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		return comp;
	}

	/// <summary>The first component of type T on the object or on one of its parents.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go != null ? FindInParents<T>(go.transform) : null;
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static GameObject GetRoot(GameObject go)
	{
		if (go == null) return null;
		Transform t = go.transform;
		while (t.parent != null) t = t.parent;
		return t.gameObject;
	}

	public static bool GetActive(Behaviour mb)
	{
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	public static void SetActive(GameObject go, bool state) { SetActive(go, state, true); }

	public static void SetActive(GameObject go, bool state, bool compatibilityMode)
	{
		if (go == null) return;
		go.SetActive(state);
	}

	public static void SetActiveSelf(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	/// <summary>Turns every child of the object on or off (the object itself is left alone).</summary>
	public static void SetActiveChildren(GameObject go, bool state)
	{
		if (go == null) return;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i) t.GetChild(i).gameObject.SetActive(state);
	}

	/// <summary>Destroys the object at the end of the frame, detaching a GameObject from its parent now.</summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void DestroyImmediate(Object obj)
	{
		if (obj != null) Object.DestroyImmediate(obj);
	}
}

/// <summary>Part of the NGUI stand-in: text helpers.</summary>
public static partial class NGUIText
{
	static readonly Regex mSymbols = new Regex(
		@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bius]|/?sub|/?sup|/?c|url=[^\]]*|/url)\]");

	/// <summary>The text without its encoded symbols: colours ([rrggbb], [-]) and styles ([b], [/b], ...).</summary>
	public static string StripSymbols(string text)
	{
		if (string.IsNullOrEmpty(text)) return text;
		return mSymbols.Replace(text, "");
	}
}

/// <summary>Part of the NGUI stand-in: math helpers.</summary>
public static partial class NGUIMath
{
	/// <summary>One frame of a spring: moves a share of the way, larger for a stronger spring.</summary>
	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return Vector3.Lerp(from, to, Mathf.Clamp01(strength * deltaTime));
	}

	public static float SpringLerp(float from, float to, float strength, float deltaTime)
	{
		return Mathf.Lerp(from, to, Mathf.Clamp01(strength * deltaTime));
	}
}
