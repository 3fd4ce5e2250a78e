namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// What the cache server side shares with its clients: the names of its channels.
    /// </summary>
    public class CacheServer
    {
        /// <summary>
        /// The channels of a cache server, as keys of its address maps
        /// (<see cref="ICacheServer.BindedIp"/>, <see cref="ICacheServer.GetNodeInfo"/>).
        /// </summary>
        public enum Channel
        {
            /// <summary>The socket server clients reach the caches on.</summary>
            TCP_SERVER,
            /// <summary>How the nodes of a cluster reach each other.</summary>
            Cluster,
            /// <summary>How clients reach the server.</summary>
            ClientServer,
            /// <summary>How clients on the same machine reach the server: the client/server binding.</summary>
            IPC = ClientServer,
            /// <summary>The server's management channel.</summary>
            TCP
        }

        /// <summary>
        /// Would register the types management calls carry in the compact form. These calls travel
        /// in the binary form of .NET Remoting, which needs no type registered beforehand, so there
        /// is nothing to register.
        /// </summary>
        public static void RegisterCompactTypes()
        {
        }
    }
}
