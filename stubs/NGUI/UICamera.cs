// Part of the NGUI stand-in (the user-interface kit): the event dispatcher. Nothing is drawn;
// Click, Press, Drag and DragTo are the stand-in's entries for a touch on a given object, and send the messages
// NGUI sends to it (which reach UIEventListener, UIButton and the scripts); Raycast finds the
// widget collider under a screen point.
using System.Collections.Generic;
using UnityEngine;

public partial class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 lastPos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public Camera pressedCam;
		public GameObject last;
		public GameObject current;
		public GameObject pressed;
		public GameObject dragged;
		public float clickTime;
		public bool pressStarted;
	}

	public static List<UICamera> list = new List<UICamera>();
	public static UICamera current;
	public static Camera currentCamera;
	public static MouseOrTouch currentTouch;
	public static int currentTouchID = -1;
	public static GameObject hoveredObject;
	public static GameObject selectedObject;
	public static bool isDragging;

	public Camera cachedCamera { get { return GetComponent<Camera>(); } }

	/// <summary>The camera of the first event camera, as NGUI gives it.</summary>
	public static Camera mainCamera
	{
		get { return list.Count > 0 && list[0] != null ? list[0].cachedCamera : null; }
	}

	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	protected virtual void OnDisable() { list.Remove(this); }

	/// <summary>
	/// Nothing is drawn: a screen point hits the box collider of an object under a UIRoot whose box
	/// holds it, the UI's units being screen pixels from the screen's centre; of several, the one of
	/// the highest widget depth.
	/// </summary>
	public static bool Raycast(Vector3 inPos, out RaycastHit hit)
	{
		hit = default(RaycastHit);
		Vector3 p = new Vector3(inPos.x - Screen.width * 0.5f, inPos.y - Screen.height * 0.5f, 0f);
		int best = int.MinValue;
		foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider)))
		{
			if (!box.enabled || !box.gameObject.activeInHierarchy || box.gameObject.GetComponentInParent(typeof(UIRoot)) == null) continue;
			Bounds b = box.bounds;
			if (p.x < b.min.x || p.x > b.max.x || p.y < b.min.y || p.y > b.max.y) continue;
			UIWidget widget = box.GetComponent<UIWidget>();
			int depth = widget != null ? widget.depth : 0;
			if (depth <= best) continue;
			best = depth;
			hit.collider = box;
		}
		return hit.collider != null;
	}

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	static bool BeginTouch(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		// A touch only lands on an object with a collider that is on.
		Collider col = go.GetComponent<Collider>();
		if (col == null || !col.enabled) return false;
		current = list.Count > 0 ? list[0] : null;
		currentCamera = current != null ? current.cachedCamera : null;
		currentTouchID = -1;
		if (currentTouch == null) currentTouch = new MouseOrTouch();
		currentTouch.current = go;
		currentTouch.last = go;
		currentTouch.pressedCam = currentCamera;
		hoveredObject = go;
		return true;
	}

	/// <summary>
	/// A tap on the object: it becomes the selected object and gets the "OnClick" message, as a
	/// press and release on its collider would give. False when the object could not be touched.
	/// </summary>
	public static bool Click(GameObject go)
	{
		if (!BeginTouch(go)) return false;
		currentTouch.pressed = go;
		currentTouch.delta = Vector2.zero;
		currentTouch.totalDelta = Vector2.zero;
		currentTouch.clickTime = Time.time;
		selectedObject = go;
		Notify(go, "OnClick", null);
		currentTouch.pressed = null;
		return true;
	}

	/// <summary>
	/// A drag on the object from the middle of its collider's box to a point of it, given as fractions
	/// (0..1) of its width and height from the lower left: "OnPress", "OnDrag" with the move and the
	/// release there, the touch's position being that point on the screen (as Raycast reads it).
	/// False when the object could not be touched.
	/// </summary>
	public static bool DragTo(GameObject go, Vector2 to)
	{
		if (!BeginTouch(go)) return false;
		Bounds b = go.GetComponent<Collider>().bounds;
		Vector2 screen = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
		currentTouch.pos = new Vector2(b.center.x, b.center.y) + screen;
		Press(go, true);
		Drag(go, new Vector2(b.min.x + b.size.x * to.x, b.min.y + b.size.y * to.y) + screen - currentTouch.pos);
		currentTouch.dragged = null;
		Press(go, false);
		return true;
	}

	/// <summary>A press (true) or release (false) on the object: the "OnPress" message.</summary>
	public static bool Press(GameObject go, bool pressed)
	{
		if (!BeginTouch(go)) return false;
		currentTouch.pressed = pressed ? go : null;
		currentTouch.pressStarted = pressed;
		if (pressed)
		{
			currentTouch.delta = Vector2.zero;
			currentTouch.totalDelta = Vector2.zero;
			selectedObject = go;
		}
		Notify(go, "OnPress", pressed);
		return true;
	}

	/// <summary>
	/// The pressed touch moved by delta (screen pixels) over the object: the touch's position moves
	/// and the object gets the "OnDrag" message with the delta, as NGUI sends it.
	/// </summary>
	public static bool Drag(GameObject go, Vector2 delta)
	{
		if (!BeginTouch(go)) return false;
		currentTouch.lastPos = currentTouch.pos;
		currentTouch.pos += delta;
		currentTouch.delta = delta;
		currentTouch.totalDelta += delta;
		currentTouch.dragged = go;
		isDragging = true;
		Notify(go, "OnDrag", delta);
		isDragging = false;
		return true;
	}
}
