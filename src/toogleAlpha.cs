/*
 * Shows or hides a widget by switching its alpha between zero and its starting value, following
 * presses on the trigger.
 */
using UnityEngine;

namespace RALNEZO
{
public class ToogleAlpha : MonoBehaviour
{
	public GameObject	trigger;
	public bool			showOnStart;

	private UIWidget	widget = null;
	private float		initialAlpha = 1.0f;

	private void Start()
	{
		widget = GetComponent<UIWidget>();
		
		Color color = widget.color;
		initialAlpha = color.a;
		Show (trigger, showOnStart);
		
		// Assigning onPress replaces any earlier press handler. Pressing shows the widget and
		// releasing hides it.
		UIEventListener.Get(trigger).onPress = Show;
	}

	public void Show(GameObject go, bool show)
	{
		Color color = widget.color;
		
		if(false == show) {
			color.a = 0.0f;
		} else {
			color.a = initialAlpha;
		}

		widget.color = color;
	}
}

} // end of namespace DC
