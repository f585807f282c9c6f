/*
 * Pooled tutorial event that carries an ID and a type string. Instance takes one from SimplePool
 * with its fields cleared, the caller fills them, and Execute passes it to EventManager handlers.
 */
namespace RALNEZO{
	public class ActivateTutorial:IEvent{
		public string ID;
		public string type;

		
		override public void Init(){
			ID = string.Empty;
			type = string.Empty;
		}
		
		override public void Dispose(){
			Init();
		}
		
		/// <summary>
		/// Once Notify returns, the fields are cleared and the object goes back to the pool, so it
		/// must not be used after Execute.
		/// </summary>
		override public void Execute(){
			EventManager.Inst.Notify(this);
			
			Dispose();
			SimplePool<ActivateTutorial>.Inst.Release( this );
		}
		
		static public void			EXECUTE(){ActivateTutorial _event = Instance(); _event.Execute();}
		static public ActivateTutorial	Instance()
		{
			ActivateTutorial _event = SimplePool<ActivateTutorial>.Inst.Create();
			_event.Init();
			return _event;
		}
		
		static public void			Register(EventManager.IHandler handler){ EventManager.Inst.Register ( typeof(ActivateTutorial), handler); }
		static public void			Unregister(EventManager.IHandler handler){ EventManager.Inst.Unregister ( typeof(ActivateTutorial), handler); }
	}
}
