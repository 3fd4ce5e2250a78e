/*
 * A wizard page that offers four bridge topologies as bold radio buttons inside one panel, with
 * Active Passive checked by default. It reports the user's choice as a lowercase topology string.
 * Because all four buttons share panel1, WinForms keeps at most one of them checked.
 */
namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Wizard page for selecting a bridge topology.
	/// </summary>
	internal class PgBridgeTopologies : UI.Controls.WizardPageBase
	{
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label _lblTopologyTopDescription;
        private System.Windows.Forms.RadioButton _rdoActivePassive;
        private System.Windows.Forms.RadioButton _rdoHubSpoke;
        private System.Windows.Forms.RadioButton _rdoActiveActive;
        private System.Windows.Forms.RadioButton _rdoCentralized;
        private System.Windows.Forms.Label lblTopologyTopDetail;
        
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PgBridgeTopologies()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTopologyTopDetail = new System.Windows.Forms.Label();
            this._rdoCentralized = new System.Windows.Forms.RadioButton();
            this._rdoActivePassive = new System.Windows.Forms.RadioButton();
            this._rdoHubSpoke = new System.Windows.Forms.RadioButton();
            this._rdoActiveActive = new System.Windows.Forms.RadioButton();
            this._lblTopologyTopDescription = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblTopologyTopDetail);
            this.panel1.Controls.Add(this._rdoCentralized);
            this.panel1.Controls.Add(this._rdoActivePassive);
            this.panel1.Controls.Add(this._rdoHubSpoke);
            this.panel1.Controls.Add(this._rdoActiveActive);
            this.panel1.Controls.Add(this._lblTopologyTopDescription);
            this.panel1.Location = new System.Drawing.Point(16, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(442, 336);
            this.panel1.TabIndex = 1;
            // 
            // lblTopologyTopDetail
            // 
            this.lblTopologyTopDetail.Location = new System.Drawing.Point(0, 2);
            this.lblTopologyTopDetail.Name = "lblTopologyTopDetail";
            this.lblTopologyTopDetail.Size = new System.Drawing.Size(442, 92);
            this.lblTopologyTopDetail.TabIndex = 13;
            string detail = "&Active-Passive is a combination of two caches, active (source) and passive (target).\n" ;
                    detail+= "&Hub-Spoke is a combination of more than two caches, one of them is active (source) and remaining are passive (targets).\n";
                    detail+= "&Active-Active, in which both caches are active (sources) .\n";
                     detail+="&Star is a combination of more than two caches and all of them are active (sources).";
            this.lblTopologyTopDetail.Text = detail;
            // 
            // _rdoCentralized
            // 
            this._rdoCentralized.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdoCentralized.Location = new System.Drawing.Point(41, 175);
            this._rdoCentralized.Name = "_rdoCentralized";
            this._rdoCentralized.Size = new System.Drawing.Size(144, 16);
            this._rdoCentralized.TabIndex = 13;
            this._rdoCentralized.Text = "Star";
            // 
            // _rdoActivePassive
            // 
            this._rdoActivePassive.Checked = true;
            this._rdoActivePassive.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdoActivePassive.Location = new System.Drawing.Point(41, 118);
            this._rdoActivePassive.Name = "_rdoActivePassive";
            this._rdoActivePassive.Size = new System.Drawing.Size(144, 16);
            this._rdoActivePassive.TabIndex = 10;
            this._rdoActivePassive.TabStop = true;
            this._rdoActivePassive.Text = "Active Passive";
            // 
            // _rdoHubSpoke
            // 
            this._rdoHubSpoke.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdoHubSpoke.Location = new System.Drawing.Point(41, 137);
            this._rdoHubSpoke.Name = "_rdoHubSpoke";
            this._rdoHubSpoke.Size = new System.Drawing.Size(144, 16);
            this._rdoHubSpoke.TabIndex = 11;
            this._rdoHubSpoke.Text = "Hub Spoke";
            // 
            // _rdoActiveActive
            // 
            this._rdoActiveActive.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdoActiveActive.Location = new System.Drawing.Point(41, 156);
            this._rdoActiveActive.Name = "_rdoActiveActive";
            this._rdoActiveActive.Size = new System.Drawing.Size(144, 16);
            this._rdoActiveActive.TabIndex = 12;
            this._rdoActiveActive.Text = "Active Active";
            // 
            // _lblTopologyTopDescription
            // 
            this._lblTopologyTopDescription.Location = new System.Drawing.Point(3, 93);
            this._lblTopologyTopDescription.Name = "_lblTopologyTopDescription";
            this._lblTopologyTopDescription.Size = new System.Drawing.Size(442, 20);
            this._lblTopologyTopDescription.TabIndex = 8;
            this._lblTopologyTopDescription.Text = "Select a bridge topology.";
            // 
            // PgBridgeTopologies
            // 
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PgBridgeTopologies";
            this.Size = new System.Drawing.Size(976, 570);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Topology chosen on this page.
        /// </summary>
        public string SelectedBridgeTopology
        {
            get
            {
                // The checks run in a fixed order, and anything that is not Hub Spoke, Active
                // Active or Star becomes "active-passive". For example, checking the button
                // labelled "Star" (_rdoCentralized) yields "star".
                if (_rdoHubSpoke.Checked) return "hub-spoke";
                else if (_rdoActiveActive.Checked) return "active-active";
                else if (_rdoCentralized.Checked) return "star";
                else return "active-passive";
            }
        }

        /// <returns>Returns false if validation fails.</returns>
        public bool ValidateUserInput()
        {
            // No control on this page can hold invalid input, so the page never blocks the wizard.
            return true;
        }

        

        /// <summary>
        /// The setter only replaces the field; SelectedBridgeTopology then reads Checked from
        /// whichever button the field holds.
        /// </summary>
        public System.Windows.Forms.RadioButton rdoStar
        {
            get { return _rdoCentralized; }
            set { _rdoCentralized = value; }
        }

        /// <summary>
        /// This works like rdoStar: a replaced button is what SelectedBridgeTopology checks for
        /// "hub-spoke".
        /// </summary>
        public System.Windows.Forms.RadioButton rdoHub
        {
            get { return _rdoHubSpoke; }
            set { _rdoHubSpoke = value; }
        }
    }
}
