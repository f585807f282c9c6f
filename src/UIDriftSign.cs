/*
 * Shows one of four drift-direction indicators at a time and restarts a scale tween and an alpha
 * tween on this object whenever one appears. The private Show goes through Hide first, so at most
 * one indicator is active at once. UIDriveDrift reads these four objects to tell whether a prompt
 * is on screen.
 */
using UnityEngine;

namespace RALNEZO {
public class UIDriftSign : MonoBehaviour
{
	// ----------------------------------------
	// Iterator
	// ----------------------------------------
	// ----------------------------------------
	// Type Definition
	// ----------------------------------------
	// ----------------------------------------
	// Public Variable
	// ----------------------------------------
	public GameObject	toLeft;
	public GameObject	toLeftRight;
	public GameObject	toRight;
	public GameObject	toRightLeft;

	// ----------------------------------------
	// Protected & Private Variable
	// ----------------------------------------
    TweenScale scaleTween;
    TweenAlpha alphaTween;

	// ----------------------------------------
	// Event Handler
	// ----------------------------------------
	#region Event Handler
	void Start()
	{
        scaleTween = GetComponent<TweenScale>();
        alphaTween = GetComponent<TweenAlpha>();

        // All four indicators must be assigned, because Hide deactivates each of them without a
        // null check.
        Evaluation.ASSERT(toLeft);
        Evaluation.ASSERT(toLeftRight);
        Evaluation.ASSERT(toRight);
        Evaluation.ASSERT(toRightLeft);

		Hide();
	}	
	#endregion
	
	// ----------------------------------------
	// MonoBehaviour Function
	// ----------------------------------------
	#region MonoBehaviour Function
	public void Show(Define.DriftDirection dir)
	{
		// A direction with no case here, such as None, leaves the current indicator unchanged.
		switch(dir)
		{
		case Define.DriftDirection.Left :		Show(toLeft);		break;
		case Define.DriftDirection.Right :		Show(toRight);		break;
		case Define.DriftDirection.LeftRight :	Show(toLeftRight);	break;
		case Define.DriftDirection.RightLeft :	Show(toRightLeft);	break;
		}
	}
	
	public void Hide()
	{
		toRight.SetActive(false);
		toLeft.SetActive(false);
		toRightLeft.SetActive(false);
		toLeftRight.SetActive(false);
	}

	void Show(GameObject target)
	{
		// Hiding first keeps the previous indicator from staying visible next to the new one.
		Hide();
		target.SetActive(true);

        // Resetting first replays the entrance animation even if the previous run stopped partway.
        alphaTween.ResetToBeginning();
        alphaTween.PlayForward();

        scaleTween.ResetToBeginning();
        scaleTween.PlayForward();
	}
	#endregion
}
} // namespace RALNEZO
