/*
 * Pooled event reporting an ended tutorial, with its ID, type and exceptionPos, a label the caller
 * sets such as an action's name. Tutorial actions fill one from Instance and send it to
 * EventManager handlers with Execute.
 */
namespace RALNEZO{
	public class TerminateTutorial:IEvent{
		public string ID;
		public string exceptionPos;
		public string type;

		
		override public void Init(){
			ID = string.Empty;
			exceptionPos = string.Empty;
			type = string.Empty;
		}
		
		override public void Dispose(){
			Init();
		}
		
		/// <summary>
		/// Fields are cleared and the object is pooled right after Notify, so handlers must copy
		/// anything they need.
		/// </summary>
		override public void Execute(){
			EventManager.Inst.Notify(this);
			
			Dispose();
			SimplePool<TerminateTutorial>.Inst.Release( this );
		}
		
		static public void			EXECUTE(){TerminateTutorial _event = Instance(); _event.Execute();}
		static public TerminateTutorial	Instance()
		{
			TerminateTutorial _event = SimplePool<TerminateTutorial>.Inst.Create();
			_event.Init();
			return _event;
		}
		
		static public void			Register(EventManager.IHandler handler){ EventManager.Inst.Register ( typeof(TerminateTutorial), handler); }
		static public void			Unregister(EventManager.IHandler handler){ EventManager.Inst.Unregister ( typeof(TerminateTutorial), handler); }
	}
}
