/*
 * A wizard page for choosing a target node, either by typing a name or address or by picking a
 * machine from a network tree. On load, the text box is filled with the local machine name and the
 * tree shows a placeholder. Expanding the tree starts an asynchronous DomainLoader scan, whose
 * OnDetectNode and OnScanComplete callbacks fill in domains and machines. Selecting a machine
 * copies its name into the text box, and every text change enables or disables the wizard's Next
 * button. The IsInternal flag decides whether a later expand starts another scan.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.SecurityPages
{
	internal class PgSelectNode : Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardPageBase
	{
		private System.Windows.Forms.Panel _panel1;
		private System.Windows.Forms.Label _lblDesc1;
		private System.Windows.Forms.TextBox _txtSelNode;
		private System.Windows.Forms.TreeView _tvNodes;
        private System.Windows.Forms.Label _lblDesc2;
        private System.Windows.Forms.LinkLabel _lnkSecOptions;
        private System.Windows.Forms.Label _label2;
        private System.Windows.Forms.Panel panel1;
        private PgSelectRuntimeContext pgSelectRuntimeContext1;
        private System.Windows.Forms.Label label3;
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Becomes true once a scan has added a domain, so later expands reuse the tree. It is
        /// reset to false on load and after a failed scan, so the next expand scans again.
        /// </summary>
        private bool IsInternal = false;
        /// <summary>
        /// Created lazily by the first scan and reused for rescans. It is stopped when a scan
        /// completes and again on dispose.
        /// </summary>
        private Alachisoft.GardaRia.ManagerApp.Utility.DomainLoader loader = null;

		public PgSelectNode()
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
                if (components != null)
                {
                    components.Dispose();
                }
                // Stops a scan that may still be running, so its callbacks do not touch a disposed
                // page.
                if (loader != null)
                {
                    loader.Stop();
                    loader = null;
                }
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._panel1 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pgSelectRuntimeContext1 = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectRuntimeContext();
            this.label3 = new System.Windows.Forms.Label();
            this._label2 = new System.Windows.Forms.Label();
            this._lnkSecOptions = new System.Windows.Forms.LinkLabel();
            this._lblDesc1 = new System.Windows.Forms.Label();
            this._txtSelNode = new System.Windows.Forms.TextBox();
            this._tvNodes = new System.Windows.Forms.TreeView();
            this._lblDesc2 = new System.Windows.Forms.Label();
            this._panel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _panel1
            // 
            this._panel1.Controls.Add(this.panel1);
            this._panel1.Controls.Add(this._label2);
            this._panel1.Controls.Add(this._lnkSecOptions);
            this._panel1.Controls.Add(this._lblDesc1);
            this._panel1.Controls.Add(this._txtSelNode);
            this._panel1.Controls.Add(this._tvNodes);
            this._panel1.Controls.Add(this._lblDesc2);
            this._panel1.Location = new System.Drawing.Point(16, 0);
            this._panel1.Name = "_panel1";
            this._panel1.Size = new System.Drawing.Size(442, 244);
            this._panel1.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pgSelectRuntimeContext1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Location = new System.Drawing.Point(224, 97);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(208, 80);
            this.panel1.TabIndex = 10;
            this.panel1.Visible = false;
            // 
            // pgSelectRuntimeContext1
            // 
            this.pgSelectRuntimeContext1.ContextTaskType = Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.ContextTaskType.CREATE_NEW_CLUSTERED_CACHE;
            this.pgSelectRuntimeContext1.Description = null;
            this.pgSelectRuntimeContext1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pgSelectRuntimeContext1.HelpAvailable = false;
            this.pgSelectRuntimeContext1.HelpString = "";
            this.pgSelectRuntimeContext1.Name = "pgSelectRuntimeContext1";
            this.pgSelectRuntimeContext1.Size = new System.Drawing.Size(208, 67);
            this.pgSelectRuntimeContext1.TabIndex = 0;
            this.pgSelectRuntimeContext1.Title = null;
            this.pgSelectRuntimeContext1.WelcomePage = true;
            this.pgSelectRuntimeContext1.WizardPageParent = null;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Select target platform";
            // 
            // _label2
            // 
            this._label2.Location = new System.Drawing.Point(224, 207);
            this._label2.Name = "_label2";
            this._label2.Size = new System.Drawing.Size(216, 14);
            this._label2.TabIndex = 9;
            this._label2.Text = "Having problems browsing network? ";
            // 
            // _lnkSecOptions
            // 
            this._lnkSecOptions.Location = new System.Drawing.Point(224, 226);
            this._lnkSecOptions.Name = "_lnkSecOptions";
            this._lnkSecOptions.Size = new System.Drawing.Size(128, 13);
            this._lnkSecOptions.TabIndex = 8;
            this._lnkSecOptions.TabStop = true;
            this._lnkSecOptions.Text = "Change Security Options";
            this._lnkSecOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnClickLinkSecOptions);
            // 
            // _lblDesc1
            // 
            this._lblDesc1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDesc1.Location = new System.Drawing.Point(8, 8);
            this._lblDesc1.Name = "_lblDesc1";
            this._lblDesc1.Size = new System.Drawing.Size(104, 16);
            this._lblDesc1.TabIndex = 5;
            this._lblDesc1.Text = "Available Nodes:";
            // 
            // _txtSelNode
            // 
            this._txtSelNode.Location = new System.Drawing.Point(224, 48);
            this._txtSelNode.Name = "_txtSelNode";
            this._txtSelNode.Size = new System.Drawing.Size(208, 21);
            this._txtSelNode.TabIndex = 2;
            this._txtSelNode.TextChanged += new System.EventHandler(this.OnSelNodeTextChange);
            // 
            // _tvNodes
            // 
            this._tvNodes.Location = new System.Drawing.Point(8, 24);
            this._tvNodes.Name = "_tvNodes";
            this._tvNodes.Size = new System.Drawing.Size(208, 218);
            this._tvNodes.TabIndex = 4;
            this._tvNodes.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeViewExpand);
            this._tvNodes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnNodeSelectionChange);
            // 
            // _lblDesc2
            // 
            this._lblDesc2.Location = new System.Drawing.Point(224, 24);
            this._lblDesc2.Name = "_lblDesc2";
            this._lblDesc2.Size = new System.Drawing.Size(224, 24);
            this._lblDesc2.TabIndex = 3;
            this._lblDesc2.Text = "Please specify Node Name/IP Address.";
            // 
            // PgSelectNode
            // 
            this.Controls.Add(this._panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PgSelectNode";
            this.Size = new System.Drawing.Size(1011, 571);
            this.Load += new System.EventHandler(this.OnLoad);
            this._panel1.ResumeLayout(false);
            this._panel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		#region	/                    --- Properties ---                  /
		public string NodeName
		{
			// Trimmed and lowercased, so "  Host1 " yields "host1". An all-blank entry gives
			// length zero, which keeps Next disabled. The setter ignores its value.
			get { return _txtSelNode.Text.Trim().ToLower(); }
			set
			{				
			}
		}
		#endregion

		#region	/                 --- Event Handler ---                  /

		private void OnLoad(object sender, System.EventArgs e)
		{
            // Skips resource loading and tree setup inside the designer.
            if (DesignMode) return;

            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly(); 
            _txtSelNode.Text = System.Environment.MachineName.ToLower();
            System.Windows.Forms.ImageList imgList = new System.Windows.Forms.ImageList();
            // The order of images fixes the indexes used elsewhere: 0 for the root, 1 for a domain
            // and 2 for a machine.
            imgList.Images.Add(new System.Drawing.Bitmap(myAssembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Neigh.ico")));
            imgList.Images.Add(new System.Drawing.Bitmap(myAssembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Domain.ico")));
            imgList.Images.Add(new System.Drawing.Bitmap(myAssembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Node.ico")));
            _tvNodes.ImageList = imgList;
            _tvNodes.Nodes.Clear();
            System.Windows.Forms.TreeNode root = new System.Windows.Forms.TreeNode("Network Neighbourhood", 0, 0);
            _tvNodes.Nodes.Add(root);
            // The placeholder child makes the root expandable, so the first expand reaches
            // OnTreeViewExpand. The callbacks locate it by this exact text.
            root.Nodes.Add(new System.Windows.Forms.TreeNode("Please wait...", 3, 3));
           
            IsInternal = false;
        }
		private void StartAsyncDomainScan()
		{
			// Rebuilds the tree from scratch, so a rescan after new security options discards
			// earlier results.
			_tvNodes.Nodes.Clear();
			System.Windows.Forms.TreeNode root = new System.Windows.Forms.TreeNode("Network Neighbourhood",0,0);
			_tvNodes.Nodes.Add(root);
			root.Nodes.Add(new System.Windows.Forms.TreeNode("Please wait...", 3, 3));
			

			if(loader == null)
			{
                loader = new Alachisoft.GardaRia.ManagerApp.Utility.DomainLoader(this, new Alachisoft.GardaRia.ManagerApp.Utility.DomainLoader.OnDetectNodeDelegate(OnDetectNode), new Alachisoft.GardaRia.ManagerApp.Utility.DomainLoader.OnScanComplete(OnScanComplete));
			}

			// Restarts only an idle loader, so repeated expands or link clicks do not start
			// overlapping scans.
			if(!loader.IsRunning)
				loader.ReStart();
		}

		internal override void OnActivate()
		{
			// Uses the same rule as OnSelNodeTextChange, so Next is correct when the page is shown
			// again.
			if(NodeName.Length > 0)
				WizardPageParent.WizardButtons |= Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.TWizardsButtons.Next;
			else
				WizardPageParent.WizardButtons &= ~Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.TWizardsButtons.Next;
		}

		private void OnDetectNode(string domain, string node)
		{
			// The first detected machine removes the placeholder.
			System.Windows.Forms.TreeNode dummy = Alachisoft.GardaRia.ManagerApp.Utility.TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, "Please wait...");
			
			if(dummy != null)
				dummy.Remove();

			// Groups machines by domain: a domain node is created the first time its name appears,
			// then reused for later machines in that domain.
			System.Windows.Forms.TreeNode temp = Alachisoft.GardaRia.ManagerApp.Utility.TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, domain);

			if(temp == null)
			{
				temp = new System.Windows.Forms.TreeNode(domain, 1, 1);
				_tvNodes.Nodes[0].Nodes.Add(temp);
				IsInternal = true;
				_tvNodes.Nodes[0].Expand();
			}

			System.Windows.Forms.TreeNode nd	= new System.Windows.Forms.TreeNode(node, 2, 2);
            // A non-null Tag marks a selectable machine; the root, domain and status nodes have
            // none.
            nd.Tag = node;
            temp.Nodes.Add(nd);
		}

		private void OnScanComplete(object info)
		{
			string text = "";
			System.Windows.Forms.TreeNode temp = Alachisoft.GardaRia.ManagerApp.Utility.TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, "Please wait...");
			// The placeholder survives only if no machine was detected. A null info shows "No item
			// found"; an Exception shows a message box and clears IsInternal so the next expand
			// retries.
			if(temp != null)
			{
				temp.Remove();
				if(info == null)
					text = "No item found";
				else if(info is Exception)
				{
					Alachisoft.GardaRia.ManagerApp.Utility.UIShell.InfoBox(this, 
						"Failed to scan network neighbourhood.\nPlease try changing the security options on this page\nor specify node name/ip manually.");
					text = "Failed to scan netwrok neighbourhood. Try changing security options.";
					IsInternal = false;
				}
				_tvNodes.Nodes[0].Nodes.Add(new System.Windows.Forms.TreeNode(text, 3, 3));
			}

			if(loader != null)
				loader.Stop();
				
		}

		private void OnNodeSelectionChange(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			System.Windows.Forms.TreeView tree = (System.Windows.Forms.TreeView)sender;
			System.Windows.Forms.TreeNode nd = tree.SelectedNode;
			// Only machine nodes update the text box; selecting a domain or the root leaves the
			// typed name as it was.
			if(nd.Tag != null)
			{
				_txtSelNode.Text = nd.Text;
			}
		}

		private void OnTreeViewExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(!IsInternal)
				StartAsyncDomainScan();
		}

		private void OnSelNodeTextChange(object sender, System.EventArgs e)
		{
			if(NodeName.Length > 0)
				WizardPageParent.WizardButtons |= Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.TWizardsButtons.Next;
			else
				WizardPageParent.WizardButtons &= ~Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.TWizardsButtons.Next;
		}

		private void OnClickLinkSecOptions(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Only an OK result triggers a fresh scan; cancelling leaves the current tree in
			// place.
			using(Alachisoft.GardaRia.ManagerApp.UI.Dialogs.DlgSecurityCredentials dlg = new Alachisoft.GardaRia.ManagerApp.UI.Dialogs.DlgSecurityCredentials())
				if(dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					StartAsyncDomainScan();
				}
		}
		#endregion
	}
}
