using System;

namespace Alachisoft.GardaRia.Management.Management.Util
{
    /// <summary>
    /// Management steps that span the nodes of a cluster.
    /// </summary>
    public static class ManagementWorkFlow
    {
        /// <summary>
        /// Would make every node of a cluster hold the cluster's server mapping. The cache service
        /// keeps no server mapping and offers no call to read or change one, so this throws
        /// <see cref="NotSupportedException"/>.
        /// </summary>
        public static void UpdateServerMappingConfig(string[] nodes)
        {
            throw new NotSupportedException("The cache service keeps no server mapping to update.");
        }
    }
}
