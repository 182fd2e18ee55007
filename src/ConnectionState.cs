/// <summary>
/// Lists the connection states, from disconnected through connecting, connected and application
/// initializing.
/// </summary>
public enum ConnectionState
{
    Disconnected,

    Connecting,

    Connected,

    Disconnecting,

    InitializingApplication
}
