namespace Galnolio.MvvmCross.Core
{
    /// <summary>
    /// Non means no connection is available.
    /// </summary>
    public enum NetworkConnectionType
    {
        Non,
        Wifi,
        Mobile
    }

    /// <summary>
    /// Network connection.
    /// </summary>
    public interface INetworkConnection
    {
        /// <summary>
        /// Checks the network connection.
        /// </summary>
        NetworkConnectionType CheckNetworkConnection();
    }
}
