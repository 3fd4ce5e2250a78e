/*
 * Shows one row per client node with a loading image and starts registering the cache on all of
 * them asynchronously through AsynClientNodeConfigHandler. Each node's result comes back on a
 * callback that is posted to the UI thread, which swaps the row's image and description and passes
 * the result to the caller's per-node delegate. A counter starts at the number of nodes and drops
 * by one per result. When it hits zero, the security context is set to the cache's runtime
 * context, the completion delegate runs and Close is enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.Data;
using Alachisoft.GardaRia.ManagerApp.UI.Controls.EmbeddedControlListView;
using Alachisoft.GardaRia.Management;
using Security = Alachisoft.GardaRia.Management.Security;
using Alachisoft.GardaRia.ManagerApp.Properties;

namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
    /// <summary>
    /// Dialog box to indicate the status of a client cache creation on the client nodes.
    /// </summary>
    public class ClientCacheCreationStatus : System.Windows.Forms.Form
    {
        /// <summary>
        /// Texts for the description column. The exception message is appended straight after the
        /// failure text, with no separator.
        /// </summary>
        private const string CREATING_CLIENT_CACHE = "Creating client cache.";
        private const string SUCCESSFUL_CLIENT_CACHE_CREATION = "Client cache created successfully.";
        private const string FAILED_CLIENT_CACHE_CREATION = "Client cache creation failed.";

        private Button btnClose;
        private EmbededControlListView _lstViewClientCacheCreation;
        private ColumnHeader clientNode;
        private ColumnHeader status;
        private Label _lblDescription;
        private System.ComponentModel.IContainer components = null;
        private ColumnHeader description;
        private ImageList _imglstToIncreaseRowSize;
        private ClientNode[] _clientNodes = null;
        private object _data;
        /// <summary>
        /// Maps each node's name and runtime context to its row. The callback builds a new key from
        /// the same values, so it finds the row only if ClientNodeConfig compares equal by those
        /// values.
        /// </summary>
        Dictionary<ClientNodeConfig, ListViewItem> clientListMap = new Dictionary<ClientNodeConfig, ListViewItem>();
        private RegisterClientCache _registerClientCache;
        private CacheServerConfig _cacheSettings;
        /// <summary>
        /// Number of node results still outstanding; reaching zero triggers the completion steps.
        /// </summary>
        private int _count;
        /// <summary>
        /// Serialises result handling so the counter and rows are updated one result at a time.
        /// </summary>
        private object _synLock = new object();
        private RegisterCreateClientCacheComplete _registerCreateClientCacheComplete;
        private RtContextValue _cacheContext;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.btnClose = new System.Windows.Forms.Button();
            this._lblDescription = new System.Windows.Forms.Label();
            this._imglstToIncreaseRowSize = new System.Windows.Forms.ImageList(this.components);
            this._lstViewClientCacheCreation = new Alachisoft.GardaRia.ManagerApp.UI.Controls.EmbeddedControlListView.EmbededControlListView();
            this.status = new System.Windows.Forms.ColumnHeader();
            this.clientNode = new System.Windows.Forms.ColumnHeader();
            this.description = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Enabled = false;
            this.btnClose.Location = new System.Drawing.Point(387, 303);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // _lblDescription
            // 
            this._lblDescription.AutoSize = true;
            this._lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._lblDescription.Location = new System.Drawing.Point(22, 12);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(223, 13);
            this._lblDescription.TabIndex = 2;
            this._lblDescription.Text = "Client Cache is being created on the following Client Cache nodes:";

            // 
            // _imglstToIncreaseRowSize
            // 
            this._imglstToIncreaseRowSize.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this._imglstToIncreaseRowSize.ImageSize = new System.Drawing.Size(1, 16);
            this._imglstToIncreaseRowSize.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _lstViewClientCacheCreation
            // 
            this._lstViewClientCacheCreation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.status,
            this.clientNode,
            this.description});
            this._lstViewClientCacheCreation.Location = new System.Drawing.Point(21, 43);
            this._lstViewClientCacheCreation.Name = "_lstViewClientCacheCreation";
            this._lstViewClientCacheCreation.OwnerDraw = true;
            this._lstViewClientCacheCreation.Size = new System.Drawing.Size(441, 241);
            this._lstViewClientCacheCreation.SmallImageList = this._imglstToIncreaseRowSize;
            this._lstViewClientCacheCreation.TabIndex = 1;
            this._lstViewClientCacheCreation.UseCompatibleStateImageBehavior = false;
            this._lstViewClientCacheCreation.View = System.Windows.Forms.View.Details;
            // 
            // status
            // 
            this.status.Text = "Status";
            this.status.Width = 50;
            // 
            // clientNode
            // 
            this.clientNode.Text = "Client Node";
            this.clientNode.Width = 165;
            // 
            // description
            // 
            this.description.Text = "Description";
            this.description.Width = 200;
            // 
            // ClientCacheCreationStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(488, 338);
            this.ControlBox = false;
            this.Controls.Add(this._lblDescription);
            this.Controls.Add(this._lstViewClientCacheCreation);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ClientCacheCreationStatus";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Client Cache Creation Status";
            this.Load += new System.EventHandler(this.ClientCacheCreationStatus_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        #region	/                 --- constructor/destructor ---           /

        /// <summary>
        /// Constructor
        /// </summary>
        public ClientCacheCreationStatus()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();			
		}

        /// <summary>
        /// clientNodes must not be null, since its Length is read at once. data goes to the async
        /// handler, registerClientCache is called once per node result, and
        /// registerCreateClientCacheComplete is called after the last one.
        /// </summary>
        public ClientCacheCreationStatus(ClientNode[] clientNodes, object data, RegisterClientCache registerClientCache, RegisterCreateClientCacheComplete registerCreateClientCacheComplete, CacheServerConfig cacheSettings)
            :this()
        {

            _clientNodes = clientNodes;
            _registerClientCache = registerClientCache;
            _registerCreateClientCacheComplete = registerCreateClientCacheComplete;
            _data = data;
            _cacheSettings = cacheSettings;

            // For example, three nodes give _count = 3, and completion runs on the third result.
            _count = _clientNodes.Length;
        }

        #endregion
        

        public ClientNode[] ClientNodes
        {
            get { return _clientNodes; }
            // Replacing the nodes also resets the outstanding count to the new array's length.
            set
            {
                _clientNodes = value;
                _count = _clientNodes.Length;
            }
        }

        /// <summary>
        /// Builds the rows before starting registration, so every result has a row to find. If
        /// there are no nodes, nothing is started.
        /// </summary>
        private void ClientCacheCreationStatus_Load(object sender, EventArgs e)
        {
            if (_clientNodes != null)
            {
                foreach (ClientNode clientNode in _clientNodes)
                {
                    ListViewItem item = new ListViewItem();
                    item.Text = clientNode.Name + string.Format(" ({0})", clientNode.ClientRuntimeContext.ToString());
                    item.Tag = clientNode.ClientRuntimeContext;
                    // The PictureBox is embedded in the first column; OnRegisterClient later
                    // replaces its image in place.
                    PictureBox p = new PictureBox();
                    p.Image = Resources.loading;
                    ExtendedListViewSubItem subItem = new ExtendedListViewSubItem(_lstViewClientCacheCreation, p);
                    // Sub-items go in at 0, 1 and 2. OnRegisterClient reads index 0 as the picture
                    // cell and index 2 as the description, so this order must be kept.
                    item.SubItems.Insert(0, subItem);
                    item.SubItems.Insert(1, new ListViewItem.ListViewSubItem(item, clientNode.Name));

                    ClientNodeConfig conf = new ClientNodeConfig(clientNode.Name, clientNode.ClientRuntimeContext);

                    // Two nodes producing equal keys make Add throw, and the remaining rows are
                    // not built.
                    clientListMap.Add(conf, item);

                    item.SubItems.Insert(2, new ListViewItem.ListViewSubItem(item, CREATING_CLIENT_CACHE));

                    item.Text = clientNode.Name + string.Format(" ({0})", clientNode.ClientRuntimeContext.ToString());

                    _lstViewClientCacheCreation.Items.Add(item);
                }
                AsynClientNodeConfigHandler asyncHandler = new AsynClientNodeConfigHandler(_clientNodes, _data, this);
                // Captured before registration starts and applied to the security context once all
                // nodes have reported.
                _cacheContext = _cacheSettings.RuntimeContext;
                // The callback may arrive off the UI thread, which is why it goes through
                // OnRegisterClientCacheHandler.
                asyncHandler.RegisterClientCache(_cacheSettings, new RegisterClientCache(OnRegisterClientCacheHandler));
            }
        }

        /// <summary>
        /// Runs on the UI thread once per node result, whether it succeeded or failed.
        /// </summary>
        private void OnRegisterClient(ClientNode clientNode, object dataOnRecieve, Exception exception)
        {
            lock (_synLock)
            {

                ClientNodeConfig conf = new ClientNodeConfig(clientNode.Name, clientNode.ClientRuntimeContext);
                if (exception == null)
                {
                    _lstViewClientCacheCreation.SuspendLayout();
                    ListViewItem item = clientListMap[conf];
                    ExtendedListViewSubItem subItem = item.SubItems[0] as ExtendedListViewSubItem;
                    (subItem.Control as PictureBox).Image = Resources.success;
                    item.SubItems[2].Text = SUCCESSFUL_CLIENT_CACHE_CREATION;
                    _lstViewClientCacheCreation.ResumeLayout();
                }
                else
                {
                    _lstViewClientCacheCreation.SuspendLayout();
                    ListViewItem item = clientListMap[conf];
                    ExtendedListViewSubItem subItem = item.SubItems[0] as ExtendedListViewSubItem;
                    (subItem.Control as PictureBox).Image = Resources.error;
                    item.SubItems[2].Text = FAILED_CLIENT_CACHE_CREATION + exception.Message;
                    _lstViewClientCacheCreation.ResumeLayout();
                }
                _count--;
                // The caller sees every result after its row has been updated.
                _registerClientCache(clientNode, dataOnRecieve, exception);

                if (_count == 0)
                {
                    // Refresh is called only when the current context differs from the cache's.
                    if (Security.Context != _cacheContext)
                    {
                        Security.Context = _cacheContext;
                        Security.Refresh();
                    }
                    // Receives the data and node of the last result only.
                    _registerCreateClientCacheComplete(dataOnRecieve, clientNode);
                    btnClose.Enabled = true;
                }
            }
        }

        private void OnRegisterClientCacheHandler(ClientNode clientNode, object dataOnRecieve, Exception exception)
        {
            try
            {
                // BeginInvoke queues OnRegisterClient on the UI thread without waiting. If
                // queueing throws, the message is shown and logged, and that result never reaches
                // its row or the counter.
                this.BeginInvoke(new RegisterClientCache(OnRegisterClient), new object[] { clientNode, dataOnRecieve, exception });
            }
            catch (Exception invokeException)
            {
                UIShell.ErrorBox(this, invokeException.Message);
                ErrorLogger.WriteToLog(invokeException);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Reachable only after all results are in, because the button starts disabled and the
            // form has no control box.
            this.Close();
        }
    }
}
