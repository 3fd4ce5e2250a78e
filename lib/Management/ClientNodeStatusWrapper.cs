using System;
using Alachisoft.GardaRia.Common.Enum;

namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// How a node stands as a client of a cache, as <see cref="ICacheServer.GetClientNodeStatus"/>
    /// reports it.
    /// </summary>
    [Serializable]
    public class ClientNodeStatusWrapper
    {
        public ClientNodeStatus value;

        public ClientNodeStatusWrapper(ClientNodeStatus status)
        {
            value = status;
        }
    }
}
