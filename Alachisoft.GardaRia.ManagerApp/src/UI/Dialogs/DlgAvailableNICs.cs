/*
 * Shows the network interface cards of one node and lets the user rebind the Cluster and
 * Client/Server channels to them. The caller sets Node and ConnectedNICs before showing the
 * dialog. On load it fetches the node's current bindings with AppManager.BindedIp and hands them,
 * with ConnectedNICs, to a BindToIPListView that fills the list. On Apply it compares the view's
 * updated bindings with those loaded ones. If anything differs and the user accepts a service
 * restart, it sends them with AppManager.BindToIP. The caller then reads DlgResult and
 * NewBindedIP.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Collections;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;

namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
    public class DlgAvailableNICs : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblTitle;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ImageList imgLstStatus;
        //list to hold the IP address of the NICs not available for use
        private Hashtable _connectedNICs;
        //label showing the information of what the user should do in the current step
        private System.Windows.Forms.Label lblInformation;
        //node name on which the dialog is to be shown
        private string _node;

        /// <summary>
        /// Becomes true only after the user confirms the restart in btnOkClick, and stays false on
        /// Cancel or when nothing changed.
        /// </summary>
        private bool _dialogResult = false;
        private System.Windows.Forms.TextBox tbClusterNICDesc;
        private ControlScrollableListView listView;
        private System.Windows.Forms.ColumnHeader ip;
        private System.Windows.Forms.ColumnHeader bound;
        private System.Windows.Forms.ColumnHeader details;
        private BindToIPListView _view;
        /// <summary>
        /// Bindings read at load, keyed by channel. This stays null if that read failed, and
        /// btnOkClick then replaces it with an empty table.
        /// </summary>
        private Hashtable _defaultValues = null;
        private ContextMenu _menu = new ContextMenu();

        /// <summary>
        /// Holds the cluster channel's IP chosen on Apply. It is left empty when the cluster
        /// binding did not change.
        /// </summary>
        private string _newBibdedIP = "";

        public Hashtable ConnectedNICs
        {
            get { return _connectedNICs; }
            set { _connectedNICs = value; }
        }

        public string Node
        {
            get { return _node; }
            set { _node = value; }
        }

        public string NewBindedIP
        {
            get { return _newBibdedIP; }
            set { _newBibdedIP = value; }
        }

        public bool DlgResult
        {
            get { return _dialogResult; }
            set { _dialogResult = value; }
        }

        public DlgAvailableNICs()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The view wraps listView, so it can only be built after InitializeComponent has
            // created that control.
            _view = new BindToIPListView(listView);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgAvailableNICs));
            this.imgLstStatus = new System.Windows.Forms.ImageList(this.components);
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblInformation = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tbClusterNICDesc = new System.Windows.Forms.TextBox();
            this.listView = new Alachisoft.GardaRia.ManagerApp.ControlScrollableListView();
            this.ip = new System.Windows.Forms.ColumnHeader();
            this.bound = new System.Windows.Forms.ColumnHeader();
            this.details = new System.Windows.Forms.ColumnHeader();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgLstStatus
            // 
            this.imgLstStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLstStatus.ImageStream")));
            this.imgLstStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLstStatus.Images.SetKeyName(0, "network_icon.bmp");
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.White;
            this.pnlHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlHeader.BackgroundImage")));
            this.pnlHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlHeader.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlHeader.Location = new System.Drawing.Point(-3, -2);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(555, 62);
            this.pnlHeader.TabIndex = 1;
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblTitle.Location = new System.Drawing.Point(15, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(272, 26);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Available Network Interface Cards";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblInformation
            // 
            this.lblInformation.Location = new System.Drawing.Point(8, 72);
            this.lblInformation.Name = "lblInformation";
            this.lblInformation.Size = new System.Drawing.Size(464, 16);
            this.lblInformation.TabIndex = 1;
            this.lblInformation.Text = " Please select the network interface card that you want to use for:";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(385, 286);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "&Apply";
            this.btnOk.Click += new System.EventHandler(this.btnOkClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(462, 286);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancelClick);
            // 
            // tbClusterNICDesc
            // 
            this.tbClusterNICDesc.AllowDrop = true;
            this.tbClusterNICDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbClusterNICDesc.Location = new System.Drawing.Point(269, 110);
            this.tbClusterNICDesc.Multiline = true;
            this.tbClusterNICDesc.Name = "tbClusterNICDesc";
            this.tbClusterNICDesc.ReadOnly = true;
            this.tbClusterNICDesc.Size = new System.Drawing.Size(211, 17);
            this.tbClusterNICDesc.TabIndex = 9;
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ip,
            this.bound,
            this.details});
            this.listView.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.listView.Location = new System.Drawing.Point(11, 101);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.PreviousX = 0;
            this.listView.PreviousY = 0;
            this.listView.Size = new System.Drawing.Size(526, 179);
            this.listView.SmallImageList = this.imgLstStatus;
            this.listView.TabIndex = 12;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // ip
            // 
            this.ip.Text = "IP Address";
            this.ip.Width = 120;
            // 
            // bound
            // 
            this.bound.Text = "Bound With";
            this.bound.Width = 120;
            // 
            // details
            // 
            this.details.Text = "Details";
            this.details.Width = 282;
            // 
            // DlgAvailableNICs
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(549, 317);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.tbClusterNICDesc);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.lblInformation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAvailableNICs";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.DlgAvailableNICsLoad);
            this.pnlHeader.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Pairs an IP with a description. Equality and hashing use the IP alone, so two entries
        /// with the same IP and different descriptions count as the same item in Contains or
        /// Hashtable lookups.
        /// </summary>
        private class NICInformation
        {
            private string _ipAddress = string.Empty;
            private string _description = string.Empty;
            public NICInformation(string ipAddress, string description)
            {
                _ipAddress = ipAddress;
                _description = description;
            }

            public string IpAddress
            {
                get { return _ipAddress; }
            }

            public string Description
            {
                get { return _description; }
            }
            public override string ToString()
            {
                // Returning the IP makes a list showing these objects display the address, not the
                // type name.
                return _ipAddress;
            }
            //overriding this so that contains will work fine
            public override int GetHashCode()
            {
                // A null IP hashes to 0, which keeps GetHashCode consistent with Equals, where two
                // null IPs compare equal.
                if (_ipAddress == null)
                    return 0;
                else
                    return _ipAddress.GetHashCode();
            }
            //overriding this so that contains will work fine
            public override bool Equals(object obj)
            {
                if (obj is NICInformation)
                {
                    return _ipAddress == ((NICInformation)obj)._ipAddress;
                }
                else
                    return false;
            }
        }


        #region /                 -- Event Handlers --           /
        /// <summary>
        /// Any failure while reading or showing the bindings appears in an error box, and the list
        /// may be left partly or wholly empty.
        /// </summary>
        private void DlgAvailableNICsLoad(object sender, System.EventArgs e)
        {
            this.Text = "Available Network Interface Cards on: " + " [" + Node + "]";
            lblInformation.Text = "Please select the Network Interface Card that you want to use for \"" + Node + "\".";

            try
            {
                // Assigned before PopulateList, so if BindedIp throws, _defaultValues stays null
                // and no list is built.
                _defaultValues = AppManager.BindedIp(_node);
                _view.PopulateList(_node, this.ConnectedNICs,_defaultValues);
            }
            catch (Exception ex) { UIShell.ErrorBox(this, ex.Message); }
        }

        private void btnOkClick(object sender, System.EventArgs e)
        {
            bool ip_Changed = false;
            // New bindings as chosen in the list, keyed by channel like _defaultValues.
            Hashtable ht = _view.GetUpdatedBindings(_node);
            // With an empty table, every entry in ht fails the Contains test below and counts as a
            // change.
            if (_defaultValues == null) _defaultValues = new Hashtable();

            try
            {
                // A change in any channel is enough to ask for a restart, and a key missing from
                // _defaultValues counts as a change. If a value is null, ToString throws. The empty
                // catch then ends the loop, and ip_Changed keeps whatever it held at that point.
                foreach (DictionaryEntry entry in ht)
                {
                    if (!_defaultValues.Contains(entry.Key) || entry.Value.ToString().CompareTo(_defaultValues[entry.Key].ToString()) != 0)
                    {
                        ip_Changed = true;
                        break;
                    }

                }
            }
            catch (Exception)
            {
            }

            if (ip_Changed)
            {
                string message = null;

                // Answering No returns with the dialog still open: nothing is applied and
                // DlgResult keeps its value.
                DialogResult result = MessageBox.Show(this, "This action will cause an automatic restart of " + RuntimeContext.CurrentContextName + " service. Do you want to continue?", 
                    "GardaRia Manager", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                if (result == DialogResult.No)
                {
                    return;
                }


                message = string.Empty;
                // Set before BindToIP runs, so it stays true even if that call fails and shows an
                // error.
                DlgResult = true;

                // The cluster part is reported when the old table has no cluster key, or when both
                // have one and the values differ by Equals. An empty new value is shown as "None".
                if (!_defaultValues.Contains(CacheServer.Channel.Cluster) || (ht.ContainsKey(CacheServer.Channel.Cluster) && !_defaultValues[CacheServer.Channel.Cluster].Equals(ht[CacheServer.Channel.Cluster])))
                {
                    string clsuterIP = ht[CacheServer.Channel.Cluster] as string;

                    message += "Cluster binding: " + (clsuterIP == string.Empty ? "None" : clsuterIP);
                    NewBindedIP = clsuterIP;
                }
                // Same test for the Client/Server channel. Its text is joined to the cluster text
                // with " and" and a line break only when the cluster part was added.
                if (!_defaultValues.Contains(CacheServer.Channel.ClientServer) || (ht.ContainsKey(CacheServer.Channel.ClientServer) && !_defaultValues[CacheServer.Channel.ClientServer].Equals(ht[CacheServer.Channel.ClientServer])))
                {
                    string clientServerIP = ht[CacheServer.Channel.ClientServer] as string;
                    
                    if (message != string.Empty) message += " and\r\n";
                    message += "Client/Server binding: " + (clientServerIP == string.Empty ? "None" : clientServerIP);
                }

                // Bindings are sent only when at least one of the two channel checks produced
                // text. If the loop found a change in some other key only, nothing is sent and the
                // dialog just closes.
                if (ht.Count > 0 && message != string.Empty)
                {
                    try
                    {
                        AppManager.BindToIP(Node, ht);
                        // With more than one binding sent, NewBindedIP is reset from ht's cluster
                        // entry after a successful call, even if only Client/Server changed.
                        if (ht.Count > 1) NewBindedIP = ht[CacheServer.Channel.Cluster] as string;
                    }
                    catch (Exception ex) { UIShell.ErrorBox(this, ex.Message); }
                }

                // Dispose closes the form without setting the form's DialogResult, so callers must
                // read DlgResult to learn whether Apply went through.
                Dispose();
            }
            else
            {
                Dispose();
            }

        }
        private void btnCancelClick(object sender, System.EventArgs e)
        {
            // Closing here leaves DlgResult false and sends nothing.
            Close();
        }
        private void lstViewAvailableNICsDoubleClick(object sender, System.EventArgs e)
        {
            // Treats a double-click on the list exactly like pressing Apply.
            btnOkClick(sender, e);
        }
        #endregion
    }
}
