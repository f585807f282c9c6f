/*
 * Pooled event that carries a tutorial ID. Instance gives a cleared instance from SimplePool, and
 * Execute notifies EventManager handlers.
 */
namespace RALNEZO{
	public class ExecutedTutorial:IEvent{
		public string ID;
		
		override public void Init(){
			ID = string.Empty;
		}
		
		override public void Dispose(){
			Init();
		}
		
		/// <summary>
		/// ID is cleared and the object is pooled right after Notify, so the event must not be
		/// reused after Execute.
		/// </summary>
		override public void Execute(){
			EventManager.Inst.Notify(this);
			
			Dispose();
			SimplePool<ExecutedTutorial>.Inst.Release( this );
		}
		
		static public void			EXECUTE(){ExecutedTutorial _event = Instance(); _event.Execute();}
		static public ExecutedTutorial	Instance()
		{
			ExecutedTutorial _event = SimplePool<ExecutedTutorial>.Inst.Create();
			_event.Init();
			return _event;
		}
		
		static public void			Register(EventManager.IHandler handler){ EventManager.Inst.Register ( typeof(ExecutedTutorial), handler); }
		static public void			Unregister(EventManager.IHandler handler){ EventManager.Inst.Unregister ( typeof(ExecutedTutorial), handler); }
	}
}
