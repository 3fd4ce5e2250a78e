/*
 * A two-page dialog that sets the user credentials of one cache on chosen client nodes. The first
 * page picks nodes from the list given to the constructor, and the second takes a primary user and
 * an optional secondary one. On Finish the passwords pass through Encrypt, and one service call
 * per selected node sends the cache id with both user and password pairs. The dialog then closes
 * with OK whatever the outcome, while Cancel closes it with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards
{
	public class WizUserCredentials : System.Windows.Forms.Form
	{
        private Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectNodes selNodesPage;
        private Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.SecurityPages.pgUserCacheCredentials userCredentialsPage;
        private Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm mainForm;
        
        private System.ComponentModel.IContainer components = null;

        private ArrayList _nodes;
        private ArrayList _selectedNodes;
        private string    _cacheId;
        /// <summary>
        /// Index 0 holds the primary user and index 1 the secondary one, or null when it is off;
        /// _passwords follows the same layout.
        /// </summary>
        private string[]   _userIds;
        private string[]  _passwords;
        private bool      _isSecondaryEnabled;

        
		/// <summary>
		/// Creates a new instance of wizard based form
		/// </summary>
		public WizUserCredentials(string cacheId, ArrayList nodes)
		{
            // These two are set before InitializeComponent because it passes _nodes to the node
            // page and puts _cacheId into that page's text.
            _nodes           = nodes;
            _cacheId         = cacheId;
			InitializeComponent();
            userCredentialsPage.FinishPage = true;
            _userIds = new string[2];
            _passwords = new string[2];
            _selectedNodes = new ArrayList();
            _isSecondaryEnabled = false;
            // Replaces the description text that InitializeComponent gave the page.
            selNodesPage.DescriptionText = "Select client nodes where you want to update security information for \""+_cacheId+ " \"[updates client.ncconf file on specified machines]";
		}

        #region [ Wizard Event Listners ]

        private void OnWizFinish( object sender, WizardForm.EventNextArgs e )
        {
            try
            {
                MainFrame.SetStatusBarText("Updating user credentials, Please wait...");
                _selectedNodes = selNodesPage.NodeNames;
                _userIds[0] = userCredentialsPage.PriUserId;
                _passwords[0] = Encrypt(userCredentialsPage.PriUserPwd);
                _isSecondaryEnabled = userCredentialsPage.IsSecondaryEnabled;
                if (_isSecondaryEnabled)
                {
                    _userIds[1] = userCredentialsPage.SecUserId;
                    _passwords[1] = Encrypt(userCredentialsPage.SecUserPwd);
                }
                else
                {
                    _userIds[1] = null;
                    _passwords[1] = null;
                }

                // Declared outside the loop so the catch can name the node that failed.
                string nodeName = "";
                for (int i = 0; i < _selectedNodes.Count; i++)
                {
                    // A failure on one node is reported, and the loop goes on with the next node.
                    try
                    {
                        nodeName = _selectedNodes[i].ToString();
                        ServiceControl.GardaRiaService serviceControl = new Alachisoft.GardaRia.ManagerApp.ServiceControl.GardaRiaService(nodeName);
                        serviceControl.UpdUserSecurityCredentials(_cacheId, _userIds, _passwords);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(this, "Unable to update client.conf on " + nodeName);
                    }
                }
                
            }
            catch (Exception)
            {
            }
            // Reached after failures too, including any exception from the page reads or Encrypt,
            // which the empty catch drops.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Turns each character into a byte and adds 5, so "ab" (97, 98) becomes bytes 102 and 103,
        /// read back as "fg" in the system's default code page. A character above 255 makes
        /// Convert.ToByte throw, which in OnWizFinish ends the update before any node is called.
        /// </summary>
        private string Encrypt(string actual)
        {
            byte[] returnStr = new byte[actual.Length];

            for (int i = 0; i < actual.Length; i++)
            {
                returnStr[i] = Convert.ToByte(actual[i]);
                returnStr[i] += 5;
            }
            string tmp = System.Text.Encoding.Default.GetString(returnStr);
            
            return tmp;
        }

        /// <summary>
        /// Next from the node page and Back from the credentials page each set Step to 1, the only
        /// moves between the two pages.
        /// </summary>
        private void OnWizNext( object sender, WizardForm.EventNextArgs e )
        {
            if ( e.CurrentPage.Equals( selNodesPage ) )
            {              
                e.Step = 1;
            }
        }

        private void OnWizBack( object sender, WizardForm.EventNextArgs e )
        {
            if ( e.CurrentPage.Equals( userCredentialsPage ) )
            {
                e.Step = 1;
            }
        }

        private void OnWizCancel( object sender, WizardForm.EventWizardCancelArgs e )
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion 

        private void mainForm_Load(object sender, System.EventArgs e)
        {
        
        }

		public void loadXml()
		{

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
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
            this.selNodesPage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectNodes(-1, this._nodes);
            this.mainForm = new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm();
            this.userCredentialsPage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.SecurityPages.pgUserCacheCredentials();
            this.SuspendLayout();
            // 
            // selNodesPage
            // 
            this.selNodesPage.Description = null;
            this.selNodesPage.DescriptionText = "Select client nodes where you want to update security information for \"" + this._cacheId + " \"[updates client.conf file on specified machines]";
            this.selNodesPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.selNodesPage.HelpString = "";
            this.selNodesPage.Index = 0;
            this.selNodesPage.Name = "selNodesPage";
            this.selNodesPage.Size = new System.Drawing.Size(480, 270);
            this.selNodesPage.TabIndex = 0;
            this.selNodesPage.Title = null;
            this.selNodesPage.Topology = "";
            this.selNodesPage.WizardPageParent = this.mainForm;
            this.selNodesPage.Title = "Select nodes to update security credentials";
            // 
            // mainForm
            // 
            this.mainForm.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainForm.Location = new System.Drawing.Point(0, 0);
            this.mainForm.Name = "mainForm";
            this.mainForm.PageIndex = 0;
            this.mainForm.Pages.AddRange(new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardPageBase[] {
            this.selNodesPage,this.userCredentialsPage});
            this.mainForm.ShowCancelConfirm = false;
            this.mainForm.Size = new System.Drawing.Size(496, 366);
            this.mainForm.TabIndex = 0;
            this.mainForm.Load += new System.EventHandler(this.mainForm_Load);
            this.mainForm.Finish += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizFinish);
            this.mainForm.Cancel += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardCancelEventHandler(this.OnWizCancel);
            this.mainForm.Back += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizBack);
            this.mainForm.Next += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizNext);
            // 
            // userCredentialsPage
            // 
            this.userCredentialsPage.Description = null;
            this.userCredentialsPage.HelpString = "";
            this.userCredentialsPage.Index = 1;
            this.userCredentialsPage.Name = "userCredentialsPage";
            this.userCredentialsPage.Size = new System.Drawing.Size(702, 538);
            this.userCredentialsPage.TabIndex = 0;
            this.userCredentialsPage.Title = "Provide User credentials";
            this.userCredentialsPage.WizardPageParent = this.mainForm;
            // 
            // WizUserCredentials
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(497, 368);
            this.Controls.Add(this.mainForm);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizUserCredentials";
            this.ShowInTaskbar = false;
            this.Text = "Wizard User Credentials";
            this.ResumeLayout(false);
        }
		#endregion

    }
}
