using System.Collections;
using Alachisoft.GardaRia.Bridging.Configuration;

namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The management interface of a bridge server, reached over the network through
    /// <see cref="NBridgeService.GetBridgeServer"/>.
    /// </summary>
    public interface IBridgeServer
    {
        /// <summary>The port the bridge server answers on.</summary>
        int GetBridgeServerPort();

        /// <summary>Whether these credentials may change this node.</summary>
        bool Authorize(byte[] userId, byte[] password);

        BridgeStatus GetBridgeStatus(string bridgeId);

        /// <summary>Every registered bridge (<see cref="BridgeConfiguration"/>), by id.</summary>
        Hashtable GetBridges();

        /// <summary>The configuration of a registered bridge; null when it is not registered.</summary>
        BridgeConfiguration GetBridgeConfiguration(string bridgeId);

        /// <summary>
        /// The UDP port of the SNMP agent of each bridge running on this server and of each of its
        /// caches (an int), by bridge or cache id; <see cref="Common.Snmp.SnmpMessenger"/> reads the
        /// bridge counters there.
        /// </summary>
        Hashtable GetSnmpPorts();

        /// <summary>Whether the bridge runs on this server and this server is its active node.</summary>
        bool IsActiveNode(string bridgeId);

        /// <summary>
        /// Registers a bridge, or replaces the configuration of a registered one when
        /// <paramref name="overwrite"/> is set; a running bridge takes a new configuration as it runs.
        /// </summary>
        void RegisterBridge(BridgeConfiguration config, bool overwrite, bool isHotApply);

        /// <summary>Stops the bridge if it runs and forgets it.</summary>
        void UnRegisterBridge(string bridgeId);

        /// <summary>
        /// Starts a registered bridge; while node security is enabled, only with an
        /// administrator's credentials (as <see cref="Common.EncryptionUtil.Encrypt"/> made them).
        /// </summary>
        void StartBridge(string bridgeId, byte[] userId, byte[] password);

        /// <summary>
        /// Stops a running bridge; <paramref name="isGracefulDown"/> lets it finish what it is
        /// replicating first. Throws when no bridge of that id is registered.
        /// </summary>
        void StopBridge(string bridgeId, bool isGracefulDown);

        /// <summary>Changes the role of one of the bridge's caches (connected, active, master...).</summary>
        void ReplicatorRoleChange(string bridgeId, string cacheId, int bridgeReplicatorRoleValue);

        /// <summary>Has a running bridge copy its master cache's data to the given cache.</summary>
        void StartStateTransfer(string bridgeId, string cacheId);

        /// <summary>How long, in seconds, a graceful stop may take.</summary>
        int GetShutdownTimeout();
    }
}
