/*
 * Extends a cache identity with the cluster's TCP port, group name and topology, all taken from a
 * server configuration. Equality needs the base name-and-type match plus these cluster values. The
 * hash stays the base one, which is consistent because every equal pair already shares name and
 * type.
 */
using System;
namespace Alachisoft.GardaRia.ManagerApp.Data
{
    [Serializable]
    class ClusterIdentification : CacheIdentification 
    {
        private int _tcpPort;
        private string _groupID;
        private string _topology;

        public ClusterIdentification(Alachisoft.GardaRia.Config.Dom.CacheServerConfig settings)
            : base(settings)
        {
            _tcpPort = settings.Cluster.Channel.TcpPort;
            // The group starts as the cache name but can later be changed on its own through
            // GroupID.
            _groupID = settings.Name;
            _topology = settings.Cluster.Topology;
        }

        public int ServerPort
        {
            get { return _tcpPort; }
            set { _tcpPort = value; }
        }

        public string GroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }

        public string Topology
        {
            get { return _topology; }
            set { _topology = value; }
        }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj)) return false;


            bool isEqual = false;

            // A plain CacheIdentification that passes the base check still ends as false, because
            // isEqual keeps its initial value.
            if (obj is ClusterIdentification)

            {
                ClusterIdentification clusterToConsider = (ClusterIdentification)obj;
                isEqual = ServerPort == clusterToConsider.ServerPort && GroupID.ToLower().CompareTo(clusterToConsider.GroupID.ToLower()) == 0 && Topology.ToLower().CompareTo(clusterToConsider.Topology.ToLower()) == 0;
            }
            else if (obj is Alachisoft.GardaRia.Config.Dom.CacheServerConfig)
            {
                // Against a configuration the port is not compared, only name and topology.
                Alachisoft.GardaRia.Config.Dom.CacheServerConfig cacheToConsider = (Alachisoft.GardaRia.Config.Dom.CacheServerConfig)obj;
                isEqual = GroupID.ToLower().CompareTo(cacheToConsider.Name.ToLower()) == 0 && Topology.ToLower().CompareTo(cacheToConsider.Cluster.Topology.ToLower()) == 0;
            }

            return isEqual;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
