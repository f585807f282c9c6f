/*
 * Shows this object while fuel is in the warning state, hides it otherwise, and destroys it at
 * game over. Awake registers for events before deactivating the object, and that registration is
 * what lets FuelChanged turn it back on while it is hidden.
 */
using UnityEngine;

namespace RALNEZO {
public class UIFuelWarningScreen : MonoBehaviour, EventManager.IHandler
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
	// ----------------------------------------
	// Protected & Private Variable
	// ----------------------------------------
	bool isWarning;
	
	// ----------------------------------------
	// Event Handler
	// ----------------------------------------
	#region Event Handler
	void Awake()
	{
		FuelChanged.Register(this);
		GameOver.Register(this);
		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		FuelChanged.Unregister(this);
		GameOver.Unregister(this);
	}
	#endregion
	
	// ----------------------------------------
	// IEventHandler implements
	// ----------------------------------------
	#region IEventHandler implements
	public void OnEvent(IEvent iEvent)
	{
		if(iEvent is FuelChanged)
		{
			FuelChanged my = iEvent as FuelChanged;
			
			// A repeated event with an unchanged warning flag does nothing.
			if(my.warning == isWarning)
				return;
			
			// isWarning starts false, which matches the object being inactive after Awake, so the
			// first warning event switches it on.
			isWarning = my.warning;
			gameObject.SetActive(isWarning);
		}
		else if(iEvent is GameOver)
		{
			Destroy(gameObject);
		}
	}
	#endregion
}
} // namespace RALNEZO
