using System;
using Alachisoft.GardaRia.Common.Net;

namespace Alachisoft.GardaRia.Caching.Statistics
{
    /// <summary>
    /// One member of a clustered cache.
    /// </summary>
    [Serializable]
    public class NodeInfo
    {
        private Address _address;
        private string _subgroupName;

        public NodeInfo(Address address, string subgroupName)
        {
            _address = address;
            _subgroupName = subgroupName;
        }

        /// <summary>The member's cluster address.</summary>
        public Address Address
        {
            get { return _address; }
        }

        /// <summary>The partition or replica group the member belongs to.</summary>
        public string SubgroupName
        {
            get { return _subgroupName; }
        }
    }
}
