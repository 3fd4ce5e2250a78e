using System;
using System.Windows.Forms;

using Alachisoft.NCMonitor.Components.Delegates;
using Alachisoft.NCMonitor.Components.DOM.Dashboard;
using Alachisoft.NCMonitor.Components.DOM.Preferences;
using Alachisoft.NCMonitor.Components.DOM.View;
using Alachisoft.NCMonitor.Components.View.Common;

namespace Alachisoft.NCMonitor.Components.View.Widget
{
    /// <summary>
    /// A widget: the form a dashboard hosts in one of its cells to show an item of the toolbox.
    /// The dashboard initializes it with the item, hands it the cell's configuration, which the
    /// widget writes its state into on UpdateConfig, and the preferences.
    /// </summary>
    public class WidgetFormBase : Form
    {
        private WidgetDisposing _widgetFormDisposing;

        /// <summary>
        /// The item the widget shows.
        /// </summary>
        protected ItemConfig ItemConfiguration;

        /// <summary>
        /// The configuration of the widget's cell.
        /// </summary>
        protected DashboardItemConfig DashboardItemConfig;

        /// <summary>
        /// The context of the dashboard the widget is on.
        /// </summary>
        protected DashboardContext DashboardContext;

        protected PreferenceConfig PreferenceConfiguration;

        /// <summary>
        /// Whether the widget is on a default dashboard, which cannot be changed.
        /// </summary>
        protected bool DefaultWidget;

        public WidgetFormBase()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WidgetFormBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 228);
            this.Name = "WidgetFormBase";
            this.ShowInTaskbar = false;
            this.Text = "WidgetFormBase";
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Raised when the widget is taken out of its cell, so that the dashboard empties the cell.
        /// </summary>
        public event WidgetDisposing WidgetFormDisposing
        {
            add { _widgetFormDisposing += value; }
            remove { _widgetFormDisposing -= value; }
        }

        /// <summary>
        /// Sets the widget up to show the item.
        /// </summary>
        public virtual void InitializeWidget(ItemConfig itemConfig)
        {
            ItemConfiguration = itemConfig;
            this.Text = itemConfig.Title;
        }

        public DashboardContext DashboardContextSettings
        {
            set { DashboardContext = value; }
        }

        /// <summary>
        /// The configuration of the widget's cell; a new cell's is named after the widget's item.
        /// </summary>
        public virtual DashboardItemConfig DashboardItemConfiguration
        {
            set
            {
                DashboardItemConfig = value;
                if (DashboardItemConfig.Name == null && ItemConfiguration != null)
                {
                    DashboardItemConfig.Name = ItemConfiguration.Name;
                }
            }
        }

        public bool Default
        {
            set { DefaultWidget = value; }
        }

        /// <summary>
        /// Takes the widget out of its cell; the form is closed afterwards.
        /// </summary>
        public virtual void DisposeWidget()
        {
            if (_widgetFormDisposing != null)
            {
                _widgetFormDisposing(this);
            }
        }

        /// <summary>
        /// Writes the widget's state into the configuration of its cell.
        /// </summary>
        public virtual void UpdateConfig()
        {
            if (DashboardItemConfig != null && ItemConfiguration != null)
            {
                DashboardItemConfig.Name = ItemConfiguration.Name;
            }
        }

        public virtual void UpdateSettings(PreferenceConfig preferenceConfig)
        {
            PreferenceConfiguration = preferenceConfig;
        }
    }
}
