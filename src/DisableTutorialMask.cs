/*
 * Pooled event that carries a tutorial ID. Instance takes one from SimplePool with ID cleared, the
 * caller sets ID, and Execute passes it to EventManager handlers.
 */
namespace RALNEZO{
	public class DisableTutorialMask:IEvent{
		public string ID;
		
		override public void Init(){
			ID = string.Empty;
		}
		
		override public void Dispose(){
			Init();
		}
		
		/// <summary>
		/// The object is cleared and returned to the pool once Notify returns, so handlers should
		/// copy ID rather than keep the event.
		/// </summary>
		override public void Execute(){
			EventManager.Inst.Notify(this);
			
			Dispose();
			SimplePool<DisableTutorialMask>.Inst.Release( this );
		}
		
		static public void			EXECUTE(){DisableTutorialMask _event = Instance(); _event.Execute();}
		static public DisableTutorialMask	Instance()
		{
			DisableTutorialMask _event = SimplePool<DisableTutorialMask>.Inst.Create();
			_event.Init();
			return _event;
		}
		
		static public void			Register(EventManager.IHandler handler){ EventManager.Inst.Register ( typeof(DisableTutorialMask), handler); }
		static public void			Unregister(EventManager.IHandler handler){ EventManager.Inst.Unregister ( typeof(DisableTutorialMask), handler); }
	}
}
