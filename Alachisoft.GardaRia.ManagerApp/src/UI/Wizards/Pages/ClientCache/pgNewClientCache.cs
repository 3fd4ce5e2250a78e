/*
 * Wizard page that gathers a new client cache's name, synchronisation mode and isolation level.
 * Optimistic mode is checked by default, and the isolation combo holds "High (OutProc)" at index 0
 * and "Low (InProc)" at index 1, which the InProc property maps to a bool. Validation happens in
 * ValidateUserInput, which the caller must invoke before using Id.
 */
using System;
using System.Collections.Generic;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp.Utility;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.ClientCache
{
    internal class pgNewClientCache : WizardPageBase
    {
        public pgNewClientCache()
            : base()
        {
            InitializeComponent();
        }

        private Label _lblCacheName;
        private TextBox _txtCacheName;
        private Label _lblSyncModeDescription;
        private RadioButton _rdoOptimistic;
        private RadioButton _rdoPessimistic;
        private Label _lblIsolationLevelDescription;
        private Label _lblIsolationLevel;
        private Label _lblIdentifierDescription;
        private ComboBox _cboIsolationLevel;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(pgNewClientCache));
            this._lblIdentifierDescription = new System.Windows.Forms.Label();
            this._lblCacheName = new System.Windows.Forms.Label();
            this._txtCacheName = new System.Windows.Forms.TextBox();
            this._lblSyncModeDescription = new System.Windows.Forms.Label();
            this._rdoOptimistic = new System.Windows.Forms.RadioButton();
            this._rdoPessimistic = new System.Windows.Forms.RadioButton();
            this._lblIsolationLevelDescription = new System.Windows.Forms.Label();
            this._lblIsolationLevel = new System.Windows.Forms.Label();
            this._cboIsolationLevel = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // _lblIdentifierDescription
            // 
            this._lblIdentifierDescription.Location = new System.Drawing.Point(8, 2);
            this._lblIdentifierDescription.Name = "_lblIdentifierDescription";
            this._lblIdentifierDescription.Size = new System.Drawing.Size(465, 27);
            this._lblIdentifierDescription.TabIndex = 0;
            this._lblIdentifierDescription.Text = "Provide a unique identifier for client cache. This identifier has to be unique for" +
                " the node where the cache is created.";
            // 
            // _lblCacheName
            // 
            this._lblCacheName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCacheName.Location = new System.Drawing.Point(37, 35);
            this._lblCacheName.Name = "_lblCacheName";
            this._lblCacheName.Size = new System.Drawing.Size(49, 23);
            this._lblCacheName.TabIndex = 1;
            this._lblCacheName.Text = "Name:";
            // 
            // _txtCacheName
            // 
            this._txtCacheName.Location = new System.Drawing.Point(102, 32);
            this._txtCacheName.Name = "_txtCacheName";
            this._txtCacheName.Size = new System.Drawing.Size(184, 21);
            this._txtCacheName.TabIndex = 2;
            // 
            // _lblSyncModeDescription
            // 
            this._lblSyncModeDescription.Location = new System.Drawing.Point(8, 66);
            this._lblSyncModeDescription.Name = "_lblSyncModeDescription";
            this._lblSyncModeDescription.Size = new System.Drawing.Size(465, 72);
            this._lblSyncModeDescription.TabIndex = 3;
            this._lblSyncModeDescription.Text = resources.GetString("_lblSyncModeDescription.Text");
            // 
            // _rdoOptimistic
            // 
            this._rdoOptimistic.AutoSize = true;
            this._rdoOptimistic.Checked = true;
            this._rdoOptimistic.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdoOptimistic.Location = new System.Drawing.Point(37, 135);
            this._rdoOptimistic.Name = "_rdoOptimistic";
            this._rdoOptimistic.Size = new System.Drawing.Size(82, 17);
            this._rdoOptimistic.TabIndex = 4;
            this._rdoOptimistic.TabStop = true;
            this._rdoOptimistic.Text = "Optimistic";
            this._rdoOptimistic.UseVisualStyleBackColor = true;
            // 
            // _rdoPessimistic
            // 
            this._rdoPessimistic.AutoSize = true;
            this._rdoPessimistic.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdoPessimistic.Location = new System.Drawing.Point(37, 153);
            this._rdoPessimistic.Name = "_rdoPessimistic";
            this._rdoPessimistic.Size = new System.Drawing.Size(88, 17);
            this._rdoPessimistic.TabIndex = 5;
            this._rdoPessimistic.Text = "Pessimistic";
            this._rdoPessimistic.UseVisualStyleBackColor = true;
            // 
            // _lblIsolationLevelDescription
            // 
            this._lblIsolationLevelDescription.Location = new System.Drawing.Point(8, 183);
            this._lblIsolationLevelDescription.Name = "_lblIsolationLevelDescription";
            this._lblIsolationLevelDescription.Size = new System.Drawing.Size(465, 33);
            this._lblIsolationLevelDescription.TabIndex = 6;
            this._lblIsolationLevelDescription.Text = "Specify the isolation level for your client cache. Inproc cache lives inside the " +
                "application process where as an outproc cache lives in a separate service proces" +
                "s.";
            // 
            // _lblIsolationLevel
            // 
            this._lblIsolationLevel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblIsolationLevel.Location = new System.Drawing.Point(37, 217);
            this._lblIsolationLevel.Name = "_lblIsolationLevel";
            this._lblIsolationLevel.Size = new System.Drawing.Size(99, 23);
            this._lblIsolationLevel.TabIndex = 7;
            this._lblIsolationLevel.Text = "Isolation Level:";
            // 
            // _cboIsolationLevel
            // 
            this._cboIsolationLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboIsolationLevel.FormattingEnabled = true;
            this._cboIsolationLevel.Items.AddRange(new object[] {
            "High (OutProc)",
            "Low (InProc)"});
            this._cboIsolationLevel.Location = new System.Drawing.Point(156, 214);
            this._cboIsolationLevel.Name = "_cboIsolationLevel";
            this._cboIsolationLevel.Size = new System.Drawing.Size(130, 21);
            this._cboIsolationLevel.TabIndex = 8;
            // 
            // pgNewClientCache
            // 
            this.Controls.Add(this._cboIsolationLevel);
            this.Controls.Add(this._lblIsolationLevel);
            this.Controls.Add(this._lblIsolationLevelDescription);
            this.Controls.Add(this._rdoPessimistic);
            this.Controls.Add(this._rdoOptimistic);
            this.Controls.Add(this._lblSyncModeDescription);
            this.Controls.Add(this._txtCacheName);
            this.Controls.Add(this._lblCacheName);
            this.Controls.Add(this._lblIdentifierDescription);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "pgNewClientCache";
            this.Size = new System.Drawing.Size(935, 838);
            this.Load += new System.EventHandler(this.pgNewClientCache_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region	Event Handlers

        private void pgNewClientCache_Load(object sender, System.EventArgs e)
        {
            // Selects index 0 when the page loads, so an InProc value set before the page is first
            // shown is overwritten.
            InProc = false;
        }

        #region	Properties

        [System.ComponentModel.Category("GardaRia Manager")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("ID of Cache.")]
        public string Id
        {
            get
            {
                // Trimmed, so "  cache1 " yields "cache1" and a blank name yields an empty string.
                return _txtCacheName.Text.Trim();
            }
            set
            {
                _txtCacheName.Text = value;
            }
        }

        public bool InProc
        {
            get
            {
                // Only index 1 counts as in-process; index 0, or -1 when nothing is selected,
                // gives false.
                return _cboIsolationLevel.SelectedIndex == 1;
            }
            set
            {
                if (value)
                    _cboIsolationLevel.SelectedIndex = 1;
                else
                    _cboIsolationLevel.SelectedIndex = 0;
            }
        }

        public bool IsOptimistic
        {
            get
            {
                // The two radio buttons share a container, so pessimistic mode is simply the
                // opposite of this value.
                return _rdoOptimistic.Checked;
            }
        }

        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("GardaRia Manager"), System.ComponentModel.Description("Allows changing ID of Cache.")]
        public bool AllowIdChange
        {
            get { return !_txtCacheName.ReadOnly; }
            // Inverted mapping: allowing changes means the text box is not read-only.
            set { _txtCacheName.ReadOnly = !value; }
        }

        public string CacheType
        {
            get
            {
                return "client-cache";
            }
        }

        #endregion

        public bool ValidateUserInput()
        {
            // Both checks use the trimmed Id; on each failure an error box is shown, focus returns
            // to the name box and the method returns false.
            if (Id.Length < 1)
            {
                UIShell.ErrorBox(this, "Please specify a cache Name");
                this._txtCacheName.Focus();
                return false;
            }
            else if (AppUtil.HasWhiteSpace(Id))
            {
                UIShell.ErrorBox(this, "White spaces are not allowed in cache name");
                this._txtCacheName.Focus();
                return false;
            }

            return true;
        }
        #endregion
    }
}
