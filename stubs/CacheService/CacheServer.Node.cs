// Part of the stand-in for the GardaRia cache service: the node itself. Its network cards are this
// machine's loopback addresses (every node here is one); its channels are bound as binding.ncconf
// says, else to the --bind address; its ports are the service's own and the cluster ports of the
// registered caches; its host name is this machine's. It holds no licence.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.Config.NewDom;
using Alachisoft.GardaRia.Licensing;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Management.Management;
using Alachisoft.GardaRia.Runtime.Exceptions;

namespace CacheServiceStub
{
    internal partial class CacheServer
    {
        /// <summary>
        /// Binding() reads binding.ncconf afresh on each call, so an address that BindToIP writes
        /// shows at once in BindedIp and GetNodeInfo. A clustered cache takes the ports from its
        /// channel's TcpPort through TcpPort + max(PortRange, 1) − 1: with TcpPort 7800 and
        /// PortRange 2 that is 7800 and 7801, so GetMaxPort gives 7801. PortIsAvailable first
        /// checks those ranges, then starts and stops a listener on the --bind address. The
        /// security calls read and change the shared _security under _sync, and UpdateSecurity
        /// writes it to security.ncconf.
        /// </summary>
        private string BindingPath
        {
            get { return Path.Combine(_dataFolder, "binding.ncconf"); }
        }

        /// <summary>The channels' addresses, an address never set being the --bind address.</summary>
        private NodeBinding Binding()
        {
            NodeBinding binding = new NodeBinding();
            foreach (NodeBinding stored in Read(BindingPath, typeof(NodeBinding)))
                binding = stored;
            if (binding.Cluster == null) binding.Cluster = _bindAddress;
            if (binding.ClientServer == null) binding.ClientServer = _bindAddress;
            return binding;
        }

        /// <summary>Each channel with its address; all but the cluster's are the client/server one.</summary>
        private Hashtable ChannelAddresses()
        {
            NodeBinding binding = Binding();
            Hashtable map = new Hashtable();
            map[Alachisoft.GardaRia.Management.CacheServer.Channel.Cluster] = binding.Cluster;
            map[Alachisoft.GardaRia.Management.CacheServer.Channel.ClientServer] = binding.ClientServer;
            map[Alachisoft.GardaRia.Management.CacheServer.Channel.IPC] = binding.ClientServer;
            map[Alachisoft.GardaRia.Management.CacheServer.Channel.TCP] = binding.ClientServer;
            map[Alachisoft.GardaRia.Management.CacheServer.Channel.TCP_SERVER] = binding.ClientServer;
            return map;
        }

        public string GetHostName()
        {
            return Dns.GetHostName();
        }

        /// <summary>The loopback card's addresses, the --bind address among them.</summary>
        public Hashtable DetectNICs()
        {
            Hashtable nics = new Hashtable();
            string loopbackCard = null;
            foreach (NetworkInterface card in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (card.NetworkInterfaceType != NetworkInterfaceType.Loopback) continue;
                loopbackCard = card.Name;
                foreach (UnicastIPAddressInformation address in card.GetIPProperties().UnicastAddresses)
                {
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                        nics[address.Address.ToString()] = card.Name;
                }
            }
            if (!nics.ContainsKey(_bindAddress))
                nics[_bindAddress] = loopbackCard ?? "loopback";
            return nics;
        }

        /// <summary>Each address must be one of this node's cards, or empty.</summary>
        public void BindToIP(BindedIpMap bindIPMap)
        {
            Hashtable nics = DetectNICs();
            lock (_sync)
            {
                NodeBinding binding = Binding();
                foreach (DictionaryEntry entry in bindIPMap.Map)
                {
                    string address = entry.Value as string ?? string.Empty;
                    if (address.Length > 0 && !nics.ContainsKey(address))
                        throw new ManagementException(address + " is not an address of " + _bindAddress + ".");
                    if ((Alachisoft.GardaRia.Management.CacheServer.Channel)entry.Key == Alachisoft.GardaRia.Management.CacheServer.Channel.Cluster)
                        binding.Cluster = address;
                    else
                        binding.ClientServer = address;
                }
                new ConfigurationBuilder(BindingPath).WriteConfiguration(new object[] { binding });
            }
        }

        public BindedIpMap BindedIp()
        {
            lock (_sync) return new BindedIpMap(ChannelAddresses());
        }

        public NodeInfoMap GetNodeInfo()
        {
            lock (_sync) return new NodeInfoMap(ChannelAddresses());
        }

        /// <summary>Clients reach the caches on the service's own port.</summary>
        public int GetSocketServerPort()
        {
            return _port;
        }

        /// <summary>The ports a registered clustered cache talks on.</summary>
        private static bool UsesPort(CacheServerConfig config, int port)
        {
            if (!IsClustered(config)) return false;
            Alachisoft.GardaRia.Config.Dom.Channel channel = ClusterChannel(config);
            return port >= channel.TcpPort && port < channel.TcpPort + Math.Max(channel.PortRange, 1);
        }

        public int GetMaxPort()
        {
            lock (_sync)
            {
                int maxPort = 0;
                foreach (CacheServerConfig config in _caches.Values)
                {
                    if (!IsClustered(config)) continue;
                    Alachisoft.GardaRia.Config.Dom.Channel channel = ClusterChannel(config);
                    maxPort = Math.Max(maxPort, channel.TcpPort + Math.Max(channel.PortRange, 1) - 1);
                }
                return maxPort;
            }
        }

        public bool PortIsAvailable(int port)
        {
            lock (_sync)
            {
                foreach (CacheServerConfig config in _caches.Values)
                {
                    if (UsesPort(config, port)) return false;
                }
            }
            try
            {
                TcpListener probe = new TcpListener(IPAddress.Parse(_bindAddress), port);
                probe.Start();
                probe.Stop();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public bool NodeIsAllowed(int port, string id)
        {
            lock (_sync)
            {
                foreach (CacheServerConfig config in _caches.Values)
                {
                    if (!string.Equals(config.CacheSettings.Name, id, StringComparison.OrdinalIgnoreCase) && UsesPort(config, port))
                        return false;
                }
                return true;
            }
        }

        /// <summary>The --shutdown-timeout the service was started with.</summary>
        public int GetShutdownTimeout()
        {
            return _shutdownTimeout;
        }

        public ServerLicenseInfo GetServerLicenseInfo()
        {
            ServerLicenseInfo info = new ServerLicenseInfo();
            info._editionID = LicenseManager.EditionId;
            return info;
        }

        public bool VerifyNodeAdministrator(string userId, string password)
        {
            lock (_sync) return _security.IsAdministrator(userId, password);
        }

        /// <summary>This node's accounts are its administrators.</summary>
        public bool VerifyWindowsUser(string nodeName, string userId, string password)
        {
            return VerifyNodeAdministrator(userId, password);
        }

        public bool IsSecurityEnabled()
        {
            lock (_sync) return _security.Enabled;
        }

        public Hashtable GetSecurityMap()
        {
            lock (_sync)
            {
                ArrayList administrators = new ArrayList();
                if (_security.Administrators != null)
                    foreach (Administrator administrator in _security.Administrators)
                        administrators.Add(administrator.Name);
                Hashtable users = new Hashtable();
                if (_security.Caches != null)
                    foreach (CacheUsers cache in _security.Caches)
                        users[cache.Id] = new ArrayList(Array.ConvertAll(cache.Users ?? new CacheUser[0], user => user.Id));
                Hashtable map = new Hashtable();
                map["administrators"] = administrators;
                map["users"] = users;
                return map;
            }
        }

        /// <summary>
        /// Administrators that stay keep their passwords; new ones have none until their account
        /// is set up, so they cannot be verified yet. A map that names no administrator (the
        /// security wizard's API level, or security being disabled) leaves them as they are, so
        /// their accounts stay. Each cache the map's "users" names gets those users, the others
        /// keep theirs.
        /// </summary>
        public void UpdateSecurity(bool securityEnabled, Hashtable securityMap, string domainController, string ldapPort)
        {
            lock (_sync)
            {
                ArrayList names = securityMap != null ? securityMap["administrators"] as ArrayList : null;
                if (names != null && names.Count > 0)
                {
                    List<Administrator> administrators = new List<Administrator>();
                    foreach (string name in names)
                    {
                        Administrator existing = _security.Administrators == null ? null
                            : Array.Find(_security.Administrators, a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
                        administrators.Add(existing ?? new Administrator { Name = name });
                    }
                    _security.Administrators = administrators.ToArray();
                }
                Hashtable users = securityMap != null ? securityMap["users"] as Hashtable : null;
                if (users != null)
                {
                    List<CacheUsers> caches = new List<CacheUsers>(_security.Caches ?? new CacheUsers[0]);
                    foreach (DictionaryEntry cache in users)
                    {
                        caches.RemoveAll(c => string.Equals(c.Id, (string)cache.Key, StringComparison.OrdinalIgnoreCase));
                        caches.Add(new CacheUsers { Id = (string)cache.Key, Users = Array.ConvertAll(((ArrayList)cache.Value).ToArray(), name => new CacheUser { Id = (string)name }) });
                    }
                    _security.Caches = caches.ToArray();
                }
                _security.Enabled = securityEnabled;
                _security.DomainController = domainController;
                _security.LdapPort = ldapPort;
                new ConfigurationBuilder(SecurityPath).WriteConfiguration(new object[] { _security });
            }
        }
    }
}
