using System;
using System.Collections;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Management.ServiceControl;
using Alachisoft.GardaRia.ServiceControl;

namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// A connection to the cache service of one node, of the product of the current runtime
    /// context (<see cref="RuntimeContext.CurrentContext"/>), on its default port. It connects
    /// when made, in <see cref="Initialize"/>, and throws
    /// <see cref="Runtime.Exceptions.ManagementException"/> when the node does not answer.
    /// </summary>
    public class CacheServiceClient
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        /// <summary>The node's management interface; null before <see cref="Initialize"/>.</summary>
        protected ICacheServer _server;

        /// <summary>The node, as the caller named it.</summary>
        protected string _address;

        private Action<CredentialsEventArgs> _getCredentials;

        /// <param name="getCredentials">
        /// Asks for the credentials of a node reached over SSH. Every node here is reached through
        /// its cache service, so it is kept but not asked.
        /// </param>
        public CacheServiceClient(string address, Action<CredentialsEventArgs> getCredentials)
        {
            _address = address;
            _getCredentials = getCredentials;
            Initialize();
        }

        public ICacheServer CacheServer
        {
            get { return _server; }
        }

        /// <summary>Connects to the node's cache service.</summary>
        protected virtual void Initialize()
        {
            CacheService service = RuntimeContext.CurrentContext == RtContextValue.JVCACHE
                ? (CacheService)new JvCacheRPCService(_address) : new GardaRiaRPCService(_address);
            _server = service.GetCacheServer(Timeout);
        }

        /// <summary>
        /// The node's clustered caches (<see cref="Config.Dom.CacheServerConfig"/>), by id, asked
        /// for with the credentials of <see cref="Security"/>.
        /// </summary>
        public virtual Hashtable GetServerCaches()
        {
            return GetServerCaches(Security.UserName, Security.Passwd);
        }

        /// <summary>
        /// The node's clustered caches (<see cref="Config.Dom.CacheServerConfig"/>), by id; throws
        /// <see cref="Runtime.Exceptions.SecurityException"/> when the credentials may not see them.
        /// </summary>
        public virtual Hashtable GetServerCaches(string userId, string password)
        {
            Hashtable caches = new Hashtable();
            IDictionaryEnumerator entry = _server.GetCacheProps(EncryptionUtil.Encrypt(userId), EncryptionUtil.Encrypt(password)).GetEnumerator();
            while (entry.MoveNext())
            {
                Config.Dom.CacheServerConfig config = entry.Value as Config.Dom.CacheServerConfig;
                if (config != null && config.CacheType == "clustered-cache")
                    caches[entry.Key] = config;
            }
            return caches;
        }
    }
}
