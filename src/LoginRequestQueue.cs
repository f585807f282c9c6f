using System.Collections.Generic;

namespace RALNEZO
{
    /// <summary>
    /// Login requests waiting to be sent. The login states clear it on entry, so that a re-entry
    /// starts from a fresh login.
    /// </summary>
    public static class LoginRequestQueue
    {
        static readonly Queue<IEvent> requests = new Queue<IEvent>();

        public static void Clear()
        {
            requests.Clear();
        }
    }
}
