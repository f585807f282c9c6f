/*
 * Shows a left or right drift hint arrow when the player enters the drift notice zone after a
 * YouCanDrift event has set the direction. The arrow is hidden on leaving the zone or on any
 * DriftInput. The component removes itself when the preference disables the sign or when the mode
 * is PvP or crew battle.
 */
using UnityEngine;

namespace RALNEZO
{
	public class DriftActionSign : MonoBehaviour, EventManager.IHandler
	{
        public GameObject right;
        public GameObject left;

		/// <summary>
		/// Direction from the last YouCanDrift; None means no hint is pending and the arrows stay
		/// hidden.
		/// </summary>
		Define.DriftDirection dir = Define.DriftDirection.None;
		
		public void OnEvent(IEvent iEvent)
		{
            if (iEvent is YouCanDrift)
            {
                YouCanDrift evt = iEvent as YouCanDrift;
                dir = evt.toRight ? Define.DriftDirection.Right : Define.DriftDirection.Left;
            }
            else if (iEvent is PlayerCollision)
            {
                OnDriftArea(iEvent as PlayerCollision);
            }
            else if (iEvent is DriftInput)
            {
                Reset();
            }
		}
		
		void Awake()
		{
			if( false == Pref.Inst.drift.inputArea.showDriftActionSign 
				|| IngameAttb.INST.Type == Define.IngameType.PvpMode
				|| IngameAttb.INST.Type == Define.IngameType.CrewBattleMode)
			{
				gameObject.SetActive( false );
				// Destroy is deferred, so the rest of Awake still runs and registers; OnDestroy
				// then unregisters.
				Destroy( this );
			}

			Evaluation.ASSERT( right );
			Evaluation.ASSERT( left );

			right.SetActive( false );
			left.SetActive( false );								

			YouCanDrift.Register( this );
			PlayerCollision.Register( this );
            DriftInput.Register(this);
		}
		
		void OnDestroy()
		{
			YouCanDrift.Unregister( this );
			PlayerCollision.Unregister( this );
            DriftInput.Unregister(this);
		}
		
		void OnDriftArea( PlayerCollision evt )
		{
			if( Layers.Inst.driftNoticeZoneLayer != evt.col.layer )
				return;
			
			if( Define.DriftDirection.None == dir )
				return;
			
			// Within the notice layer, entering the collider named 0 shows the arrow and leaving
			// the one named 3 clears it.
			if( "0" == evt.col.name && Define.ColState.Enter == evt.colState )
			{
				if( Define.DriftDirection.Right == dir )
				{
					right.SetActive( true );
				}
				else if( Define.DriftDirection.Left == dir )
				{
					left.SetActive( true );
				}
				else
				{
					Reset();
					
					Evaluation.ASSERT( false );
				}
			}
			else if( "3" == evt.col.name && Define.ColState.Exit == evt.colState )
			{
				Reset();
			}
		}		
		
		void Reset()
		{
			dir = Define.DriftDirection.None;
			right.SetActive( false );
			left.SetActive( false );
		}
	}
}
