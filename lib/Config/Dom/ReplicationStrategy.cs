using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// How a partitioned-replica cache updates the replicas: with each operation or afterwards.
    /// </summary>
    [Serializable]
    public class ReplicationStrategy
    {
        private bool _replicateSynchronous;

        [ConfigurationAttribute("synchronous")]
        public bool ReplicateSynchronous
        {
            get { return _replicateSynchronous; }
            set { _replicateSynchronous = value; }
        }
    }
}
