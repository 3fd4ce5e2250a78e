#pragma warning disable 1591

namespace Alachisoft.GardaRia.NCMonitor
{
    partial class MonitorWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            bool changeThread=false;
            if (changeThread)
            {
                lock (_disposeMutex)
                {
                    System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(this.DisposeAsync), disposing);
                    System.Threading.Monitor.Wait(_disposeMutex, 15 * 1000);
                }
            }
            else
            {
                if (components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
        }
        private void DisposeAsync(object argument)
        {
            try
            {
                bool disposing = (bool)argument;
                if (components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (System.Exception)
            {
            }
            finally
            {
                lock (_disposeMutex)
                {
                    System.Threading.Monitor.PulseAll(_disposeMutex);
                }
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Alachisoft.GardaRia.NCMonitor.MonitorWindow));
            this._menuStripNMonitor = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectClusterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolboxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorDashboard = new System.Windows.Forms.ToolStripSeparator();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._statusStripNMonitor = new System.Windows.Forms.StatusStrip();
            this._toolboxStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._toolStripNMonitor = new System.Windows.Forms.ToolStrip();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSelectCluster = new System.Windows.Forms.ToolStripButton();
            this._toolStripButtonHighlight = new System.Windows.Forms.ToolStripButton();
            this.helpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._dockManagerNMonitor = new DockDotNET.DockManager(this.components);
            this._menuStripNMonitor.SuspendLayout();
            this._statusStripNMonitor.SuspendLayout();
            this._toolStripNMonitor.SuspendLayout();
            this.SuspendLayout();
            // 
            // _menuStripNMonitor
            // 
            this._menuStripNMonitor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this._menuStripNMonitor.Location = new System.Drawing.Point(0, 0);
            this._menuStripNMonitor.Name = "_menuStripNMonitor";
            this._menuStripNMonitor.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this._menuStripNMonitor.Size = new System.Drawing.Size(292, 24);
            this._menuStripNMonitor.TabIndex = 0;
            this._menuStripNMonitor.Text = "menuStripNMonitor";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.selectClusterToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Enabled = false;
            this.newToolStripMenuItem.Image = global::Alachisoft.GardaRia.NCMonitor.Properties.Resources.dashboard;
            this.newToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.newToolStripMenuItem.Text = "&New Dashboard";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // selectClusterToolStripMenuItem
            // 
            this.selectClusterToolStripMenuItem.Image = global::Alachisoft.GardaRia.NCMonitor.Properties.Resources.clusters;
            this.selectClusterToolStripMenuItem.Name = "selectClusterToolStripMenuItem";
            this.selectClusterToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.selectClusterToolStripMenuItem.Text = "Select Cluster";
            this.selectClusterToolStripMenuItem.Click += new System.EventHandler(this.selectClusterToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(197, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolboxToolStripMenuItem,
            this.toolStripSeparatorDashboard});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.viewToolStripMenuItem.Text = "&View";
            this.viewToolStripMenuItem.Visible = false;
            this.viewToolStripMenuItem.DropDownOpening += new System.EventHandler(this.viewToolStripMenuItem_DropDownOpening);
            // 
            // toolboxToolStripMenuItem
            // 
            this.toolboxToolStripMenuItem.Name = "toolboxToolStripMenuItem";
            this.toolboxToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.toolboxToolStripMenuItem.Text = "Toolbox";
            this.toolboxToolStripMenuItem.Click += new System.EventHandler(this.toolboxToolStripMenuItem_Click);
            // 
            // toolStripSeparatorDashboard
            // 
            this.toolStripSeparatorDashboard.Name = "toolStripSeparatorDashboard";
            this.toolStripSeparatorDashboard.Size = new System.Drawing.Size(120, 6);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.optionsToolStripMenuItem.Text = "&Options";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsToolStripMenuItem,
            this.toolStripSeparator5,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            this.contentsToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.contentsToolStripMenuItem.Text = "&Contents";
            this.contentsToolStripMenuItem.Click += new System.EventHandler(this.contentsToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(126, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // _statusStripNMonitor
            // 
            this._statusStripNMonitor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._toolboxStripStatusLabel});
            this._statusStripNMonitor.Location = new System.Drawing.Point(0, 244);
            this._statusStripNMonitor.Name = "_statusStripNMonitor";
            this._statusStripNMonitor.Size = new System.Drawing.Size(292, 22);
            this._statusStripNMonitor.TabIndex = 1;
            this._statusStripNMonitor.Text = "statusStripNMonitor";
            // 
            // _toolboxStripStatusLabel
            // 
            this._toolboxStripStatusLabel.Name = "_toolboxStripStatusLabel";
            this._toolboxStripStatusLabel.Size = new System.Drawing.Size(38, 17);
            this._toolboxStripStatusLabel.Text = "Ready";
            // 
            // _toolStripNMonitor
            // 
            this._toolStripNMonitor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripButton,
            this.toolStripButtonSelectCluster,
            this._toolStripButtonHighlight,
            this.helpToolStripButton});
            this._toolStripNMonitor.Location = new System.Drawing.Point(0, 24);
            this._toolStripNMonitor.Name = "_toolStripNMonitor";
            this._toolStripNMonitor.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this._toolStripNMonitor.Size = new System.Drawing.Size(292, 25);
            this._toolStripNMonitor.TabIndex = 2;
            this._toolStripNMonitor.Text = "toolStripNMonitor";
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newToolStripButton.Enabled = false;
            this.newToolStripButton.Image = global::Alachisoft.GardaRia.NCMonitor.Properties.Resources.dashboard;
            this.newToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.newToolStripButton.Text = "Create New Dashboard";
            this.newToolStripButton.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // toolStripButtonSelectCluster
            // 
            this.toolStripButtonSelectCluster.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSelectCluster.Image = global::Alachisoft.GardaRia.NCMonitor.Properties.Resources.clusters;
            this.toolStripButtonSelectCluster.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSelectCluster.Name = "toolStripButtonSelectCluster";
            this.toolStripButtonSelectCluster.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSelectCluster.Text = "Select Cluster";
            this.toolStripButtonSelectCluster.Click += new System.EventHandler(this.selectClusterToolStripMenuItem_Click);
            // 
            // _toolStripButtonHighlight
            // 
            this._toolStripButtonHighlight.CheckOnClick = true;
            this._toolStripButtonHighlight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._toolStripButtonHighlight.Enabled = false;
            this._toolStripButtonHighlight.Image = global::Alachisoft.GardaRia.NCMonitor.Properties.Resources.highlighterx16;
            this._toolStripButtonHighlight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._toolStripButtonHighlight.Name = "_toolStripButtonHighlight";
            this._toolStripButtonHighlight.Size = new System.Drawing.Size(23, 22);
            this._toolStripButtonHighlight.Text = "Highlight";
            this._toolStripButtonHighlight.Click += new System.EventHandler(this._toolStripButtonHighlight_Click);
            // 
            // helpToolStripButton
            // 
            this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.helpToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("helpToolStripButton.Image")));
            this.helpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.helpToolStripButton.Name = "helpToolStripButton";
            this.helpToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.helpToolStripButton.Text = "He&lp";
            this.helpToolStripButton.Click += new System.EventHandler(this.contentsToolStripMenuItem_Click);
            // 
            // _dockManagerNMonitor
            // 
            this._dockManagerNMonitor.BackColor = System.Drawing.Color.Transparent;
            this._dockManagerNMonitor.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dockManagerNMonitor.DockBorder = 20;
            this._dockManagerNMonitor.DockType = DockDotNET.DockContainerType.Dockable;
            this._dockManagerNMonitor.FastDrawing = true;
            this._dockManagerNMonitor.Location = new System.Drawing.Point(0, 49);
            this._dockManagerNMonitor.Name = "_dockManagerNMonitor";
            this._dockManagerNMonitor.Padding = new System.Windows.Forms.Padding(2, 23, 2, 2);
            this._dockManagerNMonitor.SetActivePanel = null;
            this._dockManagerNMonitor.ShowIcons = true;
            this._dockManagerNMonitor.Size = new System.Drawing.Size(292, 195);
            this._dockManagerNMonitor.SplitterWidth = 4;
            this._dockManagerNMonitor.TabIndex = 3;
            this._dockManagerNMonitor.VisualStyle = DockDotNET.DockVisualStyle.Office2007;
            // 
            // MonitorWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this._dockManagerNMonitor);
            this.Controls.Add(this._toolStripNMonitor);
            this.Controls.Add(this._statusStripNMonitor);
            this.Controls.Add(this._menuStripNMonitor);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MonitorWindow";
            this.Text = "GardaRia Monitor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MonitorWindow_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MonitorWindow_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MonitorWindow_FormClosed);
            this._menuStripNMonitor.ResumeLayout(false);
            this._menuStripNMonitor.PerformLayout();
            this._statusStripNMonitor.ResumeLayout(false);
            this._statusStripNMonitor.PerformLayout();
            this._toolStripNMonitor.ResumeLayout(false);
            this._toolStripNMonitor.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip _menuStripNMonitor;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.StatusStrip _statusStripNMonitor;
        private System.Windows.Forms.ToolStrip _toolStripNMonitor;
        private System.Windows.Forms.ToolStripButton newToolStripButton;
        private System.Windows.Forms.ToolStripButton helpToolStripButton;
        private DockDotNET.DockManager _dockManagerNMonitor;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolboxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectClusterToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonSelectCluster;
        private System.Windows.Forms.ToolStripButton _toolStripButtonHighlight;
        private System.Windows.Forms.ToolStripStatusLabel _toolboxStripStatusLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorDashboard;
        private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;

        /// <summary>
        /// Raised to read the configuration of the selected cache
        /// </summary>
        public event Alachisoft.GardaRia.NCMonitor.Delegates.ReadConfiguration readConfiguration;

        /// <summary>
        /// Raised to read the default configuration
        /// </summary>
        public event Alachisoft.GardaRia.NCMonitor.Delegates.ReadDefaultConfiguration readDefaultConfiguration;

        /// <summary>
        /// Raised to save the configuration
        /// </summary>
        public event Alachisoft.GardaRia.NCMonitor.Delegates.SaveConfiguration saveConfiguration;

        private enum MACHINE_AUTHETICATED
        {
            AUTHENTICATED,
            UNAUTHENTICATED,
            TRIEDBUTFAILED
        }
        private System.Collections.Generic.Dictionary<string, MACHINE_AUTHETICATED> _dictAuthenticated = new System.Collections.Generic.Dictionary<string, MACHINE_AUTHETICATED>();
        private object _lock_authenticate = new object();

    }
}
#pragma warning restore 1591
