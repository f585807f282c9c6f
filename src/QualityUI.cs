/*
 * A pooled event that carries three quality flags to every handler registered for QualityUI.
 * Instance takes an object from the pool with all flags cleared, and the caller sets flags and
 * calls Execute. Execute notifies handlers, clears the flags and returns the object to the pool,
 * so it must not be used afterward.
 */
namespace RALNEZO
{
	public class QualityUI : IEvent
	{
		public bool toggle = false;
		public bool increase = false;
		public bool decrease = false;

		public override void Init ()
		{
			toggle = false;
			increase = false;
			decrease = false;
		}
		
		public override void Dispose ()
		{
			toggle = false;
			increase = false;
			decrease = false;
		}
		
		public override void Execute ()
		{
			Singleton<EventManager>.Inst.Notify (this);
			Dispose ();

			Singleton<SimplePool<QualityUI>>.Inst.Release (this);
		}

		public static void EXECUTE ()
		{
			QualityUI cmd = Instance ();
			cmd.Execute ();
		}

		public static QualityUI Instance ()
		{
			QualityUI instance = Singleton<SimplePool<QualityUI>>.Inst.Create ();
			instance.Init ();

			return instance;
		}
		
		public static void Register(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Register(typeof(QualityUI), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(QualityUI), handler);
		}
	}

}
