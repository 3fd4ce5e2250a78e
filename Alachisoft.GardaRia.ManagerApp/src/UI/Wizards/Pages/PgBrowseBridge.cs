/*
 * A wizard page asks a node's bridge service for its bridges and lists them in a details ListView.
 * Each row is tagged with its BridgeConfiguration and gets an icon chosen from the bridge's run
 * status and topology. DisplayBridges fills the list and stores the node name in _nodeName, which
 * Refresh and the existence check in OnLoad reuse, so it needs to run before they query a real
 * node. The wizard's Next flag follows the selection: it is set only while the selected row
 * carries a BridgeConfiguration, and a double-click advances as Next would.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;

using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Bridging.Configuration;

using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using BridgeService = Alachisoft.GardaRia.ManagerApp.ServiceControl.BridgeService;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
    /// <summary>
    /// Wizard page for selecting a bridge on a node.
    /// </summary>
    internal class PgBrowseBridge : WizardPageBase
    {      
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label _lblBridges;
        private System.Windows.Forms.ListView _lvBridges;
        private System.Windows.Forms.ColumnHeader hdrName;
        private System.Windows.Forms.ColumnHeader hdrType;
        private System.Windows.Forms.ColumnHeader hdrChannel;
        private System.Windows.Forms.LinkLabel _lnkRefresh;
        /// <summary>
        /// Node most recently passed to DisplayBridges; CheckBridgeExistOnNode and the Refresh link
        /// query this node again.
        /// </summary>
        private string _nodeName;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region	Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public PgBrowseBridge()
        {
            InitializeComponent();		
        }

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then lets the base class
        /// release the rest.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this._lnkRefresh = new System.Windows.Forms.LinkLabel();
            this._lvBridges = new System.Windows.Forms.ListView();
            this.hdrName = new System.Windows.Forms.ColumnHeader();
            this.hdrType = new System.Windows.Forms.ColumnHeader();
            this.hdrChannel = new System.Windows.Forms.ColumnHeader();
            this._lblBridges = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._lnkRefresh);
            this.panel1.Controls.Add(this._lvBridges);
            this.panel1.Controls.Add(this._lblBridges);
            this.panel1.Location = new System.Drawing.Point(16, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(442, 240);
            this.panel1.TabIndex = 0;
            // 
            // _lnkRefresh
            //         
            this._lnkRefresh.Location = new System.Drawing.Point(392, 8);
            this._lnkRefresh.Name = "_lnkRefresh";
            this._lnkRefresh.Size = new System.Drawing.Size(48, 16);
            this._lnkRefresh.TabIndex = 2;
            this._lnkRefresh.TabStop = true;
            this._lnkRefresh.Text = "Refresh";
            this._lnkRefresh.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnClickLinkRefresh);
            // 
            // _lvBridges
            // 
            this._lvBridges.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this._lvBridges.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.hdrName,
                                                                                         this.hdrType,
                                                                                         this.hdrChannel});
            this._lvBridges.FullRowSelect = true;
            this._lvBridges.HideSelection = false;
            this._lvBridges.LabelWrap = false;
            this._lvBridges.Location = new System.Drawing.Point(8, 24);
            this._lvBridges.MultiSelect = false;
            this._lvBridges.Name = "_lvBridges";
            this._lvBridges.Size = new System.Drawing.Size(426, 208);
            this._lvBridges.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._lvBridges.TabIndex = 1;
            this._lvBridges.UseCompatibleStateImageBehavior = false;
            this._lvBridges.View = System.Windows.Forms.View.Details;
            this._lvBridges.SelectedIndexChanged += new System.EventHandler(this.OnSelIndexChange);
            this._lvBridges.DoubleClick += new System.EventHandler(this.OnDblClickLvClusters);
            // 
            // hdrName
            // 
            this.hdrName.Text = "Name";
            this.hdrName.Width = 225;
            // 
            // hdrType
            // 
            this.hdrType.Text = "Scheme";
            this.hdrType.Width = 70;
            // 
            // hdrChannel
            // 
            this.hdrChannel.Text = "Channel";
            this.hdrChannel.Width = 73;
            // 
            // _lblBridges
            // 
            this._lblBridges.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblBridges.Location = new System.Drawing.Point(8, 8);
            this._lblBridges.Name = "_lblBridges";
            this._lblBridges.Size = new System.Drawing.Size(256, 16);
            this._lblBridges.TabIndex = 0;
            this._lblBridges.Text = "Select a Bridge from the list below.";
            // 
            // PgBrowseBridge
            // 
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "PgBrowseBridge";
            this.Size = new System.Drawing.Size(1011, 571);
            this.Load += new System.EventHandler(this.OnLoad);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region	Public Methods
        /// <summary>
        /// Next stays disabled until a real bridge is selected. Refresh repaints the emptied list
        /// before the blocking service call.
        /// </summary>
        public void DisplayBridges(string node)
        {
            // ANDing with the complement clears only the Next flag and leaves the other wizard
            // button flags as they were.
            WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;
            _nodeName = node;

            this._lvBridges.Items.Clear();
            _lvBridges.Refresh();

            Hashtable list = new Hashtable();
            // Declared outside the try because the loop below calls GetBridgeStatus on it; if the
            // constructor throws, list is still empty, so the loop never reaches a null serv.
            BridgeService serv = null;

            try
            {
                using (new BusyCursor())
                {
                    serv = new BridgeService(_nodeName);
                    // If the call throws, list stays the empty table created above, so the "could
                    // not find" item is shown after the error box.
                    list = serv.GetBridges();
                }
            }
            catch (Exception ex)
            {
                // The error is both shown to the user and written to the log, and then execution
                // continues to the empty-list message below.
                UIShell.ErrorBox(this.Parent, "Failed to fetch bridge from " + _nodeName + "\n\nError: " + ex.Message);
                ErrorLogger.WriteToLog(ex);
            }

            // Guards against GetBridges returning null; in that case the check at the end adds the
            // message item instead.
            if (list != null)
            {
                IDictionaryEnumerator ide = list.GetEnumerator();
                while (ide.MoveNext())
                {
                    // Each entry has its own try, so a failure on one bridge, such as a status
                    // call that throws, drops only that row and shows no error.
                    try
                    {
                        // A key that is not a string gives a null id for the row text.
                        string id = ide.Key as string;
                        BridgeConfiguration bridge = new BridgeConfiguration();
                        // A value that is not a BridgeConfiguration is replaced by a new default
                        // BridgeConfiguration.
                        if (ide.Value is BridgeConfiguration)
                        {
                            bridge = (BridgeConfiguration)ide.Value;
                        }

                        if (bridge != null)
                        {
                            int imageIndex = 0;
                            // The icon index is a status offset (0 running, 1 otherwise) plus a
                            // topology offset that picks a pair in the list built in OnLoad. For
                            // example, a stopped "star" bridge gets 1 + 4 = 5, the centralized
                            // Disabled icon. An unrecognised topology keeps the active-active
                            // pair.
                            imageIndex = (serv.GetBridgeStatus(bridge.ID).Status == BridgeStatus.Running) ? 0 : 1;
                            
                            // Topology strings are matched exactly and case-sensitively; for
                            // example, a running "hub-spoke" bridge gets 0 + 6 = 6, the hub-spoke
                            // Enabled icon.
                            switch (bridge.Topology)
                            {
                                case "active-active": break;
                                case "active-passive": imageIndex += 2;
                                    break;

                                case "star": imageIndex += 4;
                                    break;

                                case "hub-spoke": imageIndex += 6;
                                    break;
                            }

                            // The Tag holds the configuration that BridgeSettings returns for the
                            // selected row.
                            ListViewItem item = new ListViewItem(id, imageIndex);
                            // The Scheme and Channel columns get the fixed text "Bridge" and "TCP"
                            // for every row; neither value is read from the configuration.
                            item.SubItems.Add("Bridge");
                            item.SubItems.Add("TCP");
                            item.Tag = bridge;
                            _lvBridges.Items.Add(item);                            
                        }
                        
                    }
                    catch (Exception) { }
                }
            }

            // This tests the table, not the ListView, so if every entry failed in the loop the
            // list stays blank and no message item is added. The node is shown by the address from
            // AppManager.GetBindedIP rather than by its name.
            if ((list == null) || (list.Count < 1))
            {
                // This message item has no Tag, so selecting it leaves BridgeSettings null and
                // Next disabled.
                this._lvBridges.Items.Add("Could not find any bridge on " + AppManager.GetBindedIP(_nodeName));
            }
        }

        /// <summary>
        /// Returns false on any error as well as when the node has no bridges.
        /// </summary>
        public bool CheckBridgeExistOnNode()
        {
            // Queries the same service as DisplayBridges but shows no error box; a thrown
            // exception leaves list as the empty table.
            Hashtable list = new Hashtable();
            BridgeService serv = null;
            try
            {
                using (new BusyCursor())
                {
                    serv = new BridgeService(_nodeName);
                    list = serv.GetBridges();
                }
            }
            catch (Exception)
            {
            }
            // A null table and an empty one both count as no bridges.
            if ((list == null) || (list.Count < 1))
                return false;            
            else
                return true;
        }
        #endregion

        #region	Public Properties

        /// <summary>
        /// Null when nothing is selected or when the selected row is the "could not find" message.
        /// </summary>
        public BridgeConfiguration BridgeSettings
        {
            get
            {
                // MultiSelect is off, so at most one item can be selected and index 0 is that
                // item.
                if (_lvBridges.SelectedItems.Count > 0)
                    return _lvBridges.SelectedItems[0].Tag as BridgeConfiguration;
                else
                    return null;
            }
        }
        #endregion

        #region	Event Handling

        private void OnLoad(object sender, System.EventArgs e)
        {
            // Skips the service call and resource loading while the page is hosted in the
            // designer.
            if (DesignMode) return;

            Assembly asm = Assembly.GetExecutingAssembly();

            // The icon list is loaded only when the node reports at least one bridge.
            if (CheckBridgeExistOnNode())
            {
                // The order of Images.Add must match the offsets in DisplayBridges. Enabled icons
                // sit at even indexes and Disabled icons at odd ones, in pairs: active-active 0–1,
                // active-passive 2–3, centralized 4–5, hub-spoke 6–7.
                ImageList list = new ImageList();
                list.TransparentColor = Color.Transparent;
                list.Images.Add(new Bitmap(asm.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.bridge_active_active_Enabled.ico")));
                list.Images.Add(new Bitmap(asm.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.bridge_active_active_Disabled.ico")));
                list.Images.Add(new Bitmap(asm.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.bridge_active_passive_Enabled.ico")));
                list.Images.Add(new Bitmap(asm.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.bridge_active_passive_Disabled.ico")));
                list.Images.Add(new Bitmap(asm.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.bridge_centralized_Enabled.ico")));
                list.Images.Add(new Bitmap(asm.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.bridge_centralized_Disabled.ico")));
                list.Images.Add(new Bitmap(asm.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.bridge_hubspoke_Enabled.ico")));                
                list.Images.Add(new Bitmap(asm.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.bridge_hubspoke_Disabled.ico")));
                // Rows added before this assignment keep their image indexes, which resolve
                // against this list once it is attached.
                _lvBridges.SmallImageList = list;
            }
            
            // Restores the Next flag from whatever row is already selected when the page loads.
            if (BridgeSettings != null)
                WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
            else
                WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;
        }

        /// <summary>
        /// Deselecting, or selecting the "could not find" message row, clears Next again.
        /// </summary>
        private void OnSelIndexChange(object sender, System.EventArgs e)
        {
            if (BridgeSettings != null)
                WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
            else
                WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;
        }

        private void OnClickLinkRefresh(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Re-queries the stored node; the list is cleared, so Next stays off until a row is
            // selected again.
            this.DisplayBridges(_nodeName);
        }

        private void OnDblClickLvClusters(object sender, EventArgs e)
        {
            // Double-clicking a row advances the wizard the same way the Next button does.
            WizardPageParent.DoNext();
        }
        #endregion
    }
}
