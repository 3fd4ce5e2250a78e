/*
 * Polls SNMP counters for one cache on a background thread and hands the results to the UI thread.
 * The constructor captures the creating thread's synchronization context and, with replication on,
 * resolves the replica port and builds its messenger; Start then runs Run in a loop. Each
 * successful round queries the active node, then the replica, and posts CountersChanged. When the
 * base class reports Failure, Run stays in an outage loop that publishes N/A values sparingly
 * until the server is running and its ports resolve, then repoints the messengers. Stop sets a
 * flag that both loops check, and Dispose also releases the replica messenger.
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
    /// <summary>
    /// Same polling scheme as the bridge service, but for one active node and an optional replica
    /// named instance + "-replica".
    /// </summary>
    class CacheSnmpCounterService : SnmpCounterService, IDisposable
    {

        /// <summary>
        /// The same OID list goes to both messengers, and every N/A list has one entry per OID in
        /// this order.
        /// </summary>
        public IList<string> Oids;
        /// <summary>
        /// Checked only at the top of each outer round and each outage retry, so Stop takes effect
        /// after the current sleep or query ends.
        /// </summary>
        private bool stop;

        /// <summary>
        /// Stays null when replication is off, so replica queries then yield null.
        /// </summary>
        private SnmpMessenger _replicaMessenger;

        /// <summary>
        /// Base interval in milliseconds: the pause between successful rounds, and the multiplier
        /// Sleep uses during outages.
        /// </summary>
        private int threadSleep;
        private int replicaNodeSnmpPort;
        private Hashtable snmpPorts;
        private IList<CountersViewModel> resultActiveNode;
        /// <summary>
        /// Never assigned when replication is off, so SnmpResult receives null for the replica
        /// slot.
        /// </summary>
        private IList<CountersViewModel> resultReplicaNode;

        private readonly SynchronizationContext syncContext;

        /// <summary>
        /// Floors at -1. After a reset to 2, three failed rounds give 1, 0, -1, and the fourth
        /// round sees a negative value and publishes N/A. The return value is not used by the code
        /// shown.
        /// </summary>
        private int DecrementStabilizer()
        {
            if (stabilizer >= 0)
                --stabilizer;
            return this.stabilizer;
        }

        /// <summary>
        /// For an instance named "c1", the port table is searched for "c1-replica".
        /// </summary>
        private string replicaCacheName
        { get { return InstanceName + "-replica"; } }

        private int stabilizer = 2;

        private bool firstRun = true;
        private bool na = false;

        private SnmpMessenger MessengerReplica
        {
            get
            {
                if (_replicaMessenger != null)
                    return _replicaMessenger;

                return null;
            }
        }

        /// <summary>
        /// Port resets to 0 first, so a missing replica entry leaves 0 and returns false, which
        /// keeps the outage loop retrying.
        /// </summary>
        private bool UpdatePorts()
        {
            bool retVal = false;
            replicaNodeSnmpPort = 0;

            // A null table leaves the port at 0 and returns false.
            snmpPorts = GetSnmpPorts();
            if (snmpPorts != null)
            {
                if (snmpPorts.ContainsKey(replicaCacheName))
                {
                    replicaNodeSnmpPort = (int)snmpPorts[replicaCacheName];
                    retVal = true;
                }
                else
                    retVal = false;
            }
            return retVal;
        }

        public CacheSnmpCounterService(NodeIdentity Node, string instanceName, IList<string> Oids, bool replicaEnabled, bool bridgeEnable)
            : base(Node, instanceName, replicaEnabled, bridgeEnable)
        {
            syncContext = AsyncOperationManager.SynchronizationContext;
            this.Oids = Oids;
            stop = false;
            threadSleep = 1000;

            // Without replication no replica messenger exists, and MessengerReplica stays null.
            if (replicaEnabled)
            {
                UpdatePorts();
                // Created even when no port was found; ReInitializeMessengers later assigns the
                // resolved port.
                _replicaMessenger = new SnmpMessenger(nodeName, replicaNodeSnmpPort);
            }
        }


        #region [ Public Methods ]

        public void Start()
        {
            // The thread name uses the active port as it stands when Start is called. As a
            // background thread, it does not keep the process alive.
            Thread t = new Thread(Run) { Name = nodeName + ":" + activeNodeSnmpPort + ":" + InstanceName, IsBackground = true };
            t.Start();
        }

        public void Stop()
        {
            this.stop = true;
        }

        #endregion

        #region [ Private  Methods ]

        private void Run()
        {
            while (!stop)
            {
                // Post does not wait, so UpdateOids handlers run on the UI thread independently of
                // this round's query.
                syncContext.Post(delegate
                {
                    OnUpdateOids();
                }, null);


                try
                {
                    // If the query throws, resultActiveNode keeps the previous round's list.
                    resultActiveNode = TryGetValuesAgainstOids(MessengerActive);
                }
                catch (Exception)
                {

                }

                if (Failure)
                {
                    resultActiveNode = new List<CountersViewModel>();
                    foreach (string oid in Oids)
                    {
                        resultActiveNode.Add(new CountersViewModel(oid, "N/A"));
                    }

                    // Each retry sleeps inside UpdateCountersListWithNA, 3 s or 10 s, before
                    // checking whether the server is back.
                    while (!stop)
                    {
                        UpdateCountersListWithNA();

                        // The loop needs the replica port to resolve as well when
                        // replication is on.
                        if (IsRunning() && (!replicaEnabled || UpdatePorts()) && UpdateActivePorts())
                        {
                            break;
                        }
                    }

                    // This also runs when the loop ends because stop was set.
                    ReInitializeMessengers();
                }
                else
                {
                    // Resetting both fields means the next outage again waits out the stabilizer
                    // before N/A replaces the last good values.
                    na = false;
                    stabilizer = 2;
                    // A replica failure only replaces replica values with N/A; active node values
                    // are still published.
                    if (replicaEnabled)
                    {
                        try
                        {
                            resultReplicaNode = TryGetValuesAgainstOids(MessengerReplica);
                        }
                        catch
                        {
                            resultReplicaNode = new List<CountersViewModel>();
                            foreach (string oid in Oids)
                            {
                                resultReplicaNode.Add(new CountersViewModel(oid, "N/A"));
                            }
                        }
                    }

                    UpdateCountersList(resultActiveNode, resultReplicaNode);

                    // Successful rounds repeat every second, plus query time.
                    Thread.Sleep(threadSleep);
                }
            }
        }

        private void UpdateCountersListWithNA()
        {
            // During an outage the active N/A list fills both the active and replica slots.
            if (firstRun || (stabilizer < 0 && !na))
            {
                // Published only on the first failure, or once after the stabilizer drops below
                // zero, to avoid flicker on short outages.
                UpdateCountersList(resultActiveNode, resultActiveNode);
                na = true;
                firstRun = false;
            }
            DecrementStabilizer();
            Sleep();
        }

        /// <summary>
        /// Both lists travel together in one SnmpResult, raised as one CountersChanged event.
        /// </summary>
        private void UpdateCountersList(IList<CountersViewModel> resultActiveNode, IList<CountersViewModel> resultReplicaNode)
        {
            RaiseCounterChangeEvent(new SnmpCounterEventArgs(InstanceName, new SnmpResult(resultActiveNode, resultReplicaNode)));
        }

        private void Sleep()
        {
            // 3 s between retries before N/A is shown, 10 s afterwards.
            int sleepTime = (this.threadSleep * (this.na ? 10 : 3));
            Thread.Sleep(sleepTime);
        }

        /// <summary>
        /// A null messenger gives a null result instead of an exception, so a missing replica never
        /// enters the N/A catch block.
        /// </summary>
        IList<CountersViewModel> TryGetValuesAgainstOids(SnmpMessenger snmpMessenger)
        {
            if (snmpMessenger == null)
                return null;

            return snmpMessenger.GetValuesAgainstOids(Oids);
        }

        /// <summary>
        /// Active and replica messengers receive the ports refreshed in the outage loop before
        /// polling resumes.
        /// </summary>
        private void ReInitializeMessengers()
        {
            if (MessengerActive != null)
            {
                MessengerActive.port = activeNodeSnmpPort;
                MessengerActive.InitializeMessenger();
            }
            if (replicaEnabled && MessengerReplica != null)
            {
                MessengerReplica.port = replicaNodeSnmpPort;
                MessengerReplica.InitializeMessenger();
            }
        }

        #endregion

        #region [ Event Handling ]

        public event EventHandler<SnmpCounterEventArgs> CountersChanged;


        public void RaiseCounterChangeEvent(SnmpCounterEventArgs args)
        {
            // args is captured by the lambda and raised later on the UI thread; the state
            // parameter is unused.
            syncContext.Post((o) => OnCountersChange(args), null);
        }

        private void OnCountersChange(SnmpCounterEventArgs e)
        {
            if (CountersChanged != null)
            {
                CountersChanged(this, e);
            }
        }

        /// <summary>
        /// Raised with null EventArgs, so handlers must not read the second argument.
        /// </summary>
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

        /// <summary>
        /// Guards only the stop and disposal work; base.Dispose is called on every invocation.
        /// </summary>
        private bool disposed = false;

        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                this.Stop();
                // Disposal runs on a pool thread; Stop only sets a flag, so the poll thread ends
                // after its current sleep.
                ThreadPool.QueueUserWorkItem((o) =>
                {
                    if (_replicaMessenger != null)
                    {
                        _replicaMessenger.Dispose();
                    }
                });
                disposed = true;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
