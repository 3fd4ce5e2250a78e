/*
 * Pairs a client node's IP address with its runtime context as a small value object. Equality
 * compares both fields, hashing uses only the IP, and ToString renders both for display.
 */
using System;
using Alachisoft.GardaRia.Common;

namespace Alachisoft.GardaRia.ManagerApp.Data
{
    public class ClientNodeConfig
    {
        private string _ipAddress;
        private RtContextValue _runtimeContext;

        public ClientNodeConfig()
        { }

        public ClientNodeConfig(string ipaddress, RtContextValue runtimeContext)
        {
            _ipAddress = ipaddress;
            _runtimeContext = runtimeContext;
        }

        public RtContextValue ClientRuntimeContext
        {
            get { return _runtimeContext; }
        }

        public String IpAddress
        {
            get { return _ipAddress; }
        }

        /// <summary>
        /// Hashes only the IP address. This stays consistent with Equals, because two equal
        /// instances always share the same IP. Two nodes with the same IP but different contexts
        /// simply land in the same bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return _ipAddress.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            ClientNodeConfig node = obj as ClientNodeConfig;
            if (node != null)
            {
                // String == compares by value, so two separately built instances with the same IP
                // text and the same context value count as equal.
                return node._ipAddress == _ipAddress && node._runtimeContext == _runtimeContext;
            }
            else
            {
                return false;
            }


        }

        public override string ToString()
        {
            return string.Format("IP:{0}, RuntimeContext:{1}", IpAddress, ((RtContextValue)ClientRuntimeContext).ToString());
        }
    }
}
