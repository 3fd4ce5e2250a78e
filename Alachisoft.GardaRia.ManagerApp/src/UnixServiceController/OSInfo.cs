namespace UnixServiceController
{
    /// <summary>
    /// The operating system a node runs, which decides how its services are controlled: through
    /// the Windows service controller, or through the service itself.
    /// </summary>
    public enum OSInfo
    {
        Windows,
        Linux
    }
}
