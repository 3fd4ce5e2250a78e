namespace Alachisoft.GardaRia.Management.RPC
{
    /// <summary>
    /// Settings of the requests this process makes to cache and bridge servers.
    /// </summary>
    public static class RPCService
    {
        private static bool _enableTracing;

        /// <summary>
        /// Whether each request is written to <see cref="System.Diagnostics.Trace"/>: the server,
        /// the call and how long it took.
        /// </summary>
        public static bool EnableTracing
        {
            get { return _enableTracing; }
            set { _enableTracing = value; }
        }
    }
}
