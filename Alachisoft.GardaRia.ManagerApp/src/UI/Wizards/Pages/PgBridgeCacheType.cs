/*
 * Wizard page that asks whether a cache added to a bridge joins it as an active or a passive
 * cache, using two radio buttons in one panel. Active is checked when the page is built. The
 * owning wizard reads the choice from ActiveRadio once the page is done, and OnActivate only turns
 * on the Next button flag.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp.UI.Controls;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
    /// <summary>
    /// Last page of the add clustered cache wizard when the cache is added to a bridge: whether the
    /// cache joins the bridge as an active or a passive cache.
    /// </summary>
    internal class PgBridgeCacheType : WizardPageBase
    {
        private System.Windows.Forms.Panel _pnlCacheType;
        private System.Windows.Forms.Label _lblDescription;
        private System.Windows.Forms.RadioButton _rdoActive;
        private System.Windows.Forms.RadioButton _rdoPassive;
        private System.ComponentModel.IContainer components = null;

        public PgBridgeCacheType()
        {
            InitializeComponent();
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
            this._pnlCacheType = new System.Windows.Forms.Panel();
            this._lblDescription = new System.Windows.Forms.Label();
            this._rdoActive = new System.Windows.Forms.RadioButton();
            this._rdoPassive = new System.Windows.Forms.RadioButton();
            this._pnlCacheType.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pnlCacheType
            // 
            this._pnlCacheType.Controls.Add(this._lblDescription);
            this._pnlCacheType.Controls.Add(this._rdoActive);
            this._pnlCacheType.Controls.Add(this._rdoPassive);
            this._pnlCacheType.Location = new System.Drawing.Point(16, 0);
            this._pnlCacheType.Name = "_pnlCacheType";
            this._pnlCacheType.Size = new System.Drawing.Size(442, 160);
            this._pnlCacheType.TabIndex = 0;
            // 
            // _lblDescription
            // 
            this._lblDescription.Location = new System.Drawing.Point(0, 8);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(442, 48);
            this._lblDescription.TabIndex = 0;
            this._lblDescription.Text = "An active cache sends its changes over the bridge to the other caches. A passive cache only receives the changes of the active caches.";
            // 
            // _rdoActive
            // 
            this._rdoActive.AutoSize = true;
            this._rdoActive.Checked = true;
            this._rdoActive.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdoActive.Location = new System.Drawing.Point(16, 64);
            this._rdoActive.Name = "_rdoActive";
            this._rdoActive.Size = new System.Drawing.Size(60, 17);
            this._rdoActive.TabIndex = 1;
            this._rdoActive.TabStop = true;
            this._rdoActive.Text = "Active";
            this._rdoActive.UseVisualStyleBackColor = true;
            // 
            // _rdoPassive
            // 
            this._rdoPassive.AutoSize = true;
            this._rdoPassive.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdoPassive.Location = new System.Drawing.Point(16, 88);
            this._rdoPassive.Name = "_rdoPassive";
            this._rdoPassive.Size = new System.Drawing.Size(68, 17);
            this._rdoPassive.TabIndex = 2;
            this._rdoPassive.Text = "Passive";
            this._rdoPassive.UseVisualStyleBackColor = true;
            // 
            // PgBridgeCacheType
            // 
            this.Controls.Add(this._pnlCacheType);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PgBridgeCacheType";
            this.Size = new System.Drawing.Size(474, 246);
            this._pnlCacheType.ResumeLayout(false);
            this._pnlCacheType.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Checked when the cache is to be an active cache of the bridge; the passive button is
        /// the other choice of the pair.
        /// </summary>
        public RadioButton ActiveRadio
        {
            // The passive button shares the panel with this one, so Windows Forms keeps exactly
            // one of the two checked; Checked false here means passive.
            get { return _rdoActive; }
        }

        internal override void OnActivate()
        {
            // One of the two roles is always selected, so Finish is always available.
            WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
        }
    }
}
