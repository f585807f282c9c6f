/*
 * Keeps one active child of a UIGrid in focus inside a UIScrollView, tweening its scale and alpha
 * up while the previous focus tweens back. Recenter picks the child nearest the panel centre,
 * shifted by current momentum, on enable and every frame the view is pressed. On drag finish it
 * may step one item by drag direction, then HoldCenter moves the panel so the focused child sits
 * in the middle. Clicking a child focuses and centres it.
 */
using System.Linq;
using UnityEngine;

namespace RALNEZO
{
	public class FocusOnCenter : MonoBehaviour
	{
		[System.Serializable]
		public class Option
		{
			public int cellWidth = 200;
			public int cellHeight = 200;
			public float aniamtionTime = 0.15f;

			public Vector3 scaleOnFocus = Vector3.one;
			public Vector3 scaleNoneFocus = Vector3.one;

			public float alphaOnFocus = 1.0f;
			public float alphaNoneFocus = 1.0f;
		}

		public delegate void OnCenter(GameObject center);

		public UIGrid grid;
		public UIScrollView scroll;
		public Option option;
		GameObject center;
		public GameObject Center { get { return center; } }

		public float springStrength = 8.0f;
		/// <summary>
		/// Minimum horizontal touch travel, in UICamera totalDelta units, that steps focus to a
		/// neighbour when a drag ends; OnValidate keeps it non-negative and 0 disables stepping.
		/// </summary>
		public float nextPageThreshold = 0.5f;

		public OnCenter onHoldCetner;
		public OnCenter onCenter;

		/// <summary>
		/// Set when tween settings must be re-applied: after an inspector change, or when a target
		/// first gets its tween component.
		/// </summary>
		bool refreshScale = false;
		bool refreshAlpha = false;
		bool dragFinishing = false;





		void Awake()
		{
			Evaluation.ASSERT(grid);
			Evaluation.ASSERT(scroll);

			grid.cellWidth = option.cellWidth;
			grid.cellHeight = option.cellHeight;
			scroll.onDragFinished += new UIScrollView.OnDragFinished(OnDragFinished);
		}

		void Start()
		{
			Refresh();
		}

		void OnEnable()
		{
			Recenter();
		}

		void Update()
		{
			if (!scroll.Pressed)				return;
			Recenter();
		}

		void OnValidate()
		{
			nextPageThreshold = Mathf.Abs(nextPageThreshold);
			refreshScale = refreshAlpha = true;

			grid.cellWidth = option.cellWidth;
			grid.cellHeight = option.cellHeight;
		}

		void OnDestroy()
		{
			grid = null;
			scroll = null;
		}

		void Recenter()
		{
			if (null == scroll.panel)			return;

			Vector3[] corners = scroll.panel.worldCorners;
			Vector3 center = (corners[0] + corners[2]) * 0.5f;
			// Subtracting momentum times momentumAmount times 0.1 estimates where the content will
			// settle; the momentum is then cleared.
			Vector3 predict = center - (scroll.currentMomentum * (scroll.momentumAmount * 0.1f));
			scroll.currentMomentum = Vector3.zero;

			int centerIndex = 0;
			float closest = float.MaxValue;
			Transform closestChild = null;

			Transform parent = grid.transform;
			for (int i = 0; i < parent.childCount; i++)
			{
				Transform t = parent.GetChild(i);
				// Inactive children are skipped, but centerIndex is still a raw child index,
				// counting them.
				if (!t.gameObject.activeSelf) continue;
				float dist = Vector3.SqrMagnitude(t.position - predict);
				if (dist < closest)
				{
					closest = dist;
					closestChild = t;
					centerIndex = i;
				}
			}

			// When a drag finishes and the nearest child is still the current centre, a horizontal
			// drag past the threshold moves focus one item. A positive delta.x moves to the
			// previous item, a negative one to the next.
			if (dragFinishing && 0 < nextPageThreshold)
			{
				if (null != UICamera.currentTouch 
					&& null != this.center 
					&& parent.GetChild(centerIndex) == this.center.transform
				)
				{
					Vector2 delta = UICamera.currentTouch.totalDelta;

					// Example: with threshold 0.5, a drag of totalDelta.x 30 from child 3 focuses
					// child 2 and -30 focuses child 4; at either end focus stays, and an inactive
					// neighbour is rejected by OnCenterPoint.
					if (delta.x > nextPageThreshold)
					{
						if (centerIndex > 0)
						{
							closestChild = parent.GetChild(centerIndex - 1);
						}
					}
					else if (delta.x < -nextPageThreshold 
						&& centerIndex < parent.childCount - 1)
					{
						closestChild = parent.GetChild(centerIndex + 1);
					}
				}
			}


			OnCenterPoint(closestChild);
		}

		void OnCenterPoint(Transform target)
		{
			// A null, inactive or already focused target changes nothing, so onCenter fires only
			// on a real change.
			if (null != target && target.gameObject.activeSelf && center != target.gameObject)
			{
				Scale(center, false);
				Alpha(center, false);

				center = target.gameObject;
				if(null != onCenter) onCenter(center);

				Scale(center, true);
				Alpha(center, true);
			}
		}

		void Scale(GameObject target, bool isUp)
		{
			if (null == target) return;


			TweenScale tweenScale = target.GetComponent<TweenScale>();
			if (null == tweenScale)
			{
				tweenScale = target.AddComponent<TweenScale>();
				refreshScale = true;
			}

			if (refreshScale)
			{
				tweenScale.from = option.scaleNoneFocus;
				tweenScale.to = option.scaleOnFocus;
				tweenScale.duration = option.aniamtionTime;
				tweenScale.style = UITweener.Style.Once;

				tweenScale.PlayReverse();

				// The flag is shared by all children and cleared after the first target configured
				// with it.
				refreshScale = false;
			}

			if (isUp)tweenScale.PlayForward();
			else tweenScale.PlayReverse();
		}

		void Alpha(GameObject target, bool isBlur)
		{
			if (null == target) return;


			TweenAlpha tweenAlpha = target.GetComponent<TweenAlpha>();
			if (null == tweenAlpha)
			{
				tweenAlpha		= target.AddComponent<TweenAlpha>();
				refreshAlpha	= true;
			}

			if ( refreshAlpha )
			{
				tweenAlpha.from = option.alphaNoneFocus;
				tweenAlpha.to = option.alphaOnFocus;
				tweenAlpha.duration = option.aniamtionTime;
				tweenAlpha.style = UITweener.Style.Once;

				tweenAlpha.PlayReverse();

				refreshAlpha = false;
			}

			if(isBlur) tweenAlpha.PlayForward();
			else tweenAlpha.PlayReverse();
		}

		void OnDragFinished()
		{
			// Stepping by drag direction applies only inside this Recenter call, while
			// dragFinishing is true.
			dragFinishing = true;
			Recenter();
			dragFinishing = false;
			HoldCenter(center.transform, true);
		}

		public void SetCenter(Transform target)
		{
			OnCenterPoint(target);
			HoldCenter(target, true);
		}

		public void SetCenter(Transform target, bool useSpring)
		{
			OnCenterPoint(target);
			HoldCenter(target, useSpring);
		}

		void HoldCenter(Transform target, bool useSpring)
		{
			if (null == target || null == scroll.panel) return;

			Vector3 corner0 = scroll.panel.worldCorners[0];
			Vector3 corner2 = scroll.panel.worldCorners[2];
			Vector3 viewCenter = (corner0 + corner2) * 0.5f;
			Transform panel = scroll.panel.cachedTransform;

			// Both points go into panel-local space so the offset matches panel.localPosition;
			// axes the view cannot scroll along are zeroed below.
			Vector3 c = panel.InverseTransformPoint(target.position);
			Vector3 v = panel.InverseTransformPoint(viewCenter);
			Vector3 offset = c - v;

			if (!scroll.canMoveHorizontally)
				offset.x = 0f;

			if (!scroll.canMoveVertically)
				offset.y = 0f;

			offset.z = 0f;

			// Moving the panel by minus the offset brings the target to the view centre; with
			// useSpring it animates at springStrength, otherwise it jumps and scrollbars update at
			// once.
			Vector3 dest = panel.localPosition - offset;
			if (useSpring)
			{
				SpringPanel.Begin(scroll.panel.cachedGameObject, dest, springStrength);
			}
			else
			{
				panel.localPosition = dest;
				scroll.UpdateScrollbars(false);
			}


			if (null != onHoldCetner)
			{
				onHoldCetner(target.gameObject);
			}
		}

		public void Refresh()
		{
			if (null == grid) return;
			Transform parent = grid.transform;

			for (int i = 0; i < parent.childCount; i++)
			{
				Transform child = parent.GetChild(i);
				if (child.gameObject.activeSelf)
				{
					// Each active child is focused in turn, so the last one ends focused and
					// earlier ones tween back before Recenter picks the nearest.
					OnCenterPoint(child);
					UIEventListener.Get(child.gameObject).onClick += ClickOnCenter;
				}
			}

			Recenter();
		}

		void ClickOnCenter(GameObject go)
		{
			if (center != go)
			{
				SetCenter(go.transform);
			}
		}
	}
}
