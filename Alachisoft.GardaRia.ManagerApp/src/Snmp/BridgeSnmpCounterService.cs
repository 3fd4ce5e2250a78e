/*
 * Polls SNMP counter values for a fixed list of OIDs on a background thread, from the active
 * node's messenger and, when caches are enabled, from one messenger per bridge cache. It publishes
 * each snapshot as a CountersChanged event. Start launches Run, which loops until Stop. A failed
 * pass enters a retry loop that reports N/A values and refreshes ports until the node is running
 * again, then points the messengers at the new ports. Events are posted through the
 * synchronization context captured in the constructor, and messengerLock keeps the polling loop
 * and Dispose from using the messenger list at the same time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Alachisoft.GardaRia.Common.Snmp;
using Alachisoft.GardaRia.Config.Dom;


namespace Alachisoft.GardaRia.ManagerApp.Snmp
{
    class BridgeSnmpCounterService : SnmpCounterService
    {


        public IList<string> Oids;
        private bool stop;

        private IList<SnmpMessenger> snmpMessengers;
        /// <summary>
        /// Counts failed retries before N/A is reported; each successful pass resets it to 2.
        /// </summary>
        private int stabilizer = 2;

        private int threadSleep;
        private bool firstRun = true;
        /// <summary>
        /// Set once N/A values have been published for the current outage; it stops repeat N/A
        /// events and lengthens the retry sleep.
        /// </summary>
        private bool na = false;
        private bool cachesEnable = false;
        private ArrayList bridgeCaches;

        private Hashtable resultBridgeCaches = new Hashtable();
        private int[] bridgeCacheSnmpPorts;

        private Hashtable snmpPorts;

        private IList<CounterBridgeViewModel> resultActiveNode;

        private readonly SynchronizationContext syncContext;

        private readonly object messengerLock = new object();

        private int DecrementStabilizer()
        {
            if (stabilizer >= 0)
                --stabilizer;
            return this.stabilizer;
        }

        public BridgeSnmpCounterService(NodeIdentity Node, string instanceName, IList<string> Oids, bool replicaEnabled, bool bridgeEnable, ArrayList bridgeCaches, bool cachesEnable)
            : base(Node, instanceName, replicaEnabled, bridgeEnable)
        {
            // AsyncOperationManager gives the context of the constructing thread, so every later
            // Post runs its callback on that thread.
            syncContext = AsyncOperationManager.SynchronizationContext;
            this.Oids = Oids;
            stop = false;
            this.bridgeCaches = bridgeCaches;
            this.threadSleep = 1000; //1 second
            this.cachesEnable = cachesEnable;

            if (cachesEnable)
            {
                snmpMessengers = new List<SnmpMessenger>();

                UpdatePorts();
                // With no port table, one messenger per cache is still created on port 0, keeping
                // indexes aligned with bridgeCaches; ReInitializeMessengers assigns the real ports
                // after recovery.
                if (bridgeCacheSnmpPorts == null)
                    bridgeCacheSnmpPorts = new int[bridgeCaches.Count];

                for (int i = 0; i < bridgeCacheSnmpPorts.Length; i++)
                {
                    snmpMessengers.Add(new SnmpMessenger(nodeName, bridgeCacheSnmpPorts[i]));
                }
            }
        }

        /// <summary>
        /// Rebuilds bridgeCacheSnmpPorts by looking up each cache in the base port table. Caches
        /// missing from the table keep port 0. Each cache overwrites retVal, so the result is the
        /// found state of the last cache, or false when there is no table or caches are disabled.
        /// </summary>
        private bool UpdatePorts()
        {
            bool retVal = false;

            snmpPorts = GetSnmpPorts();
            if (snmpPorts != null && cachesEnable)
            {
                bridgeCacheSnmpPorts = new int[bridgeCaches.Count];
                for (int i = 0; i < bridgeCaches.Count; i++)
                {
                    if (snmpPorts.ContainsKey(bridgeCaches[i]))
                    {
                        bridgeCacheSnmpPorts[i] = (int)snmpPorts[bridgeCaches[i]];
                        retVal = true;
                    }
                    else
                        retVal = false;
                }
            }
            return retVal;
        }

        #region [ Public Methods ]

        public void Start()
        {
            Thread t = new Thread(Run) { Name = nodeName + ":" + activeNodeSnmpPort + ":" + InstanceName, IsBackground = true };
            t.Start();
        }

        public void Stop()
        {
            // Only sets the flag; Run exits at its next loop check, which can come after a sleep
            // of up to ten seconds.
            this.stop = true;
        }

        #endregion

        #region [ Private  Methods ]

        private void Run()
        {
            while (!stop)
            {
                // Posted rather than sent, so this pass goes on with the current Oids while the
                // UpdateOids handlers run on the context thread.
                syncContext.Post(delegate
                {
                    OnUpdateOids();
                }, null);

                try
                {
                    // Exceptions are swallowed, leaving resultActiveNode with the previous pass's
                    // list; the Failure flag then picks the branch.
                    resultActiveNode = TryGetValuesAgainstOids(MessengerActive);
                }
                catch (Exception)
                {

                }

                if (Failure)
                {
                    resultActiveNode = new List<CounterBridgeViewModel>();
                    foreach (string oid in Oids)
                    {
                        resultActiveNode.Add(new CounterBridgeViewModel(oid, "N/A"));
                    }

                    // Each retry reports N/A (subject to the stabilizer) and sleeps. It leaves
                    // only when IsRunning and the port refreshes all succeed, and short-circuiting
                    // means ports are re-read only once IsRunning is true.
                    while (!stop)
                    {
                        UpdateCountersListWithNA();

                        if (cachesEnable)
                        {
                            if (IsRunning() && UpdatePorts() && UpdateActivePorts())
                            {
                                break;
                            }
                        }
                        else
                        {
                            if (IsRunning() && UpdateActivePorts())
                            {
                                break;
                            }
                        }
                    }

                    // Ports may have changed during the outage, so the messengers are pointed at
                    // them before the next normal pass.
                    ReInitializeMessengers();
                }
                else
                {
                    na = false;
                    stabilizer = 2;
                    if (cachesEnable)
                    {
                        resultBridgeCaches = new Hashtable();
                        try
                        {
                            // The lock keeps Dispose's thread-pool callback from clearing
                            // snmpMessengers mid-loop. If the list is already null, the indexing
                            // throws and the catch fills in N/A values.
                            lock (messengerLock)
                            {
                                for (int i = 0; i < bridgeCacheSnmpPorts.Length; i++)
                                {
                                    resultBridgeCaches.Add(bridgeCaches[i], TryGetValuesAgainstOids(snmpMessengers[i]));
                                }
                            }
                        }
                        catch
                        {
                            // Partial results are discarded, and each cache gets its own fresh N/A
                            // list.
                            for (int i = 0; i < bridgeCaches.Count; i++)
                            {
                                IList<CounterBridgeViewModel> naValues = new List<CounterBridgeViewModel>();
                                foreach (string oid in Oids)
                                {
                                    naValues.Add(new CounterBridgeViewModel(oid, "N/A"));
                                }
                                resultBridgeCaches[bridgeCaches[i]] = naValues;
                            }
                        }
                    }

                    UpdateCountersList(resultActiveNode, resultBridgeCaches);

                    Thread.Sleep(threadSleep);
                }
            }
        }

        /// <summary>
        /// Publishes on the first failure since construction, and otherwise only when the
        /// stabilizer is below zero and N/A is not yet shown. After a reset to 2, three retries
        /// pass silently (2→1→0→-1) and the fourth publishes. Both MessengerActive and "" map to
        /// the N/A list in the replica table.
        /// </summary>
        private void UpdateCountersListWithNA()
        {
            Hashtable hTable = new Hashtable();
            if (MessengerActive != null)
            {
                hTable.Add(MessengerActive, resultActiveNode);
            }
            hTable.Add("", resultActiveNode);

            if (firstRun || (stabilizer < 0 && !na))
            {
                UpdateCountersList(resultActiveNode, hTable);
                na = true;
                firstRun = false;
            }
            DecrementStabilizer();
            Sleep();
        }

        private void UpdateCountersList(IList<CounterBridgeViewModel> resultActiveNode, Hashtable resultReplicaNode)
        {
            RaiseCounterChangeEvent(new SnmpCounterEventArgs(InstanceName, new SnmpResult(resultActiveNode, resultReplicaNode)));
        }

        private void Sleep()
        {
            // 1000 × 10 = 10 000 ms once N/A is shown, otherwise 1000 × 3 = 3 000 ms.
            int sleepTime = (this.threadSleep * (this.na ? 10 : 3));
            Thread.Sleep(sleepTime);
        }

        IList<CounterBridgeViewModel> TryGetValuesAgainstOids(SnmpMessenger snmpMessenger)
        {
            if (snmpMessenger == null)
                return null;
            return snmpMessenger.GetBridgeValuesAgainstOids(this.Oids);
        }

        /// <summary>
        /// Loops by bridgeCacheSnmpPorts length over snmpMessengers, so both must keep the count
        /// set in the constructor.
        /// </summary>
        private void ReInitializeMessengers()
        {
            if (MessengerActive != null)
            {
                MessengerActive.port = activeNodeSnmpPort;
                MessengerActive.InitializeMessenger();
            }

            lock (messengerLock)
            {
                if (cachesEnable && bridgeCacheSnmpPorts != null && snmpMessengers != null)
                {
                    for (int i = 0; i < bridgeCacheSnmpPorts.Length; i++)
                    {
                        snmpMessengers[i].port = bridgeCacheSnmpPorts[i];
                        snmpMessengers[i].InitializeMessenger();
                    }
                }
            }
        }

        #endregion

        #region [ Event Handling ]

        public event EventHandler<SnmpCounterEventArgs> CountersChanged;


        public void RaiseCounterChangeEvent(SnmpCounterEventArgs args)
        {
            syncContext.Post((o) => OnCountersChange(args),null);
        }

        private void OnCountersChange(SnmpCounterEventArgs e)
        {
            if (CountersChanged != null)
            {
                CountersChanged(this, e);
            }
        }

        public event EventHandler UpdateOids;

        private void OnUpdateOids()
        {
            if (UpdateOids != null)
            {
                UpdateOids(this, null);
            }
        }
        #endregion

        #region IDisposable Members

        private bool disposed = false;

        /// <summary>
        /// Sets the stop flag, then disposes the messengers on a thread-pool thread, so Dispose
        /// does not block while a polling pass holds messengerLock.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                this.Stop();
                ThreadPool.QueueUserWorkItem((o) =>
                {
                    lock (messengerLock)
                    {
                        if (snmpMessengers != null)
                        {
                            foreach (SnmpMessenger snmpMessngr in snmpMessengers)
                            {
                                snmpMessngr.Dispose();
                            }
                            snmpMessengers.Clear();
                            snmpMessengers = null;
                        }
                    }
                });
                disposed = true;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
