namespace Zenbeto.Network
{
    /// <summary>
    /// Why the connection to the game server ended. Manager.LastConnectionError keeps the last one,
    /// and the Disconnected state reads its reason.
    /// </summary>
    public class ConnectionError
    {
        public enum Type
        {
            TryConnectionTimeout,   // the connect did not succeed within BinaryProperty.connectionTimeout
            ResponseTimeout,        // a request got no answer within BinaryProperty.responseTimeout
            ConnectFailed,          // the socket could not connect (refused, bad address)
            ConnectionLost,         // the server closed the connection or a read or write failed
            SessionExpired,         // the server answered -18; the next login makes a new session
        }

        public Type reason;
        public string message;

        public ConnectionError(Type reason, string message)
        {
            this.reason = reason;
            this.message = message;
        }

        public override string ToString()
        {
            return reason + " : " + message;
        }
    }
}
