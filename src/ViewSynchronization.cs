/// <summary>
/// Options for frequency to synchronize values, used by PhotonView.
/// </summary>
/// \ingroup publicApi
public enum ViewSynchronization
{
    /// <summary>Turns synchronization off.</summary>
    Off,

    /// <summary>Sends changes reliably and skips values that did not change since the last sent ones.</summary>
    /// <remarks>
    /// This keeps all values as they are "meant" to be, without sending things multiple times.
    /// The reliable sends make sure every single update will arrive.
    /// </remarks>
    ReliableDeltaCompressed,

    /// <summary>Unreliably sends the most recent values.</summary>
    /// <remarks>
    /// Sends only the most recent value. Values that might get lost are simply not repeated.
    /// Notice: This can cause older data to get applied at remotes once a new update arrives.
    /// </remarks>
    Unreliable,

    /// <summary>Unreliably sends values in an optimized way, but only if the value changed.</summary>
    UnreliableOnChange
}
