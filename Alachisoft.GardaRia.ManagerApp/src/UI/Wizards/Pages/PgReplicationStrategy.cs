/*
 * Shows a wizard page where the user picks Synchronous or Asynchronous replication with two radio
 * buttons, and keeps the choice in the public _replicationSynchronous flag, which the synchronous
 * button's CheckedChanged handler updates. When the page loads at run time, it also turns on the
 * wizard's Next button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp.UI.Controls;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
    internal class PgReplicationStrategy : WizardPageBase
    {
        private System.Windows.Forms.Panel _pnlReplicationStrategy;
        private System.Windows.Forms.RadioButton _rdoSynchronous;
        private System.Windows.Forms.RadioButton _rdoAsynchronousReplication;
        private System.Windows.Forms.Label _lblDescription;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Starts true to match the Synchronous radio button being checked at design time.
        /// </summary>
        public bool _replicationSynchronous = true;
        public PgReplicationStrategy()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Frees the designer components only when called through Dispose, then hands the rest to
        /// the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both radio buttons sit in the same panel, and that shared container is what makes
        /// WinForms treat them as mutually exclusive.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PgReplicationStrategy));
            this._pnlReplicationStrategy = new System.Windows.Forms.Panel();
            this._rdoSynchronous = new System.Windows.Forms.RadioButton();
            this._rdoAsynchronousReplication = new System.Windows.Forms.RadioButton();
            this._lblDescription = new System.Windows.Forms.Label();
            this._pnlReplicationStrategy.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pnlReplicationStrategy
            // 
            this._pnlReplicationStrategy.Controls.Add(this._rdoSynchronous);
            this._pnlReplicationStrategy.Controls.Add(this._rdoAsynchronousReplication);
            this._pnlReplicationStrategy.Controls.Add(this._lblDescription);
            this._pnlReplicationStrategy.Location = new System.Drawing.Point(3, 3);
            this._pnlReplicationStrategy.Name = "_pnlReplicationStrategy";
            this._pnlReplicationStrategy.Size = new System.Drawing.Size(419, 267);
            this._pnlReplicationStrategy.TabIndex = 0;
            // 
            // _rdoSynchronous
            // 
            this._rdoSynchronous.AutoSize = true;
            this._rdoSynchronous.Checked = true;
            this._rdoSynchronous.Location = new System.Drawing.Point(50, 89);
            this._rdoSynchronous.Name = "_rdoSynchronous";
            this._rdoSynchronous.Size = new System.Drawing.Size(87, 17);
            this._rdoSynchronous.TabIndex = 2;
            this._rdoSynchronous.TabStop = true;
            this._rdoSynchronous.Text = "Synchronous";
            this._rdoSynchronous.UseVisualStyleBackColor = true;
            this._rdoSynchronous.CheckedChanged += new System.EventHandler(this.RadioSynchronous_CheckedChanged);
            // 
            // _rdoAsynchronousReplication
            // 
            this._rdoAsynchronousReplication.AutoSize = true;
            this._rdoAsynchronousReplication.Checked = false;
            this._rdoAsynchronousReplication.Location = new System.Drawing.Point(50, 66);
            this._rdoAsynchronousReplication.Name = "_rdoAsynchronousReplication";
            this._rdoAsynchronousReplication.Size = new System.Drawing.Size(92, 17);
            this._rdoAsynchronousReplication.TabIndex = 1;
            this._rdoAsynchronousReplication.TabStop = true;
            this._rdoAsynchronousReplication.Text = "Asynchronous";
            this._rdoAsynchronousReplication.UseVisualStyleBackColor = true;
            // 
            // _lblDescription
            // 
            this._lblDescription.Location = new System.Drawing.Point(3, 12);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(400, 59);
            this._lblDescription.TabIndex = 0;
            this._lblDescription.Text = resources.GetString("_lblDescription.Text");
            // 
            // PgReplicationStrategy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._pnlReplicationStrategy);
            this.Name = "PgReplicationStrategy";
            this.Size = new System.Drawing.Size(1011, 571);
            this.Load += new System.EventHandler(this.PgReplicationStrategy_Load);
            this._pnlReplicationStrategy.ResumeLayout(false);
            this._pnlReplicationStrategy.PerformLayout();
            this.ResumeLayout(false);

        }

        private void PgReplicationStrategy_Load(object sender, EventArgs e)
        {
            // Returns early in the designer, so the wizard buttons change only at run time.
            if (this.DesignMode)
                return;

            // Next is always enabled because one of the two strategies is always selected.
            this.WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
        }

        /// <summary>
        /// Only the synchronous button is handled; since the two buttons are exclusive, its Checked
        /// state alone decides the flag.
        /// </summary>
        private void RadioSynchronous_CheckedChanged(object sender, EventArgs e)
        {
            this._replicationSynchronous = this._rdoSynchronous.Checked;
        }

    }

}
