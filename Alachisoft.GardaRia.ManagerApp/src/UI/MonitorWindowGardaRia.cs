/*
 * Shows live performance counters for a cache in a grid of System Monitor ActiveX charts, one
 * chart per server node, per in-process instance or per bridge node, and offers a panel for adding
 * or removing dummy items to test the cache. Callers set CacheIdentity, MonitorNodes and
 * optionally InProcInstances before the form loads. The Load handler reads the column count from
 * the application settings and then builds the charts through LoadNodesStatistics or
 * LoadBridgeNodesStatistics. Those fill each chart through ShowPerfCounters or
 * ShowBridgePerfCounters, and the Resize handler re-spreads the columns. The Add and Remove
 * buttons start worker threads that share _cache, _cacheCount and _count under lock(this).
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;

using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Caching.Statistics;
using Alachisoft.GardaRia.Bridging.Configuration;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;

using Cacheable = Alachisoft.GardaRia.Runtime.Caching.Cache;
using Alachisoft.GardaRia.Web.Caching;
using Alachisoft.GardaRia.Serialization.Formatters;
using Alachisoft.GardaRia.Common;
using AppUtil = Alachisoft.GardaRia.ManagerApp.Utility.AppUtil;
using Alachisoft.GardaRia.ManagerApp.Data;
using Alachisoft.GardaRia.ManagerApp.Core;
using Alachisoft.GardaRia.Common.Net;

namespace Alachisoft.GardaRia.ManagerApp.UI
{
    //This constant is used to set gap between two control elements
    //Like two performance charts

    //Proper labels related to this window depend 
    //on the values of these gaps
    //Hence, minimize their values with care
    internal class MonitorWindowGardaRia : System.Windows.Forms.Form
    {
        //Methods and data for id
        private string ParentID
        {
            // Returns _id, which is filled only when CacheIdentity is assigned, so it is null
            // until then.
            get
            {
                return this._id;
            }
        }

        /// <summary>
        /// With more than one node it returns a fixed caption. With exactly one node it returns
        /// that entry cast to string, so the entry must be a string there. An empty node list makes
        /// the index throw.
        /// </summary>
        private string ChildID
        {
            // Reads MonitorNodes, so the node list must already be assigned or the Count access
            // throws.
            get
            {
                if (MonitorNodes.Count > 1)
                    return "Server Nodes";

                return (string)MonitorNodes[0];
            }
        }
        //Constants
        private const int hGap = 10;
        /// <summary>
        /// Vertical space above each row of charts, measured from the test panel for the first row
        /// and from the previous chart's bottom for later rows. hGap is the space left of each
        /// column.
        /// </summary>
        private const int vGap = 20;
        /// <summary>
        /// Test panel docked at the top. Every chart's vertical position is measured from its
        /// Bottom, so its height moves the whole grid.
        /// </summary>
        private System.Windows.Forms.Panel _panelTest;
        private System.Windows.Forms.Button _btnRemove;
        private System.Windows.Forms.Button _btnAdd;
        /// <summary>
        /// The designer limits this to 1 through 1000 in steps of 10, starting at 10. The Remove
        /// handler may lower it to the current item count.
        /// </summary>
        private System.Windows.Forms.NumericUpDown _nudCount;
        private System.Windows.Forms.Label _lblTestCluster;
        private System.Windows.Forms.Label _lblNumObjs;

        //These two variables define minimum size of control required 
        //to display all the counters on performance chart
        //Hence, do not minimize their size, may result in lost counters
        private const int _minHeight = 275;
        /// <summary>
        /// Together with _minHeight this forms each chart's MinimumSize, so a chart stays at least
        /// 425 by 275 even when the computed column width is smaller. AutoScroll on the form lets
        /// the user reach charts pushed off screen.
        /// </summary>
        private const int _minWidth = 425;
        /// <summary>
        /// Cache id copied from CacheIdentity when that property is set.
        /// </summary>
        private string _id;
        #region ArrayList InProcInstances

        /// <summary>
        /// When non-null, each entry is an instance name that gets its own chart, read on the first
        /// node's machine, and the Load handler disables the test panel.
        /// </summary>
        private System.Collections.ArrayList _inProcInstances = null;

        public System.Collections.ArrayList InProcInstances
        {
            get { return this._inProcInstances; }
            set { this._inProcInstances = value; }
        }
        #endregion
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Node list behind MonitorNodes. For caches the loader reads entries as NodeIdentity or
        /// string. In bridge mode every entry is cast to string.
        /// </summary>
        private System.Collections.ArrayList _nodes = null;
        /// <summary>
        /// Set only by the bridge constructor. It decides which loader the Load handler calls.
        /// </summary>
        private bool _isBridge = false;
        /// <summary>
        /// Bridge id whose counters every bridge chart shows, and whose configuration supplies
        /// target cache ids.
        /// </summary>
        private string _bridgeId = null;

        /// <summary>
        /// Built by the loaders with one element per chart. monitorLabels has the same length, and
        /// label i sits directly above chart i.
        /// </summary>
        private AxSystemMonitor.AxSystemMonitor[] axSysMon = null;
        /// <summary>
        /// Caption labels, kept parallel to axSysMon so that the Resize handler can widen both
        /// together.
        /// </summary>
        private System.Windows.Forms.Label[] monitorLabels = null;
        /// <summary>
        /// Charts per row. Width and row breaks are computed by dividing by it, so it must be at
        /// least 1 when the charts are laid out.
        /// </summary>
        private byte _columns = 2; //default no. of columns

        //for testing
        private long _cacheCount = 0;
        /// <summary>
        /// Client handle opened by the Add or Remove handler and then used by the worker thread it
        /// starts.
        /// </summary>
        private Alachisoft.GardaRia.Web.Caching.Cache _cache = null;
        /// <summary>
        /// Number of items the next worker adds or removes. It is copied from _nudCount while
        /// lock(this) is held.
        /// </summary>
        private long _count = 0;
        private System.Windows.Forms.Label _lblTestClusterDesc;
        /// <summary>
        /// Identity of the monitored cache. Its Id selects the cache for statistics, for the test
        /// handle and for serialization.
        /// </summary>
        private CacheIdentification _cacheIdentity=null;
        
        /// <summary>
        /// Constructor for cache monitoring. It keeps the test buttons visible.
        /// </summary>
        public MonitorWindowGardaRia()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Constructor for bridge monitoring. The fields set here are read only later, when the
        /// Load handler runs.
        /// </summary>
        public MonitorWindowGardaRia(bool isBridge, string bridgeID)
        {
            //
            // Required for Windows Form Designer support
            //
            _isBridge = isBridge;
            _bridgeId = bridgeID;
            InitializeComponent();

            // Hiding must come after InitializeComponent, which creates these controls. The test
            // panel itself stays visible, with only its title labels left.
            _btnAdd.Visible = false;
            _btnRemove.Visible = false;
            _nudCount.Visible = false;
            _lblNumObjs.Visible = false;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Any exception raised during disposal, including one from base.Dispose, is caught and
            // dropped.
            try
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch (Exception exc)
            {
            }
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonitorWindowGardaRia));
            this._panelTest = new System.Windows.Forms.Panel();
            this._lblTestClusterDesc = new System.Windows.Forms.Label();
            this._nudCount = new System.Windows.Forms.NumericUpDown();
            this._lblTestCluster = new System.Windows.Forms.Label();
            this._lblNumObjs = new System.Windows.Forms.Label();
            this._btnRemove = new System.Windows.Forms.Button();
            this._btnAdd = new System.Windows.Forms.Button();
            this._panelTest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudCount)).BeginInit();
            this.SuspendLayout();
            // 
            // _panelTest
            // 
            this._panelTest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this._panelTest.Controls.Add(this._lblTestClusterDesc);
            this._panelTest.Controls.Add(this._nudCount);
            this._panelTest.Controls.Add(this._lblTestCluster);
            this._panelTest.Controls.Add(this._lblNumObjs);
            this._panelTest.Controls.Add(this._btnRemove);
            this._panelTest.Controls.Add(this._btnAdd);
            this._panelTest.Dock = System.Windows.Forms.DockStyle.Top;
            this._panelTest.Location = new System.Drawing.Point(0, 0);
            this._panelTest.Name = "_panelTest";
            this._panelTest.Size = new System.Drawing.Size(592, 90);
            this._panelTest.TabIndex = 0;
            // 
            // _lblTestClusterDesc
            // 
            this._lblTestClusterDesc.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTestClusterDesc.ForeColor = System.Drawing.SystemColors.HighlightText;
            this._lblTestClusterDesc.Location = new System.Drawing.Point(16, 32);
            this._lblTestClusterDesc.Name = "_lblTestClusterDesc";
            this._lblTestClusterDesc.Size = new System.Drawing.Size(416, 16);
            this._lblTestClusterDesc.TabIndex = 6;
            this._lblTestClusterDesc.Text = "You can test the cache by adding some dummy data in the Cache.";
            // 
            // _nudCount
            // 
            this._nudCount.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this._nudCount.Location = new System.Drawing.Point(128, 58);
            this._nudCount.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this._nudCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudCount.Name = "_nudCount";
            this._nudCount.Size = new System.Drawing.Size(48, 21);
            this._nudCount.TabIndex = 5;
            this._nudCount.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // _lblTestCluster
            // 
            this._lblTestCluster.BackColor = System.Drawing.Color.Transparent;
            this._lblTestCluster.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTestCluster.ForeColor = System.Drawing.Color.White;
            this._lblTestCluster.Location = new System.Drawing.Point(16, 10);
            this._lblTestCluster.Name = "_lblTestCluster";
            this._lblTestCluster.Size = new System.Drawing.Size(416, 28);
            this._lblTestCluster.TabIndex = 4;
            this._lblTestCluster.Text = "Test this Cache";
            // 
            // _lblNumObjs
            // 
            this._lblNumObjs.ForeColor = System.Drawing.SystemColors.HighlightText;
            this._lblNumObjs.Location = new System.Drawing.Point(40, 62);
            this._lblNumObjs.Name = "_lblNumObjs";
            this._lblNumObjs.Size = new System.Drawing.Size(80, 16);
            this._lblNumObjs.TabIndex = 0;
            this._lblNumObjs.Text = "No. of objects:";
            // 
            // _btnRemove
            // 
            this._btnRemove.BackColor = System.Drawing.SystemColors.Control;
            this._btnRemove.Location = new System.Drawing.Point(288, 58);
            this._btnRemove.Name = "_btnRemove";
            this._btnRemove.Size = new System.Drawing.Size(88, 23);
            this._btnRemove.TabIndex = 3;
            this._btnRemove.Text = "&Remove";
            this._btnRemove.UseVisualStyleBackColor = false;
            this._btnRemove.Click += new System.EventHandler(this._btnRemove_Click);
            // 
            // _btnAdd
            // 
            this._btnAdd.BackColor = System.Drawing.SystemColors.Control;
            this._btnAdd.Location = new System.Drawing.Point(192, 58);
            this._btnAdd.Name = "_btnAdd";
            this._btnAdd.Size = new System.Drawing.Size(88, 23);
            this._btnAdd.TabIndex = 2;
            this._btnAdd.Text = "&Add";
            this._btnAdd.UseVisualStyleBackColor = false;
            this._btnAdd.Click += new System.EventHandler(this._btnAdd_Click);
            // 
            // MonitorWindow
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(592, 373);
            this.Controls.Add(this._panelTest);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MonitorWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Cluster Statistics";
            this.Load += new System.EventHandler(this.MonitorWindow_Load);
            this.Resize += new System.EventHandler(this.MonitorWindow_Resize);
            this._panelTest.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._nudCount)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Assigning copies the Id into _id. A null value throws at the Id access.
        /// </summary>
        public CacheIdentification CacheIdentity
        {
            set
            {
                this._cacheIdentity = value;
                this._id = this._cacheIdentity.Id;
            }
            get { return this._cacheIdentity; }
        }


        /// <summary>
        /// List of nodes to chart. It must be set before the form loads, because both loaders read
        /// it.
        /// </summary>
        public ArrayList MonitorNodes
        {
            get
            {
                return this._nodes;
            }
            set
            {
                this._nodes = value;

                // Caps the column count at the node count, so that one node with the default of 2
                // columns gets a single full-width column. The Load handler can still overwrite
                // _columns afterwards from the settings.
                if (this._nodes.Count < this._columns) this._columns = (byte)this._nodes.Count;
            }
        }

        /// <summary>
        /// Runs once when the form loads. It decides the column count and then builds all the
        /// charts.
        /// </summary>
        private void MonitorWindow_Load(object sender, System.EventArgs e)
        {
            // The stored "MonitorRows" value is used as the column count. Convert.ToByte throws on
            // a non-numeric value or on one above 255, and nothing here catches it.
            string rows = AppUtil.GetAppSetting(RegHelper.MANAGER_OPTIONS, "MonitorRows");
            if (rows != null && rows != string.Empty)
            {
                _columns = System.Convert.ToByte(rows);
            }

            // In-process instances are charted without the test panel, so its controls are
            // switched off.
            if (InProcInstances != null)
            {
                this._panelTest.Enabled = false;
            }


            // The bridge constructor picks the bridge loader. Both other paths use the cache node
            // loader.
            if (!this._isBridge)
                LoadNodesStatistics();
            else
                LoadBridgeNodesStatistics();
        }

        /// <summary>
        /// Adds the full set of counters for a primary cache instance, including the server-wide
        /// counters and the machine-wide counters.
        /// </summary>
        private void ShowPerfCounters(AxSystemMonitor.AxSystemMonitor axSysMon, string machine, string instance)
        {
            ShowPerfCounters(axSysMon, machine, instance, false);
        }


        /// <summary>
        /// Checks that the "Count" counter of the given instance can be read on the given machine.
        /// Any exception, for example an unknown machine, category or instance, yields false.
        /// ShowPerfCounters uses it to decide between the machine name and the resolved address.
        /// </summary>
        bool isCounterAvailableOnMachineIP(string instance,string machineName)
        {
            bool result = false;
            try
            {
                PerformanceCounter perfCounter = new PerformanceCounter("GardaRia", "Count", instance, machineName);
                // Reading RawValue makes the counter actually reach the machine, so failures show
                // up here rather than when the object is constructed.
                long value = perfCounter.RawValue;
                if (value >= 0)
                    result = true;
            }
            catch (Exception ex)
            {

            }

            return result;
        }

        /// <summary>
        /// Adds one counter path per enabled statistics option, in the form
        /// \\machine\GardaRia(instance)\name. Any failure, including a null instance, is rethrown as
        /// a new exception whose message is only the machine name. Callers build the "permissions"
        /// error list from that message.
        /// </summary>
        private void ShowPerfCounters(AxSystemMonitor.AxSystemMonitor axSysMon, string machineName, string instance, bool replicaCounters)
        {
            String instanceName = String.Empty;

            try
            {
                // Resolved before any probing so that a fallback address is ready. If resolution
                // throws, the rethrown message is empty, because instanceName is still
                // String.Empty at that point.
                String ResolvedAddress = DnsCache.ResolveAddress(machineName);

                // Despite its name, instanceName holds the machine part of each counter path. It
                // starts as the name given by the caller.
                instanceName = machineName;

                // A missing instance name, for example when GetCacheInstanceName failed, is turned
                // into an exception. Callers then list this machine in the permissions error.
                if (instance == null)
                    throw new Exception();

                // Past the null check above, only an empty machine name skips adding the counters.
                if (instance != null && !String.IsNullOrEmpty(instanceName) )
                {
                    SystemMonitor.CounterItem item = null;

                    try
                    {
                        // Tries the machine name first and switches to the resolved address if the
                        // counter cannot be read by name. If neither works, the thrown exception
                        // is swallowed right here, so the counters are still added using the
                        // resolved address.
                        instanceName = isCounterAvailableOnMachineIP(instance, instanceName) ? instanceName : ResolvedAddress ;
                        //if still not resolved
                        if (!isCounterAvailableOnMachineIP(instance, instanceName))
                            throw new Exception();
                    }
                    catch(Exception e)
                    {
                    }

                    // Each enabled option in AppOptions.Statistics adds one counter path to this
                    // chart. The order of these blocks is the order of the rows in the report
                    // view.
                    if (AppOptions.Statistics.ShowCount)
                    {
                        // The path has the form \\machine\GardaRia(instance)\Count. The tail is a
                        // normal string, so its doubled backslash yields a single separator.
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Count");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowHitsRatio)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Hits ratio/sec (%)");
                        item.ScaleFactor = 0;
                    }


                    if (AppOptions.Statistics.ShowHits)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Hits/sec");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowMisses)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Misses/sec");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowFetches)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Fetches/sec");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowAdditions)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Additions/sec");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowUpdates)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Updates/sec");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowDeletes)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Deletes/sec");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowExpirations)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Expirations/sec");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowEvictions)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Evictions/sec");
                        item.ScaleFactor = 0;
                    }

                    // Counters under the fixed "GardaRia Server" instance belong to the whole
                    // server process, not to the cache. They are skipped for replica calls, so
                    // that a chart that gets both primary and replica counters lists them only
                    // once.
                    if (AppOptions.Statistics.ShowRequests && !replicaCounters)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(GardaRia Server)\Requests/sec");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowResponses && !replicaCounters)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(GardaRia Server)\Responses/sec");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowClusterOps)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Cluster ops/sec");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowAvgFetch)
                    {
                        // The four average-time counters for fetch, add, insert and remove use
                        // ScaleFactor 1, while the other counters use 0.
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Average µs/fetch");
                        item.ScaleFactor = 1;
                    }

                    if (AppOptions.Statistics.ShowAvgAdd)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Average µs/add");
                        item.ScaleFactor = 1;
                    }

                    if (AppOptions.Statistics.ShowAvgUpdate)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Average µs/insert");
                        item.ScaleFactor = 1;
                    }

                    if (AppOptions.Statistics.ShowAvgDelete)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Average µs/remove");
                        item.ScaleFactor = 1;
                    }

                    if (AppOptions.Statistics.ShowMirrorQueueSize)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Mirror queue size");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowStateTransfer)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\State transfer/sec");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowDataBalance)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Data balance/sec");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowBytesSent)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Bytes sent/sec");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowBytesReceived)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Bytes received/sec");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowCacheSize)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Cache Size");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowQueryIndexSize)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Query Index Size");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowExpirationIndexSize)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Expiration Index Size");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowEvictionIndexSize)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Eviction Index Size");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowGroupIndexSize)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Group Index Size");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowQueryPerSec)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Queries/sec");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowAvgQueryExecutionTime)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Average µs/Query Execution");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowAvgQuerySize)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Average Query Size");
                        item.ScaleFactor = 0; 
                    }

                    // Client traffic counters also come from the server-wide instance, so replica
                    // calls skip them as well.
                    if (AppOptions.Statistics.ShowClientBytesSent && !replicaCounters)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(GardaRia Server)\Client bytes sent/sec");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowClientBytesReceived && !replicaCounters)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(GardaRia Server)\Client bytes received/sec");
                        item.ScaleFactor = 0;
                    }

                    // Memory and processor counters describe the machine and not a cache instance,
                    // so they are added only on the primary call.
                    if (AppOptions.Statistics.ShowAvailableMemory && !replicaCounters)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\Memory\Available MBytes");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowTotalCpuConsumption && !replicaCounters)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\Processor(_Total)\% Processor Time");
                        item.ScaleFactor = 0;
                    }

                    if (AppOptions.Statistics.ShowGardaRiaCpuConsumption && !replicaCounters)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\Process(Alachisoft.GardaRia.Service)\% Processor Time");
                        item.ScaleFactor = 0;
                    }
                    
                    // Read-through and write-through counters and the write-behind counters are
                    // per instance, so replica calls add them too.
                    if (AppOptions.Statistics.ShowReadthru)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Read-thru/sec");
                        item.ScaleFactor = 0;
                    }
                    if (AppOptions.Statistics.ShowWritethru)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Write-thru/sec");
                        item.ScaleFactor = 0;
                    }
                    if (AppOptions.Statistics.ShowWritebehind)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Write-behind/sec");
                        item.ScaleFactor = 0;
                    }
                    if (AppOptions.Statistics.ShowWritebehindQueueCount)
                    {
                        item = axSysMon.Counters.Add(@"\\" + instanceName + @"\GardaRia(" + instance + ")\\Write-behind queue count");
                        item.ScaleFactor = 0;
                    }
                }
            }   
            catch (Exception exc)
            {
                // The new message is the last machine name chosen above, which may be the resolved
                // address. Callers join these messages into one error text.
                throw new Exception(instanceName);
            }   	
        }

        /// <summary>
        /// Adds the six fixed bridge counters for one instance on one machine. Unlike
        /// ShowPerfCounters, it shows its own error box on failure instead of throwing.
        /// </summary>
        private void ShowBridgePerfCounters(AxSystemMonitor.AxSystemMonitor axSysMon, string machineName, string instance)
        {
            String machine = String.Empty;
            try
            {
                String ResolvedAddress = DnsCache.ResolveAddress(machineName);
                // When GetCountersBasedOnIP is false, the resolved address is used if there is
                // one, and otherwise machine stays empty. When it is true, the name is used as
                // given.
                if (!AppOptions.Statistics.GetCountersBasedOnIP)
                {
                    if (ResolvedAddress != null)
                        machine = ResolvedAddress;
                }
                else  
                {
                    machine = machineName; 
                }

                // With a null instance or no usable machine name, nothing is added and no error is
                // shown.
                if (instance != null && !String.IsNullOrEmpty(machine))
                {
                    SystemMonitor.CounterItem item = null;

                    // These counter names must match the names registered under the bridge
                    // category exactly, or the Add call fails and the error box below appears.
                    item = axSysMon.Counters.Add(@"\\" + machine + @"\GardaRia Bridge(" + instance + ")\\Bridge Queue Count");
                    item.ScaleFactor = 0;

                    item = axSysMon.Counters.Add(@"\\" + machine + @"\GardaRia Bridge(" + instance + ")\\Bridge Operations Recieved");
                    item.ScaleFactor = 0;

                    item = axSysMon.Counters.Add(@"\\" + machine + @"\GardaRia Bridge(" + instance + ")\\Bridge Operations Recieved/sec");
                    item.ScaleFactor = 0;

                    item = axSysMon.Counters.Add(@"\\" + machine + @"\GardaRia Bridge(" + instance + ")\\Bridge Operations Sent");
                    item.ScaleFactor = 0;

                    item = axSysMon.Counters.Add(@"\\" + machine + @"\GardaRia Bridge(" + instance + ")\\Bridge Operations Sent/sec");
                    item.ScaleFactor = 0;

                    item = axSysMon.Counters.Add(@"\\" + machine + @"\GardaRia Bridge(" + instance + ")\\Bridge Target Cache Replicator Virtual Queue Count");
                    item.ScaleFactor = 0;
                }
            }
            catch (Exception exc)
            {
                UIShell.ErrorBox(this, "There was an error while fetching performance data. Please make sure that permissions to view statistics data are enabled on " + machine);
            }
        }
        /// <summary>
        /// Rounds the test item count up to the next multiple of its leading power of ten and
        /// applies that as every chart's MaximumScale. For example, 3456 gives n = 1000 and a scale
        /// of 3456 - 456 + 1000 = 4000. An exact 5000 still steps up to 6000, and counts up to 100
        /// keep 100.
        /// </summary>
        private void UpdateMaximumScale()
        {
            // Before a loader has built the charts there is nothing to scale.
            if (this.axSysMon == null) return;

            long maxScale = 100;
            if (this._cacheCount > 100)
            {
                maxScale = (int)this._cacheCount;
                int n = (int)Math.Log10(maxScale);
                n = (int)Math.Pow(10, n);
                maxScale = maxScale - (maxScale % n) + n;
            }

            // Loops over the node count, so every index below MonitorNodes.Count must have a
            // chart.
            for (int i = 0, count = this.MonitorNodes.Count; i < count; i++)
            {
                this.axSysMon[i].MaximumScale = (int)maxScale;
            }
        }
        /// <summary>
        /// Builds one chart per node, or per in-process instance, in a grid of _columns columns,
        /// and fills each chart with counters. Machines whose counters failed are collected in
        /// machineNotFound and reported together in one box at the end.
        /// </summary>
        private void LoadNodesStatistics()
        {
            ArrayList nodes = this.MonitorNodes;
            ArrayList instances = this.InProcInstances;
            string instance = null;
            string machineNotFound = string.Empty;
            if (nodes == null) return;
            // The chart count follows InProcInstances when it is set, otherwise the node count. An
            // empty list returns before anything is created.
            int count = this.InProcInstances == null?nodes.Count:instances.Count;
            if (count <= 0) return;
            if (CacheIdentity is ClusterIdentification)
            {
                // In a mirror with only one listed node, if that node is not the coordinator, the
                // add and remove buttons are disabled at once. If the status query fails, the
                // buttons stay enabled.
                if (((ClusterIdentification)CacheIdentity).Topology.ToLower() == "mirror-server")
                {
                    try
                    {
                        if (nodes.Count == 1 && !new GardaRiaService(((NodeIdentity)nodes[0]).NodeName).GetCacheStatus(this.CacheIdentity.Id).IsCoordinator)
                            this._btnRemove.Enabled = this._btnAdd.Enabled = false;
                    }
                    catch (Exception) { }
                }
            }

            try
            {
                // The value bar is shown only when a single chart is drawn.
                bool allOnOneLine = count == 1;
                byte columns = this._columns;
                // Splits the form width into equal columns after leaving hGap at each side and
                // between columns. For example, a width of 600 with 2 columns gives (600 - 10 * 4)
                // / 2 = 280. MinimumSize then holds the charts at 425 while the labels keep 280.
                int width = ((this.Width - (MonitorWindowGardaRia.hGap * (columns + 2))) / columns);

                this.axSysMon = new AxSystemMonitor.AxSystemMonitor[count];
                this.monitorLabels = new Label[count];

                this.monitorLabels[0] = new System.Windows.Forms.Label();
                // A non-empty partition id is appended to the node name with a dash, so node
                // "srv1" with partition "p1" is captioned "srv1-p1". A null partition id is
                // treated as empty.
                string partitionId =nodes[0] is NodeIdentity?((NodeIdentity)nodes[0]).PartitionId:(string)nodes[0];
                if (partitionId != null && partitionId != string.Empty) partitionId = "-" + partitionId;
                else if (partitionId == null) partitionId = string.Empty;
                // In in-process mode the caption is the instance name itself, and the partition id
                // is ignored.
                this.monitorLabels[0].Text = (string)(this.InProcInstances == null?((NodeIdentity)nodes[0]).NodeName + partitionId:instances[0]);
                this.monitorLabels[0].Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.monitorLabels[0].Width = width;
                this.monitorLabels[0].Left = MonitorWindowGardaRia.hGap;
                this.axSysMon[0] = new AxSystemMonitor.AxSystemMonitor();
                this.axSysMon[0].MinimumSize = new System.Drawing.Size(MonitorWindowGardaRia._minWidth, MonitorWindowGardaRia._minHeight);
                // The first row starts vGap below the test panel, and each chart sits directly
                // under its own label.
                this.monitorLabels[0].Top = this._panelTest.Bottom + MonitorWindowGardaRia.vGap;
                this.axSysMon[0].Top = this.monitorLabels[0].Bottom;
                this.axSysMon[0].Width = width;
                this.axSysMon[0].Height = MonitorWindowGardaRia._minHeight;
                this.axSysMon[0].Left = MonitorWindowGardaRia.hGap;
                // The ActiveX chart is added to the form between BeginInit and EndInit. Its
                // display properties are set only afterwards, and any failure while setting them
                // is ignored, leaving the control's defaults.
                this.axSysMon[0].BeginInit();
                this.Controls.Add(this.monitorLabels[0]);
                this.Controls.Add(this.axSysMon[0]);
                this.axSysMon[0].EndInit();
                this.axSysMon[0].BorderStyle = 1;
                try
                {
                    this.axSysMon[0].DisplayType = SystemMonitor.DisplayTypeConstants.sysmonReport;
                    this.axSysMon[0].ShowLegend = false;
                    this.axSysMon[0].BackColor = Color.White;



                }
                catch (Exception exc) { }

                // For server nodes, the counter instance name is asked from each node's service. A
                // null result makes ShowPerfCounters throw, and the node then appears in the error
                // list.
                if (this.InProcInstances == null)
                {
                    instance = GetCacheInstanceName((NodeIdentity)nodes[0]);
                    try
                    {
                        this.ShowPerfCounters(this.axSysMon[0], nodes[0] is NodeIdentity ? ((NodeIdentity)nodes[0]).NodeName : (string)nodes[0], instance);
                    }
                    catch (Exception e)
                    {
                        // The first name gets a leading space and later names a comma separator,
                        // so machines "a" and "b" produce " a ,b" here, or " a , b" from the first
                        // chart's branch.
                        if (e.Message != null)
                            machineNotFound = String.IsNullOrEmpty(machineNotFound) ? machineNotFound + " " + e.Message : machineNotFound + " , " + e.Message;
                    }

                    //Sub State Server Replica chart
                    if (CacheIdentity is ClusterIdentification)
                    {
                        // In the partitioned-replicas-server topology with ShowPORReplica on, the
                        // same chart also gets the counters of instance name plus "-replica",
                        // without the server and machine counters. Failures here are silent and
                        // are not added to the error list.
                        if (((ClusterIdentification)CacheIdentity).Topology.ToLower() == "partitioned-replicas-server" && AppOptions.Statistics.ShowPORReplica)
                        {


                            try
                            {
                                if (string.IsNullOrEmpty(instance))
                                    throw new Exception();
                                instance += "-replica";
                                this.ShowPerfCounters(this.axSysMon[0], nodes[0] is NodeIdentity ? ((NodeIdentity)nodes[0]).NodeName : (string)nodes[0], instance, true);
                            }
                            catch(Exception e)
                            {
                                
                            }
                        }
                    }

                }
                else
                {
                    try
                    {
                        // In in-process mode the first chart reads the first instance name on the
                        // first node's machine.
                        this.ShowPerfCounters(this.axSysMon[0], nodes[0] is NodeIdentity ? ((NodeIdentity)nodes[0]).NodeName : (string)nodes[0], (string)instances[0]);
                    }
                    catch (Exception e)
                    {
                        if (e.Message != null)
                            machineNotFound = String.IsNullOrEmpty(machineNotFound) ? machineNotFound + " " + e.Message : machineNotFound + " ," + e.Message;
                    }
                }

                // The legend was turned off while the counters were added and is switched back on
                // only after all of them are present.
                this.axSysMon[0].ShowLegend = true;
                this.axSysMon[0].ShowValueBar = allOnOneLine;

                this.axSysMon[0].Refresh();

                // Lays out the remaining charts row by row. With 2 columns, chart 1 goes right of
                // chart 0, chart 2 starts a new row below chart 1, and chart 3 goes right of chart
                // 2.
                for (int i = 1; i < this.axSysMon.Length; i++)
                {
                    this.axSysMon[i] = new AxSystemMonitor.AxSystemMonitor();
                    this.axSysMon[i].MinimumSize = new System.Drawing.Size(MonitorWindowGardaRia._minWidth, MonitorWindowGardaRia._minHeight);

                    this.monitorLabels[i] = new System.Windows.Forms.Label();
                    this.monitorLabels[i].Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.monitorLabels[i].Width = width;
                    if(InProcInstances==null)
                    partitionId = nodes[i] is NodeIdentity ? ((NodeIdentity)nodes[i]).PartitionId : (string)nodes[i];
                    else partitionId = nodes[0] is NodeIdentity ? ((NodeIdentity)nodes[0]).PartitionId : (string)nodes[0];
                    if (partitionId != null && partitionId != string.Empty) partitionId = "-" + partitionId;
                    else if (partitionId == null) partitionId = string.Empty;
                    this.monitorLabels[i].Text = this.InProcInstances == null ? ((NodeIdentity)nodes[i]).NodeName + partitionId : (string)instances[i];
                    this.axSysMon[i].Width = width;
                    this.axSysMon[i].Height = MonitorWindowGardaRia._minHeight;

                    // A chart whose index is a multiple of the column count opens a new row. Every
                    // chart has the same height, so the bottom of the previous chart is the bottom
                    // of the previous row.
                    if (i % columns == 0)
                    {
                        this.monitorLabels[i].Top = this.axSysMon[i - 1].Bottom + MonitorWindowGardaRia.vGap;
                        this.axSysMon[i].Top = this.monitorLabels[i].Bottom;
                        this.axSysMon[i].Left = MonitorWindowGardaRia.hGap;
                        this.monitorLabels[i].Left = MonitorWindowGardaRia.hGap;
                    }
                    else
                    {
                        // Other charts share the previous chart's top and start hGap to the right
                        // of it.
                        this.monitorLabels[i].Top = this.monitorLabels[i - 1].Top;
                        this.axSysMon[i].Top = this.axSysMon[i - 1].Top;
                        this.axSysMon[i].Left = this.axSysMon[i - 1].Right + MonitorWindowGardaRia.hGap;
                        this.monitorLabels[i].Left = this.axSysMon[i - 1].Right + MonitorWindowGardaRia.hGap;
                    }

                    this.axSysMon[i].BeginInit();
                    this.Controls.Add(this.monitorLabels[i]);
                    this.Controls.Add(this.axSysMon[i]);
                    this.axSysMon[i].EndInit();
                    this.axSysMon[i].BorderStyle = 1;

                    try
                    {
                        this.axSysMon[i].DisplayType = SystemMonitor.DisplayTypeConstants.sysmonReport;
                        this.axSysMon[i].ShowLegend = false;
                        this.axSysMon[i].BackColor = Color.White;
                    }
                    catch (Exception exc) { }

                    if (this.InProcInstances == null)
                    {
                        // Each node is asked for its own instance name, because the name can
                        // differ per server.
                        instance = this.GetCacheInstanceName((NodeIdentity)nodes[i]);
                        try
                        {

                            this.ShowPerfCounters(this.axSysMon[i], nodes[i] is NodeIdentity ? ((NodeIdentity)nodes[i]).NodeName : (string)nodes[i], instance);
                        }
                        catch (Exception e)
                        {
                            if (e.Message != null)
                                machineNotFound = String.IsNullOrEmpty(machineNotFound) ? machineNotFound + " " + e.Message : machineNotFound + " ," + e.Message;
                        }

                        if (CacheIdentity is ClusterIdentification)
                        {
                            if (((ClusterIdentification)CacheIdentity).Topology.ToLower() == "partitioned-replicas-server" && AppOptions.Statistics.ShowPORReplica)
                            {
                                try
                                {
                                    if (string.IsNullOrEmpty(instance))
                                        throw new Exception();
                                    // The replica instance name is derived from this node's
                                    // primary name, so a missing primary name also skips the
                                    // replica counters.
                                    instance += "-replica";
                                    this.ShowPerfCounters(this.axSysMon[i], nodes[i] is NodeIdentity ? ((NodeIdentity)nodes[i]).NodeName : (string)nodes[i], instance, true);
                                }
                                catch (Exception e)
                                {

                                }
                            }
                        }
                    }
                    else
                    {
                        string IpAddress = string.Empty ;

                        // InProcInstances is non-null in this branch, so every in-process chart
                        // reads its counters on the first node's machine.
                        if (InProcInstances == null)   
                        IpAddress = nodes[i] is NodeIdentity ? ((NodeIdentity)nodes[i]).NodeName : (string)nodes[i];
                        else IpAddress = nodes[0] is NodeIdentity ? ((NodeIdentity)nodes[0]).NodeName : (string)nodes[0];

                        try
                        {
                            this.ShowPerfCounters(this.axSysMon[i], IpAddress, (string)instances[i]);
                        }
                        catch (Exception e)
                        {
                            if (e.Message != null)
                                machineNotFound = String.IsNullOrEmpty(machineNotFound) ? machineNotFound + " " + e.Message : machineNotFound + " ," + e.Message;
                        }
                    }

                    this.axSysMon[i].ShowLegend = true;
                    this.axSysMon[i].ShowValueBar = allOnOneLine;
                    this.axSysMon[i].Refresh();
                }
            }
            catch (Exception exc)
            {
            }

            // One box lists every machine that failed, after all the charts have been built.
            if (!String.IsNullOrEmpty(machineNotFound))
            {
                UIShell.ErrorBox(this, "There was an error while fetching performance data. Please make sure that permissions to view statistics data are enabled on " + machineNotFound);
            }
        }

        /// <summary>
        /// Builds one chart per bridge node, where each node entry is a machine name string. Each
        /// chart shows the bridge's own counters and, optionally, the counters of every target
        /// cache. Any exception stops the build silently, leaving the charts made so far.
        /// </summary>
        private void LoadBridgeNodesStatistics()
        {
            ArrayList nodes = this.MonitorNodes;
            string instance = null;
            if (nodes == null) return;
            // With an empty node list the arrays have no element 0, the first access throws, and
            // the outer catch leaves the window without charts.
            int count = nodes.Count;
            
            try
            {
                bool allOnOneLine = count == 1;
                byte columns = this._columns;

                int width = ((this.Width - (MonitorWindowGardaRia.hGap * (columns + 2))) / columns);

                this.axSysMon = new AxSystemMonitor.AxSystemMonitor[count];
                this.monitorLabels = new Label[count];

                this.monitorLabels[0] = new System.Windows.Forms.Label();
                this.monitorLabels[0].Text = (string)nodes[0];
                
                this.monitorLabels[0].Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.monitorLabels[0].Width = width;
                this.monitorLabels[0].Left = MonitorWindowGardaRia.hGap;
                this.axSysMon[0] = new AxSystemMonitor.AxSystemMonitor();
                this.axSysMon[0].MinimumSize = new System.Drawing.Size(MonitorWindowGardaRia._minWidth, MonitorWindowGardaRia._minHeight);
                this.monitorLabels[0].Top = this._panelTest.Bottom + MonitorWindowGardaRia.vGap;
                this.axSysMon[0].Top = this.monitorLabels[0].Bottom;
                this.axSysMon[0].Width = width;
                this.axSysMon[0].Height = MonitorWindowGardaRia._minHeight;
                this.axSysMon[0].Left = MonitorWindowGardaRia.hGap;
                this.axSysMon[0].BeginInit();
                this.Controls.Add(this.monitorLabels[0]);
                this.Controls.Add(this.axSysMon[0]);
                this.axSysMon[0].EndInit();
                this.axSysMon[0].BorderStyle = 1; 

                try
                {
                    this.axSysMon[0].DisplayType = SystemMonitor.DisplayTypeConstants.sysmonReport;
                    this.axSysMon[0].ShowLegend = false;
                    this.axSysMon[0].BackColor = Color.White;
                    // Bridge charts also hide the control's toolbar, which cache charts keep.
                    this.axSysMon[0].ShowToolbar = false;
                }
                catch (Exception exc) { }

                // The bridge's own counters are read under its id as the instance.
                instance = _bridgeId;
                this.ShowBridgePerfCounters(this.axSysMon[0], (string)nodes[0], instance);

                // With ShowBridgeCaches on, each target cache in the bridge configuration adds its
                // bridge counters to the same chart, under the cache id as the instance. A null
                // configuration skips this.
                if (AppOptions.Statistics.ShowBridgeCaches) 
                {
                    BridgeConfiguration conf = AppManager.GetBridgeConfiguration(_bridgeId);
                    if (conf != null)
                    {
                        foreach (TargetCacheCofiguration cache in conf.TargetCacheConfigList)
                        {
                            TargetCacheCofiguration cf = cache;
                            instance = cf.CacheID;
                            this.ShowBridgePerfCounters(this.axSysMon[0], (string)nodes[0], instance);
                        }
                    }
                }

                this.axSysMon[0].ShowLegend = true;
                this.axSysMon[0].ShowValueBar = allOnOneLine;

                this.axSysMon[0].Refresh();

                for (int i = 1; i < this.axSysMon.Length; i++)
                {
                    this.axSysMon[i] = new AxSystemMonitor.AxSystemMonitor();
                    this.axSysMon[i].MinimumSize = new System.Drawing.Size(MonitorWindowGardaRia._minWidth, MonitorWindowGardaRia._minHeight);

                    this.monitorLabels[i] = new System.Windows.Forms.Label();
                    this.monitorLabels[i].Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.monitorLabels[i].Width = width;
                    this.monitorLabels[i].Text = (string)nodes[i];
                    this.axSysMon[i].Width = width;
                    this.axSysMon[i].Height = MonitorWindowGardaRia._minHeight;

                    if (i % columns == 0)
                    {
                        this.monitorLabels[i].Top = this.axSysMon[i - 1].Bottom + MonitorWindowGardaRia.vGap;
                        this.axSysMon[i].Top = this.monitorLabels[i].Bottom;
                        this.axSysMon[i].Left = MonitorWindowGardaRia.hGap;
                        this.monitorLabels[i].Left = MonitorWindowGardaRia.hGap;
                    }
                    else
                    {
                        this.monitorLabels[i].Top = this.monitorLabels[i - 1].Top;
                        this.axSysMon[i].Top = this.axSysMon[i - 1].Top;
                        this.axSysMon[i].Left = this.axSysMon[i - 1].Right + MonitorWindowGardaRia.hGap;
                        this.monitorLabels[i].Left = this.axSysMon[i - 1].Right + MonitorWindowGardaRia.hGap;
                    }

                    this.axSysMon[i].BeginInit();
                    this.Controls.Add(this.monitorLabels[i]);
                    this.Controls.Add(this.axSysMon[i]);
                    this.axSysMon[i].EndInit();
                    this.axSysMon[i].BorderStyle = 1;

                    try
                    {
                        this.axSysMon[i].DisplayType = SystemMonitor.DisplayTypeConstants.sysmonReport;
                        this.axSysMon[i].ShowLegend = false;
                        this.axSysMon[i].BackColor = Color.White;
                        this.axSysMon[i].ShowToolbar = false;
                    }
                    catch (Exception exc) { }

                    instance = _bridgeId;
                    this.ShowBridgePerfCounters(this.axSysMon[i], (string)nodes[i], instance);
                    if (AppOptions.Statistics.ShowBridgeCaches)
                    {
                        // The configuration is fetched again for every node, so each chart lists
                        // the target caches known at that moment.
                        BridgeConfiguration conf = AppManager.GetBridgeConfiguration(_bridgeId);
                        if (conf != null)
                        {
                            foreach (TargetCacheCofiguration cache in conf.TargetCacheConfigList)
                            {
                                TargetCacheCofiguration cf = cache;
                                instance = cf.CacheID;
                                this.ShowBridgePerfCounters(this.axSysMon[i], (string)nodes[i], instance);
                            }
                        }
                    }



                    this.axSysMon[i].ShowLegend = true;
                    this.axSysMon[i].ShowValueBar = allOnOneLine;
                    this.axSysMon[i].Refresh();
                }
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Re-spreads the charts across the new width. Only widths and left positions change. Tops
        /// stay, so the rows keep their vertical layout, and any exception is ignored.
        /// </summary>
        private void MonitorWindow_Resize(object sender, System.EventArgs e)
        {
            try
            {
                int columns = this._columns;
                // Resize can fire before a loader has built the charts, and then there is nothing
                // to move.
                if (this.axSysMon == null || this.axSysMon[0] == null) return;
                int width = ((this.Width - (MonitorWindowGardaRia.hGap * (columns + 2))) / columns);
                // Counts in-process instances when set, otherwise nodes, which matches how
                // LoadNodesStatistics sized the arrays.
                int count = this.InProcInstances == null? this.MonitorNodes.Count:this.InProcInstances.Count;
                this.axSysMon[0].Width = width;
                this.axSysMon[0].Left = MonitorWindowGardaRia.hGap;
                this.axSysMon[0].Refresh();
                this.monitorLabels[0].Width = width;
                for (int i = 1; i < count; i++)
                {
                    // Stops at the first chart a loader did not finish creating.
                    if (this.axSysMon[i] == null)
                    {
                        break;
                    }
                    this.axSysMon[i].Width = width;
                    this.monitorLabels[i].Width = width;
                    // Uses the same row-break rule as the loaders, so charts keep their column
                    // after the resize.
                    if (i % columns == 0)
                    {
                        this.axSysMon[i].Left = MonitorWindowGardaRia.hGap;
                        this.monitorLabels[i].Left = MonitorWindowGardaRia.hGap;
                    }
                    else
                    {
                        this.axSysMon[i].Left = this.axSysMon[i - 1].Right + MonitorWindowGardaRia.hGap;
                        this.monitorLabels[i].Left = this.axSysMon[i - 1].Right + MonitorWindowGardaRia.hGap;
                    }
                    // Only the charts are refreshed. The labels move with their new Left values.
                    this.axSysMon[i].Refresh();
                }
            }
            catch (Exception exc)
            {
            }
        }


        /// <summary>
        /// Opens a client handle to the cache and starts a thread that adds the number of items
        /// chosen in _nudCount. In a mirror topology it first finds out whether the first node is
        /// the coordinator.
        /// </summary>
        private void _btnAdd_Click(object sender, System.EventArgs e)
        {
            ArrayList nodes = this.MonitorNodes;
            if (nodes == null || nodes.Count < 1) return;
            // The first entry must be a NodeIdentity here, or the cast throws before any check
            // runs.
            string nodeName = ((NodeIdentity)nodes[0]).NodeName;

            //If cluster is mirror. Keep node ip until passive becomes active and that is when coordinator is false.
            if (CacheIdentity is ClusterIdentification)
            {
                if (((ClusterIdentification)CacheIdentity).Topology.ToLower() == "mirror-server")
                {
                    bool isCoordinator;
                    try
                    {
                        isCoordinator = new GardaRiaService(nodeName).GetCacheStatus(this.CacheIdentity.Id).IsCoordinator;
                    }
                    catch (Exception exc)
                    {
                        UIShell.ErrorBox(this, exc.Message);
                        return;
                    }
                    // A single passive node cannot take items, so both buttons are disabled and
                    // the click stops. With two or more nodes, the second node's name is used when
                    // the first node is not the coordinator.
                    if (nodes.Count == 1)
                    {
                        if (!isCoordinator)
                        {
                            this._btnRemove.Enabled = this._btnAdd.Enabled = false;
                            UIShell.WarningBox(this, "You can not add items to passive node.");
                            return;
                        }
                    }
                    else if (!isCoordinator)
                        nodeName = ((NodeIdentity)nodes[1]).NodeName;
                }
            }
            GardaRiaService mgr;
            Thread thread;
            try
            {
                using (new BusyCursor())
                {
                    mgr = new GardaRiaService(nodeName);
                    // The items go through a client cache handle opened by cache id. The
                    // GardaRiaService created above is not used for the add.
                    this._cache = Alachisoft.GardaRia.Web.Caching.GardaRia.InitializeCache(this.CacheIdentity.Id);
                }
                // A null handle means no client connection could be made, and the user is told the
                // cache is not running.
                if (this._cache == null)
                {
                    UIShell.ErrorBox(this, "Cache is not running");
                    return;
                }

                using (new BusyCursor())
                {
                    // The counts are copied and the worker is started while this lock is held.
                    // AddItems takes the same lock, so it starts adding only after this block
                    // exits and it sees the copied values.
                    lock (this)
                    {
                        this._cacheCount = this._cache.Count;
                        this._count = (long)this._nudCount.Value;
                        // A foreground thread, so it keeps running if the window closes before it
                        // finishes.
                        thread = new Thread(new ThreadStart(AddItems));
                        thread.Start();
                    }
                }
            }
            catch (Exception exc)
            {
                UIShell.ErrorBox(this, exc.Message);
            }
        }
        /// <summary>
        /// Adds _count items whose keys start at the item count read at click time. With 25 items
        /// and a count of 10, it adds "key25" through "key34", each holding the serialized string
        /// "value" plus the same number.
        /// </summary>
        private void AddItems()
        {
            lock (this)
            {
                long maxCount = _cacheCount;
                long limit = maxCount + _count;
                long max = limit * 2;
                long min = maxCount;

                for (long i = min; i < limit; i++)
                {
                    try
                    {
                        string value = "value" + i;
                        // Values are serialized with CompactBinaryFormatter under the cache id
                        // before they are added.
                        byte[] obj = CompactBinaryFormatter.ToByteBuffer(value, _cacheIdentity.Id);
                        this._cache.Add("key" + i, obj);
                        // A failed Add is skipped without increasing _cacheCount, so the count
                        // tracks only the items that were stored.
                        this._cacheCount++;
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Mirrors the Add handler. It picks the node the same way and then starts RemoveItems
        /// under the same lock.
        /// </summary>
        private void _btnRemove_Click(object sender, System.EventArgs e)
        {
            ArrayList nodes = this.MonitorNodes;
            if (nodes == null || nodes.Count < 1) return;
            string nodeName = ((NodeIdentity)nodes[0]).NodeName;
            //If cluster is mirror. Keep node ip until passive becomes active and that is when coordinator is false.
            if (CacheIdentity is ClusterIdentification)
            {
                if (((ClusterIdentification)CacheIdentity).Topology.ToLower() == "mirror-server")
                {
                    bool isCoordinator;
                    try
                    {
                        isCoordinator = new GardaRiaService(nodeName).GetCacheStatus(this.CacheIdentity.Id).IsCoordinator;
                    }
                    catch (Exception exc)
                    {
                        UIShell.ErrorBox(this, exc.Message);
                        return;
                    }
                    if (nodes.Count == 1)
                    {
                        if (!isCoordinator)
                        {
                            this._btnRemove.Enabled = this._btnAdd.Enabled = false;
                            UIShell.WarningBox(this, "You can not remove items from passive node.");
                            return;
                        }
                    }
                    else if (!isCoordinator)
                        nodeName = ((NodeIdentity)nodes[1]).NodeName;
                }
            }
            GardaRiaService mgr;
            Thread thread;
            try
            {
                // Unlike the Add handler, this opens the handle without a busy cursor.
                mgr = new GardaRiaService(nodeName);
                this._cache = Alachisoft.GardaRia.Web.Caching.GardaRia.InitializeCache(this.CacheIdentity.Id);
                if (this._cache == null)
                {
                    UIShell.ErrorBox(this, "Cache is not running");
                    return;
                }

                lock (this)
                {
                    this._cacheCount = this._cache.Count;

                    // Never asks for more removals than the cache holds. For example, 7 items with
                    // the spinner at 10 sets the spinner, and so _count, to 7.
                    if (this._cacheCount < this._nudCount.Value)
                        NumericUpDownHelper.SafeAssign(_nudCount, _cacheCount);
                    this._count = (long)this._nudCount.Value;
                    thread = new Thread(new ThreadStart(RemoveItems));
                    thread.Start();
                }
            }
            catch (Exception exc)
            {
                UIShell.ErrorBox(this, exc.Message);
            }
        }
        /// <summary>
        /// Removes keys counting down from the item count read at click time. With 30 items and a
        /// count of 10, it removes "key29" down to "key20", decreasing _cacheCount after each call
        /// that does not throw.
        /// </summary>
        private void RemoveItems()
        {
            lock (this)
            {
                long minCount = _cacheCount - _count;
                long max = _cacheCount;

                for (long i = max; i > minCount; i--)
                {
                    try
                    {
                        this._cache.Remove("key" + (i - 1));
                        this._cacheCount--;
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Replaces the bold heading of the test panel, which the designer sets to "Test this
        /// Cache".
        /// </summary>
        public void SetTitle(string title)
        {
            this._lblTestCluster.Text = title;
        }

        /// <summary>
        /// Asks the given node's service for this cache's statistics and returns their
        /// InstanceName. It returns null when no identity is set, when the statistics are null, or
        /// when any call throws. ShowPerfCounters turns a null into an error entry for that node.
        /// </summary>
        public string GetCacheInstanceName(NodeIdentity atNode)
        {
            string name = null;
            try
            {
                if (this.CacheIdentity != null)
                {                    
                    // A new service object is created for each call, so every node is queried
                    // directly under its own name.
                    GardaRiaService mgr = new GardaRiaService(atNode.NodeName);
                    CacheStatistics cacheStats = mgr.GetCacheStatistics(this.CacheIdentity.Id);
                    if (cacheStats != null)
                    {
                        name = cacheStats.InstanceName;
                    }
                }
            }
            catch(Exception)
            { }

            return name;
        }
    }

}
