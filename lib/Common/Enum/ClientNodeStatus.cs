namespace Alachisoft.GardaRia.Common.Enum
{
    /// <summary>
    /// The state of a client node of a cache, and of the client cache on it.
    /// </summary>
    public enum ClientNodeStatus
    {
        NotAvailable,
        NotRegistered,
        RegisteredWithCorrectInput,
        RegisteredWithWrongInput,
        Unregistered,
        Initializing,
        PendingRestart,
        RemovalInitiated,
        Busy,
        Running,
        Stopping,
        Stopped,
        Enabled,
        Disabled,
        NeverConnected,
        Connected,
        Reconnecting,
        Disconnecting,
        Disconnected,
        Isolated
    }
}
