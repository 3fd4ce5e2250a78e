using System;
using Alachisoft.GardaRia.Common;

namespace Alachisoft.GardaRia.ManagerApp.Data
{
    /// <summary>
    /// A node that holds local caches, as the key of the local cache maps: the node's address
    /// and the product whose service keeps the caches there.
    /// </summary>
    public class LocalNodeConfig
    {
        private string _ipAddress;
        private RtContextValue _runtimeContext;

        public LocalNodeConfig(string ipaddress, RtContextValue runtimeContext)
        {
            _ipAddress = ipaddress;
            _runtimeContext = runtimeContext;
        }

        public RtContextValue RuntimeContext
        {
            get { return _runtimeContext; }
        }

        public String IpAddress
        {
            get { return _ipAddress; }
        }

        /// <summary>
        /// The hash uses only the address, which agrees with Equals because equal nodes always
        /// share an address.
        /// </summary>
        public override int GetHashCode()
        {
            return _ipAddress.GetHashCode();
        }

        /// <summary>
        /// Two nodes are equal only when both address and runtime context match; anything that is
        /// not a LocalNodeConfig, including null, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            LocalNodeConfig node = obj as LocalNodeConfig;
            if (node != null)
            {
                return node._ipAddress == _ipAddress && node._runtimeContext == _runtimeContext;
            }
            else
            {
                return false;
            }
        }
    }
}
