/*
 * Wizard welcome page that lets the user pick the runtime context, TayzGrid or GardaRia. The
 * constructor records where the designer placed the two radio buttons. The Load handler swaps them
 * so GardaRia takes the top slot, the first tab stop and the "(Default)" label, and starts
 * checked. Every check change writes the choice into RuntimeContext.CurrentContext and, only when
 * it differs, pushes it to Security and refreshes Security.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ManagerApp.Util;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
    internal class PgSelectRuntimeContext : WizardPageBase
    {
        private System.Windows.Forms.RadioButton rdoJvCacheCluster;
        private System.Windows.Forms.RadioButton rdoGardaRiaCluster;
        private System.Windows.Forms.Panel panel1;
        private System.ComponentModel.IContainer components = null;

        int _contextPageMode = 0;
        int _contextPageType = 1;
        ContextTaskType _contextTaskType;

        Point _locDefaultOption;
        Point _locNonDefaultOption;

        public PgSelectRuntimeContext()
        {           
            InitializeComponent();
            // Captured after InitializeComponent so the Load handler can swap the two buttons into
            // each other's designer positions.
            _locDefaultOption = rdoJvCacheCluster.Location;
            _locNonDefaultOption = rdoGardaRiaCluster.Location;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoGardaRiaCluster = new System.Windows.Forms.RadioButton();
            this.rdoJvCacheCluster = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdoGardaRiaCluster);
            this.panel1.Controls.Add(this.rdoJvCacheCluster);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(198, 69);
            this.panel1.TabIndex = 2;
            // 
            // rdoGardaRiaCluster
            // 
            this.rdoGardaRiaCluster.AutoSize = true;
            this.rdoGardaRiaCluster.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoGardaRiaCluster.Location = new System.Drawing.Point(13, 28);
            this.rdoGardaRiaCluster.Name = "rdoGardaRiaCluster";
            this.rdoGardaRiaCluster.Size = new System.Drawing.Size(66, 17);
            this.rdoGardaRiaCluster.TabIndex = 1;
            this.rdoGardaRiaCluster.Tag = "GARDARIA";
            this.rdoGardaRiaCluster.Text = "GardaRia";
            this.rdoGardaRiaCluster.UseVisualStyleBackColor = true;
            this.rdoGardaRiaCluster.CheckedChanged += new System.EventHandler(this.ContextSelectionChanged);
            // 
            // rdoJvCacheCluster
            // 
            this.rdoJvCacheCluster.AutoSize = true;
            this.rdoJvCacheCluster.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoJvCacheCluster.Location = new System.Drawing.Point(13, 5);
            this.rdoJvCacheCluster.Name = "rdoJvCacheCluster";
            this.rdoJvCacheCluster.Size = new System.Drawing.Size(129, 17);
            this.rdoJvCacheCluster.TabIndex = 0;
            this.rdoJvCacheCluster.Tag = "JVCACHE";
            this.rdoJvCacheCluster.Text = "TayzGrid (Default)";
            this.rdoJvCacheCluster.UseVisualStyleBackColor = true;
            this.rdoJvCacheCluster.CheckedChanged += new System.EventHandler(this.ContextSelectionChanged);
            // 
            // PgSelectRuntimeContext
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PgSelectRuntimeContext";
            this.Size = new System.Drawing.Size(1011, 571);
            this.WelcomePage = true;
            this.Load += new System.EventHandler(this.PgSelectRuntimeContext_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private void PgSelectRuntimeContext_Load(object sender, EventArgs e)
        {
            // Checking here raises CheckedChanged, so the GardaRia context is applied before the
            // user touches anything.
            rdoGardaRiaCluster.Checked = true;
            rdoGardaRiaCluster.Location = _locDefaultOption;
            rdoGardaRiaCluster.TabIndex = 0;
            rdoGardaRiaCluster.Text = rdoGardaRiaCluster.Text + " (Default)";

            rdoJvCacheCluster.Location = _locNonDefaultOption;
            rdoJvCacheCluster.TabIndex = 1;
            // TrimEnd strips trailing characters found in the set, not the substring: "TayzGrid
            // (Default)" loses ")tluafeD(" and stops at the space, leaving "TayzGrid ".
            rdoJvCacheCluster.Text = rdoJvCacheCluster.Text.TrimEnd(new char[] { '(','D', 'e', 'f','a','u','l', 't',')' });
        }

        private void ContextSelectionChanged(object sender, EventArgs e)
        {
            if (rdoJvCacheCluster.Checked)
                RuntimeContext.CurrentContext = RtContextValue.JVCACHE;
            else
                RuntimeContext.CurrentContext = RtContextValue.GARDARIA;

            // Both buttons raise CheckedChanged on each switch, one unchecking and one checking.
            // This comparison turns the second call into a no-op, so Security.Refresh runs once
            // per change.
            if (Security.Context != RuntimeContext.CurrentContext)
            {
                Security.Context = RuntimeContext.CurrentContext;
                Security.Refresh();
            }
        }

        public ContextTaskType ContextTaskType
        {
            get { return _contextTaskType; }
            set { _contextTaskType = value; }
        }
    }
}
