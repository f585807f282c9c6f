/*
 * Swaps a widget to its standard-definition layout on narrower screens. An aspect ratio above 1.37
 * counts as HD and leaves the widget alone. Otherwise Start copies the four anchors and the local
 * position from the SD reference widget, and then removes this component.
 */
using UnityEngine;

namespace RALNEZO
{
	public class SwitchSD : MonoBehaviour
	{
		public Transform		SD;
		
		public static bool IsHDSize { get
		{
			float aspectRatio = (float)(Screen.width) / (float)(Screen.height);
			// For example, 1920x1080 gives 1.78 and counts as HD, while 1024x768 gives 1.33 and
			// does not.
			if(1.37f < aspectRatio) return true;
			return false;
		}	}

		private UIWidget			hdWidget;
		private UIWidget			sdWidget;
		
		void Start()
		{
			Evaluation.ASSERT(SD);

			hdWidget = GetComponent<UIWidget>();
			sdWidget = SD.gameObject.GetComponent<UIWidget>();

			Evaluation.ASSERT(hdWidget);
			Evaluation.ASSERT(sdWidget);

			Switch();
		}

		private void Switch()
		{
			if(IsHDSize) {
				return;
			}

			hdWidget.ResetAnchors();

			hdWidget.topAnchor.target = sdWidget.topAnchor.target;
			hdWidget.topAnchor.Set(sdWidget.topAnchor.relative, sdWidget.topAnchor.absolute);

			hdWidget.bottomAnchor.target = sdWidget.bottomAnchor.target;
			hdWidget.bottomAnchor.Set(sdWidget.bottomAnchor.relative, sdWidget.bottomAnchor.absolute);

			hdWidget.leftAnchor.target = sdWidget.leftAnchor.target;
			hdWidget.leftAnchor.Set(sdWidget.leftAnchor.relative, sdWidget.leftAnchor.absolute);

			hdWidget.rightAnchor.target = sdWidget.rightAnchor.target;
			hdWidget.rightAnchor.Set(sdWidget.rightAnchor.relative, sdWidget.rightAnchor.absolute);

			transform.localPosition = SD.localPosition;

			Destroy(this);
		}
	}
}
