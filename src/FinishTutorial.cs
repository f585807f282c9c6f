/*
 * Pooled event with no fields. EXECUTE takes one from SimplePool and passes it to EventManager
 * handlers, after which the same object goes straight back to the pool for the next caller.
 */
namespace RALNEZO{
	public class FinishTutorial:IEvent{
		override public void Init(){}
		override public void Dispose(){Init();}
		
		override public void Execute(){
			EventManager.Inst.Notify(this);
			
			Dispose();
			SimplePool<FinishTutorial>.Inst.Release( this );
		}
		
		static public void			EXECUTE(){FinishTutorial _event = Instance(); _event.Execute();}
		static public FinishTutorial	Instance()
		{
			FinishTutorial _event = SimplePool<FinishTutorial>.Inst.Create();
			_event.Init();
			return _event;
		}
		
		static public void			Register(EventManager.IHandler handler){ EventManager.Inst.Register ( typeof(FinishTutorial), handler); }
		static public void			Unregister(EventManager.IHandler handler){ EventManager.Inst.Unregister ( typeof(FinishTutorial), handler); }
	}
}
