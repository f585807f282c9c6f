/*
 * Remembers the character carried by the most recent UpdateAbilityBar event for Character
 * contents. On click, it sends a FullScreenEvent asking to open the character panel with that
 * character. Registering in Awake and unregistering in OnDestroy tie its listening to the object's
 * lifetime.
 */
using System;

using UnityEngine;

using L = DataBinder.LO.Q;

using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance;
using Character = RALNEZO.Content.Flyweight.Character;

namespace RALNEZO
{
    public class CharacterFullScreenOpenButton : MonoBehaviour, EventManager.IHandler
    {
        private	Character		characterFly;
        //-----------------------------------------------------------------------------------------
		void Awake()
		{
			UpdateAbilityBar.Register(this);
		}

        //-----------------------------------------------------------------------------------------
		void OnDestroy()
		{
			UpdateAbilityBar.Unregister(this);
		}
		
		public void OnEvent(IEvent iEvent){
            Type type = iEvent.GetType();
            if (typeof(UpdateAbilityBar) == type) {
                UpdateAbilityBar castEvent = iEvent as UpdateAbilityBar;
            	switch (castEvent.contents) {
					case Define.Contents.Character:
         				// Only Character contents replace the cached character; events for other
         				// contents leave the previous value in place.
         				characterFly		= Character.Extract(castEvent.iContent);
						break;
            	}	
			}
		}
		
		public void OnClick()
		{
			// A click before any character event has arrived does nothing.
			if (null == characterFly) {
				return;
			}
			
    		FullScreenEvent msg = FullScreenEvent.Instance();
    		msg.action		    = Define.FullScreenAction.CharacterPanelOpen;
			msg.characterFly	= characterFly;
    		msg.Execute();
		}
	}
}
