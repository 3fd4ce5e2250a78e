/*
 * Collects the cache name for the new-cache wizard and keeps the host wizard's Next button in step
 * with it. The name is read trimmed, and Next is switched on or off when the page loads and on
 * every edit, depending on whether that trimmed name is empty. ValidateUserInput applies a
 * stricter check: it also rejects names containing white space. The hosting wizard calls it before
 * moving on. A platform-selection panel is built hidden and exposed so the host can decide whether
 * to show it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.Common;
using AppUtil = Alachisoft.GardaRia.ManagerApp.Utility.AppUtil;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	/// <summary>
	/// Summary description for PgNewCacheId.
	/// </summary>
	internal class PgNewCacheId : WizardPageBase
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label _lblName;
		private System.Windows.Forms.Label _lblTop;
		/// <summary>
		/// Limited to 256 characters, pre-filled with "Cache", and wired to OnIdTextChange.
		/// </summary>
		private System.Windows.Forms.TextBox _cacheId;
		private System.Windows.Forms.Label _lblMid;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private PgSelectRuntimeContext pgSelectRuntimeContext1;

        /// <summary>
        /// Lets the hosting wizard toggle the hidden platform-selection panel; the setter only
        /// swaps the field, not the control already placed inside panel1.
        /// </summary>
        public System.Windows.Forms.Panel GetRuntimeContextPanel
        {
            get { return this.panel2; }
            set { this.panel2 = value; }
        }
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		public PgNewCacheId()
		{
			// Required for Windows Form Designer support

			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pgSelectRuntimeContext1 = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectRuntimeContext();
            this.label1 = new System.Windows.Forms.Label();
            this._lblName = new System.Windows.Forms.Label();
            this._lblTop = new System.Windows.Forms.Label();
            this._cacheId = new System.Windows.Forms.TextBox();
            this._lblMid = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this._lblName);
            this.panel1.Controls.Add(this._lblTop);
            this.panel1.Controls.Add(this._cacheId);
            this.panel1.Controls.Add(this._lblMid);
            this.panel1.Location = new System.Drawing.Point(16, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(442, 240);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pgSelectRuntimeContext1);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Location = new System.Drawing.Point(3, 80);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(347, 93);
            this.panel2.TabIndex = 4;
            this.panel2.Visible = false;
            // 
            // pgSelectRuntimeContext1
            // 
            this.pgSelectRuntimeContext1.ContextTaskType = Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.ContextTaskType.CREATE_NEW_CLUSTERED_CACHE;
            this.pgSelectRuntimeContext1.Description = null;
            this.pgSelectRuntimeContext1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.pgSelectRuntimeContext1.HelpAvailable = false;
            this.pgSelectRuntimeContext1.HelpString = "";
            this.pgSelectRuntimeContext1.Name = "pgSelectRuntimeContext1";
            this.pgSelectRuntimeContext1.Size = new System.Drawing.Size(347, 80);
            this.pgSelectRuntimeContext1.TabIndex = 1;
            this.pgSelectRuntimeContext1.Title = null;
            this.pgSelectRuntimeContext1.WelcomePage = true;
            this.pgSelectRuntimeContext1.WizardPageParent = null;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(222, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select platform you want to create cache for";
            // 
            // _lblName
            // 
            this._lblName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this._lblName.Location = new System.Drawing.Point(16, 48);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(48, 16);
            this._lblName.TabIndex = 1;
            this._lblName.Text = "Name:";
            // 
            // _lblTop
            // 
            this._lblTop.Location = new System.Drawing.Point(0, 8);
            this._lblTop.Name = "_lblTop";
            this._lblTop.Size = new System.Drawing.Size(432, 28);
            this._lblTop.TabIndex = 0;
            this._lblTop.Text = "Provide a unique identifier for the cache.  For a local cache the identifier has" +
                " to be unique for the node where the cache is created.";
            // 
            // _cacheId
            // 
            this._cacheId.Location = new System.Drawing.Point(70, 45);
            this._cacheId.MaxLength = 256;
            this._cacheId.Name = "_cacheId";
            this._cacheId.Size = new System.Drawing.Size(184, 21);
            this._cacheId.TabIndex = 2;
            this._cacheId.Text = "Cache";
            this._cacheId.TextChanged += new System.EventHandler(this.OnIdTextChange);
            // 
            // _lblMid
            // 
            this._lblMid.Location = new System.Drawing.Point(0, 96);
            this._lblMid.Name = "_lblMid";
            this._lblMid.Size = new System.Drawing.Size(442, 48);
            this._lblMid.TabIndex = 3;
            // 
            // PgNewCacheId
            // 
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "PgNewCacheId";
            this.Size = new System.Drawing.Size(0, 0);
            this.Load += new System.EventHandler(this.OnLoad);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

		}
        #endregion

        [Category("GardaRia Manager")]
		[Description("ID of Cache.")]
		[Browsable(true)]
		public string Id
		{
			// Trimmed, so a name of only spaces counts as empty both for the Next button and for
			// validation.
			get { return _cacheId.Text.Trim(); }
			set { _cacheId.Text = value; }
		}
        
        [Category("GardaRia Manager")]
        [Browsable(true)]
		[Description("Allows changing ID of Cache.")]
		public bool AllowIdChange
		{
			// Inverts ReadOnly: false here means the text box is read-only.
			get { return !_cacheId.ReadOnly; }
			set { _cacheId.ReadOnly = !value; }
		}
		
		public string CaheType
		{
			// Fixed value; no input on this page changes it.
			get { return "local-cache";}
		}
		
		/// <summary>
		/// Checks run in order: emptiness first, then white space. The first failure shows an
		/// error, focuses the text box and returns false. For example, "my cache" enables Next but
		/// fails here.
		/// </summary>
		public bool ValidateUserInput()
		{
            //Name must not be empty
			if(Id.Length < 1)
			{
				UIShell.ErrorBox(this, "Please specify a cache Name");
				_cacheId.Focus();
				return false;
			}
            //Check if name contains white spaces
            else if (AppUtil.HasWhiteSpace(Id))
            {
                UIShell.ErrorBox(this, "White spaces are not allowed in cache name");
                _cacheId.Focus();
                return false;
            }
			return true;
		}
		
        private void OnLoad(object sender, EventArgs e)
		{
			// Skipped in the designer so the parent wizard's buttons are only touched at run time.
			if(DesignMode)
				return;

			// With the default "Cache" text, Next starts enabled.
			if(Id.Length > 0)
                WizardPageParent.WizardButtons |= (WizardForm.TWizardsButtons.Next);
			else
                WizardPageParent.WizardButtons &= (~WizardForm.TWizardsButtons.Next);
		}

        private void OnIdTextChange(object sender, EventArgs e)
		{
			// Sets or clears only the Next flag, leaving the other wizard buttons as they are.
			if(Id.Length > 0)
                WizardPageParent.WizardButtons |= (WizardForm.TWizardsButtons.Next);
			else
                WizardPageParent.WizardButtons &= (~WizardForm.TWizardsButtons.Next);
		}
	}
}
