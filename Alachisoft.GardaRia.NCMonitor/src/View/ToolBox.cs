/*
 * A dockable window that shows toolbox items as labels in an Outlook-style bar, one band per
 * configured category, and lets the user drag them out. The constructor prepares the bar, a
 * controller and an image cache. On Load the window registers with the controller, then raises
 * readOptions. LoadOptionEventHandler receives a ToolboxConfig and builds the bands and labels,
 * and the mouse handlers set the label borders and start a copy drag whose data is the label
 * itself. On close the window unregisters, and UpdateConfig writes the current dock state into the
 * assigned MonitorToolboxConfig.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Alachisoft.GardaRia.Common.Util;
using Alachisoft.GardaRia.NCMonitor.Delegates;
using Alachisoft.GardaRia.NCMonitor.Util;
using Alachisoft.GardaRia.NCMonitor.Controller;

using Alachisoft.NCControls.PanelBar;
using Alachisoft.GardaRia.NCMonitor.MonitoringEventArgs;
using Alachisoft.GardaRia.NCMonitor.DOM.Toolbox;

using DockDotNET;
using Alachisoft.NCMonitor.Components.DOM.Preferences;


namespace Alachisoft.GardaRia.NCMonitor.View
{
    /// <summary>
    /// Dockable toolbox window listing the draggable monitor items.
    /// </summary>
    internal class ToolBox : DockWindow, IToolBoxBase, IViewBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        //OutLookBar Panel
        private System.Windows.Forms.Panel _pnlOutLookBar;
        private Alachisoft.NCControls.PanelBar.OutlookBar _alachiPanelBar;
        //Toolbox Controller
        private IToolBoxController _toolboxController;
        
        /// <summary>
        /// Must be set through ToolboxConfiguration before UpdateConfig is called, since that
        /// method dereferences it.
        /// </summary>
        private MonitorToolboxConfig _toolboxConfig;
        /// <summary>
        /// Caches one image per resource name, so items that share an image load it only once. It
        /// is cleared at the start of every LoadOptionEventHandler call.
        /// </summary>
        private ImageList _imageList;

        /// <summary>
        /// Raised from ToolBox_Load after the window has registered with the controller.
        /// </summary>
        public event ReadOptions readOptions;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolBox));
            this._pnlOutLookBar = new System.Windows.Forms.Panel();
            this._alachiPanelBar = new Alachisoft.NCControls.PanelBar.OutlookBar();
            this._pnlOutLookBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pnlOutLookBar
            // 
            this._pnlOutLookBar.Controls.Add(this._alachiPanelBar);
            this._pnlOutLookBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlOutLookBar.Location = new System.Drawing.Point(0, 0);
            this._pnlOutLookBar.Name = "_pnlOutLookBar";
            this._pnlOutLookBar.Size = new System.Drawing.Size(220, 266);
            this._pnlOutLookBar.TabIndex = 0;
            // 
            // _alachiPanelBar
            // 
            this._alachiPanelBar.ButtonHeight = 25;
            this._alachiPanelBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this._alachiPanelBar.Location = new System.Drawing.Point(0, 0);
            this._alachiPanelBar.Name = "_alachiPanelBar";
            this._alachiPanelBar.SelectedBand = 0;
            this._alachiPanelBar.Size = new System.Drawing.Size(220, 266);
            this._alachiPanelBar.TabIndex = 0;
            // 
            // ToolBox
            // 
            this.AllowDock = false;
            this.AllowUnDock = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(220, 266);
            this.ControlBox = false;
            this.Controls.Add(this._pnlOutLookBar);
            this.DockType = DockDotNET.DockContainerType.Docked;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsVisible = true;
            this.Name = "ToolBox";
            this.Text = "Toolbox";
            this.Load += new System.EventHandler(this.ToolBox_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ToolBox_FormClosed);
            this._pnlOutLookBar.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public ToolBox()
        {
            InitializeComponent();
            this.HideOnClose = true;
            _alachiPanelBar.Initialize();
            this._toolboxController = new Alachisoft.GardaRia.NCMonitor.Controller.ToolBoxController();
            this._imageList = new ImageList();
        }

        public MonitorToolboxConfig ToolboxConfiguration
        {
            get { return this._toolboxConfig; }
            set { this._toolboxConfig = value; }
        }

        private void CreateToolBoxItem(ToolboxItemConfig itemConfig, LabelPanel lblPanel)
        {
            Label toolBoxItem = new Label();
            // The leading spaces leave room for the image, which is also aligned middle-left, so
            // the text does not overlap it.
            toolBoxItem.Text = "      " + itemConfig.Text;
            // The item's config rides on the label, and the label is what lbl_MouseDown passes as
            // drag data.
            toolBoxItem.Tag = itemConfig;
            // The image is keyed by its resource name. GetFromResource must return an Icon here,
            // or the cast throws.
            if (!this._imageList.Images.ContainsKey(itemConfig.Image))
            {
                this._imageList.Images.Add(itemConfig.Image, (Icon)Util.HelperFunctions.GetFromResource(itemConfig.Image));
                this._imageList.TransparentColor = Util.AppUtil.TransparentMask;
            }
            toolBoxItem.Image = this._imageList.Images[itemConfig.Image];
            toolBoxItem.ImageAlign = ContentAlignment.MiddleLeft;
            toolBoxItem.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            toolBoxItem.TextAlign = ContentAlignment.MiddleLeft;
            toolBoxItem.MouseLeave += new EventHandler(this.lbl_MouseLeave);
            toolBoxItem.MouseDown += new MouseEventHandler(this.lbl_MouseDown);
            toolBoxItem.MouseHover += new EventHandler(this.lbl_MouseHover);
            lblPanel.AddLabel(toolBoxItem);
        }

        private void ToolBox_Load(object sender, EventArgs e)
        {
            // Registering first means the controller already knows this view when readOptions
            // fires.
            this._toolboxController.RegisterView(this);
            if (this.readOptions != null)
            {
                this.readOptions();
            }
        }

        private void ToolBox_FormClosed(object sender, FormClosedEventArgs e)
        {
            this._toolboxController.UnRegisterView(this);
        }

        #region Event Handling
        private void lbl_MouseDown(object sender, MouseEventArgs e)
        {
            // Only labels built in CreateToolBoxItem subscribe to this handler, so the cast holds.
            Label lbl = (Label)sender;
            lbl.BorderStyle = BorderStyle.Fixed3D;
            // DoDragDrop does not return until the drop ends. The Fixed3D border stays until
            // lbl_MouseLeave resets it.
            lbl.DoDragDrop(lbl,DragDropEffects.Copy);
        }

        private void lbl_MouseLeave(object sender, EventArgs e)
        {
            Label lbl = (Label)sender;
            lbl.BorderStyle = BorderStyle.None;
        }
        private void lbl_MouseHover(object sender, EventArgs e)
        {
            Label lbl = (Label)sender;
            lbl.BorderStyle = BorderStyle.FixedSingle;
        }

        #endregion
        public void LoadOptionEventHandler(ToolBoxEventArgs toolboxEventArgs)
        {
            ToolboxConfig toolboxConfig = toolboxEventArgs.ToolBoxConfig;
            this._imageList.Images.Clear();
            // For example, two categories with three items each give two bands, each holding three
            // item labels followed by one empty label.
            foreach (CategoryConfig category in toolboxConfig.Categorys)
            {
                LabelPanel labelPanel = new LabelPanel();
                this._alachiPanelBar.AddBand(category.Title, labelPanel);
                foreach (ToolboxItemConfig toolBoxItemConfig in category.ToolBoxItemConfig)
                {
                    // This sets Category on the shared item object, so any clone of this
                    // configuration sees the value too.
                    toolBoxItemConfig.Category = category.Title;
                    this.CreateToolBoxItem(toolBoxItemConfig, labelPanel);
                }
                Label lblTemp = new Label();
                labelPanel.AddLabel(lblTemp);
            }
            _alachiPanelBar.SelectBand(0);
        }

        public void UpdateConfig()
        {
            // DockState is stored as an int in the preferences config.
            this._toolboxConfig.DockStyle = (int)DockState;
        }

        public void UpdateSettings(PreferenceConfig preferenceConfig)
        {
        }
    }
}
