/*
 * Carries counter results in one of two shapes: active and replica node lists, or a bridge node
 * list with a table of bridge caches.
 */
using System.Collections;
using System.Collections.Generic;
using Alachisoft.GardaRia.Common.Snmp;

namespace Alachisoft.GardaRia.ManagerApp.Snmp
{
    class SnmpResult
    {
        public IList<CountersViewModel> activeNodeResult = null;
        public IList<CountersViewModel> replicaNodeResult = null;
        public IList<CounterBridgeViewModel> bridgeNodeResult = null;
        public Hashtable bridgeCachesResult = null;
        /// <summary>
        /// Each constructor sets only its own pair of fields, so the other pair stays null, which
        /// shows the reader which shape this result holds.
        /// </summary>
        public SnmpResult(IList<CountersViewModel> activeNodeResult,
            IList<CountersViewModel> replicaNodeResult)
        {
            this.activeNodeResult = activeNodeResult;
            this.replicaNodeResult = replicaNodeResult;
        }
        public SnmpResult(IList<CounterBridgeViewModel> bridgeNodeResult, Hashtable bridgeCachesResult)
        {
            this.bridgeNodeResult = bridgeNodeResult;
            this.bridgeCachesResult = bridgeCachesResult;
        }
    }
}
