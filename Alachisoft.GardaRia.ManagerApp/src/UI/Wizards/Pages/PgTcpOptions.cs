/*
 * Wizard page holding a single spinner for the port that cluster nodes use to connect to each
 * other. ServerPort reads and writes the spinner directly, so a value set before the page is shown
 * becomes the default the user sees. OnActivate only turns on the Next flag.
 */
using System;
using System.Windows.Forms;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
    /// <summary>
    /// Wizard page that collects the port the cluster's nodes use to talk to each other.
    /// </summary>
    internal class PgTcpOptions : Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardPageBase
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.NumericUpDown _nudPort;
        private System.Windows.Forms.Label _lblPort;
        private System.Windows.Forms.Label _lblMid;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The port starts at 7800 from the designer code until ServerPort is set.
        /// </summary>
        public PgTcpOptions()
        {
            InitializeComponent();
        }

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

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this._nudPort = new System.Windows.Forms.NumericUpDown();
            this._lblPort = new System.Windows.Forms.Label();
            this._lblMid = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudPort)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._nudPort);
            this.panel1.Controls.Add(this._lblPort);
            this.panel1.Controls.Add(this._lblMid);
            this.panel1.Location = new System.Drawing.Point(16, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(442, 144);
            this.panel1.TabIndex = 1;
            // 
            // _nudPort
            // 
            this._nudPort.Location = new System.Drawing.Point(128, 68);
            this._nudPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this._nudPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudPort.Name = "_nudPort";
            this._nudPort.Size = new System.Drawing.Size(60, 21);
            this._nudPort.TabIndex = 5;
            this._nudPort.Value = new decimal(new int[] {
            7800,
            0,
            0,
            0});
            // 
            // _lblPort
            // 
            this._lblPort.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPort.Location = new System.Drawing.Point(16, 72);
            this._lblPort.Name = "_lblPort";
            this._lblPort.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblPort.Size = new System.Drawing.Size(104, 16);
            this._lblPort.TabIndex = 4;
            this._lblPort.Text = "Cluster port:";
            this._lblPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblMid
            // 
            this._lblMid.Location = new System.Drawing.Point(0, 8);
            this._lblMid.Name = "_lblMid";
            this._lblMid.Size = new System.Drawing.Size(442, 48);
            this._lblMid.TabIndex = 3;
            this._lblMid.Text = "Each node of the cluster listens on this port for connections from the other nodes of the cluster. Every cluster on a node needs its own port, so the port should not be used by another cluster on any of the selected nodes.";
            // 
            // PgTcpOptions
            // 
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PgTcpOptions";
            this.Size = new System.Drawing.Size(474, 246);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._nudPort)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties
        /// <summary>
        /// Reads round the spinner's decimal through Convert.ToInt32; the setter relies on the
        /// implicit int-to-decimal conversion.
        /// </summary>
        public int ServerPort
        {
            // The spinner limits this to 1 through 65535 (default 7800), so the conversion always
            // fits in an int.
            get { return Convert.ToInt32(_nudPort.Value); }
            // A value outside 1..65535 throws ArgumentOutOfRangeException.
            set { _nudPort.Value = value; }
        }
        #endregion

        internal override void OnActivate()
        {
            // The spinner only holds valid ports, so Next is always available here.
            WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
        }
    }
}
