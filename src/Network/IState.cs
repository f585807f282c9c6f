/*
 * Base for network connection states. ChangeNetState closes the current state, stores the new one
 * and opens it. A null new state throws on Open after the old state is already closed.
 */
using RALNEZO.Network;

namespace RALNEZO.Network
{
    public abstract class IState
    {
        public static IState state = null;
        public static void ChangeNetState(IState newState)
        {
			if( state != null ) state.Close( ) ;
			state = newState ;
			state.Open() ;
        }

		public static int loginCount = 0;


		public abstract void Open();
        public abstract void Close();
    }
}
