/*
 * Lets the user choose the host for a bridge service, either by typing its name or address or by
 * picking it from a tree filled by a background network-neighbourhood scan. On load, the text box
 * is seeded with the local machine name and the tree gets a placeholder child; expanding the tree
 * starts a DomainLoader scan. Its callbacks, OnDetectNode and OnScanComplete, fill the tree and
 * replace the placeholder. The shared IsInternal flag stops later expansions from rescanning once
 * domains have been found. Every text change re-enables or disables the wizard's Next button, and
 * the two verification methods contact the BridgeService on NodeName.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.Remoting;
using System.Xml.Serialization;
using System.Configuration;

using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using Alachisoft.GardaRia.Runtime.Exceptions;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp;
using Alachisoft.GardaRia.Common;
using BridgeService = Alachisoft.GardaRia.ManagerApp.ServiceControl.BridgeService;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	/// <summary>
	/// Summary description for PgSelectBridgeNode.
	/// </summary>
	internal class PgSelectBridgeNode : Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardPageBase
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label _lblDesc1;
		private System.Windows.Forms.TextBox _txtSelNode;
		private System.Windows.Forms.TreeView _tvNodes;
		private System.Windows.Forms.Label _lblDesc2;
		private System.Windows.Forms.CheckBox _chkVerify;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.LinkLabel _lnkSecOptions;
		private System.Windows.Forms.Label label2;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Filled from appSettings in the constructor; each is null when its key is absent.
		/// </summary>
		private string userId;
		private System.Windows.Forms.Panel panel2;
		private PgSelectRuntimeContext pgSelectRuntimeContext1;
		private System.Windows.Forms.Label label3;
		private string password;

		/// <summary>
		/// Exposes panel2, which starts hidden and holds the runtime context page under a "Select
		/// target platform" label.
		/// </summary>
		public System.Windows.Forms.Panel GetRuntimeContextPanel
		{
			get { return panel2; }
			set { panel2 = value; }
		}
		/// <summary>
		/// IsInternal is used to indecate that the network domain was empty
		/// and was filled internally
		/// </summary>
		bool IsInternal = false;
		/// <summary>
		/// Used to scan network neighborhood
		/// </summary>
		Alachisoft.GardaRia.ManagerApp.Utility.DomainLoader loader = null;

		public PgSelectBridgeNode()
		{
			userId = System.Configuration.ConfigurationSettings.AppSettings["user-id"];
			password = System.Configuration.ConfigurationSettings.AppSettings["password"];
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

				// Stops the background scan, whose callbacks write into _tvNodes, before the page
				// goes away.
				if (loader != null) {loader.Stop(); loader=null;}
			}
			base.Dispose( disposing );
		}


		#region Web Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pgSelectRuntimeContext1 = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectRuntimeContext();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._lnkSecOptions = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this._chkVerify = new System.Windows.Forms.CheckBox();
            this._lblDesc1 = new System.Windows.Forms.Label();
            this._txtSelNode = new System.Windows.Forms.TextBox();
            this._tvNodes = new System.Windows.Forms.TreeView();
            this._lblDesc2 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this._lnkSecOptions);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this._chkVerify);
            this.panel1.Controls.Add(this._lblDesc1);
            this.panel1.Controls.Add(this._txtSelNode);
            this.panel1.Controls.Add(this._tvNodes);
            this.panel1.Controls.Add(this._lblDesc2);
            this.panel1.Location = new System.Drawing.Point(16, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(442, 240);
            this.panel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pgSelectRuntimeContext1);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Location = new System.Drawing.Point(226, 82);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(347, 75);
            this.panel2.TabIndex = 11;
            this.panel2.Visible = false;
            // 
            // pgSelectRuntimeContext1
            // 
            this.pgSelectRuntimeContext1.ContextTaskType = Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.ContextTaskType.CREATE_NEW_CLUSTERED_CACHE;
            this.pgSelectRuntimeContext1.Description = null;
            this.pgSelectRuntimeContext1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pgSelectRuntimeContext1.HelpAvailable = false;
            this.pgSelectRuntimeContext1.HelpString = "";
            this.pgSelectRuntimeContext1.Name = "pgSelectRuntimeContext1";
            this.pgSelectRuntimeContext1.Size = new System.Drawing.Size(347, 62);
            this.pgSelectRuntimeContext1.TabIndex = 1;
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
            this.label3.TabIndex = 0;
            this.label3.Text = "Select target platform";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(224, 197);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(216, 14);
            this.label2.TabIndex = 9;
            this.label2.Text = "Having problems browsing network? ";
            // 
            // _lnkSecOptions
            // 
            this._lnkSecOptions.Location = new System.Drawing.Point(224, 216);
            this._lnkSecOptions.Name = "_lnkSecOptions";
            this._lnkSecOptions.Size = new System.Drawing.Size(128, 13);
            this._lnkSecOptions.TabIndex = 8;
            this._lnkSecOptions.TabStop = true;
            this._lnkSecOptions.Text = "Change Security Options";
            this._lnkSecOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnClickLinkSecOptions);
            // 
            // label1
            // 
            this.label1.Enabled = false;
            this.label1.Location = new System.Drawing.Point(224, 126);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(216, 40);
            this.label1.TabIndex = 7;
            this.label1.Text = "Select the following box to have GardaRia verify service availability on the selec" +
                "ted node. (Recommended)";
            this.label1.Visible = false;
            // 
            // _chkVerify
            // 
            this._chkVerify.Checked = true;
            this._chkVerify.CheckState = System.Windows.Forms.CheckState.Checked;
            this._chkVerify.Enabled = false;
            this._chkVerify.Location = new System.Drawing.Point(224, 174);
            this._chkVerify.Name = "_chkVerify";
            this._chkVerify.Size = new System.Drawing.Size(160, 16);
            this._chkVerify.TabIndex = 6;
            this._chkVerify.Text = "Verify node availability";
            this._chkVerify.Visible = false;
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
            this._tvNodes.Size = new System.Drawing.Size(208, 208);
            this._tvNodes.TabIndex = 4;
            this._tvNodes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnNodeSelectionChange);
            this._tvNodes.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeViewExpand);
            // 
            // _lblDesc2
            // 
            this._lblDesc2.Location = new System.Drawing.Point(224, 24);
            this._lblDesc2.Name = "_lblDesc2";
            this._lblDesc2.Size = new System.Drawing.Size(224, 24);
            this._lblDesc2.TabIndex = 3;
            this._lblDesc2.Text = "Please specify Node Name/IP Address.";
            // 
            // PgSelectBridgeNode
            // 
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PgSelectBridgeNode";
            this.Size = new System.Drawing.Size(0, 0);
            this.Load += new System.EventHandler(this.OnLoad);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Gets the name of the selected node.
		/// </summary>
		public string NodeName
		{
			// The text is trimmed and lowercased, so " Node1 " gives "node1"; a blank or all-space
			// entry gives an empty string, which disables Next.
			get	{ return _txtSelNode.Text.Trim().ToLower();	}
		}
		/// <summary>
		/// Set/Get the value if user wants to check
		/// the node, (usually the target node).
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("GardaRia Manager")]
		[System.ComponentModel.Description("Verify Node's Availability.")]
		public bool VerifyNode
		{
			get	{ return _chkVerify.Checked; }
			set { _chkVerify.Checked = value; }
		}

		/// <summary>
		/// Performs authorization on remote node.
		/// </summary>
		public bool VerifyNodeAvailability()
		{
			// An unchecked box skips contact and counts as success; the box starts checked but
			// hidden and disabled, so only a VerifyNode setter can turn checking off.
			if (!_chkVerify.Checked) return true;

			string node = NodeName;

			try
			{
				using ( new BusyCursor() )
				{
					BridgeService service = new BridgeService(node);

					// When default authorization fails, the user is asked for Windows credentials.
					// Accepted credentials are stored through Security.UpdateCredentials, while
					// cancelling or rejected credentials throw a SecurityException that the catch
					// below turns into an error box.
					if (!service.Authorize())
					{
						DlgUserNamePassword dlg=new DlgUserNamePassword(node);
						dlg.Label.Text="This operation requires administrative rights";
						dlg.ShowDialog(this);
						if(dlg.result==DialogResult.OK)
						{
							if(service.AuthorizeWindowsUser(dlg.UserName, dlg.Password))
							{
								Alachisoft.GardaRia.Management.Security.UpdateCredentials(dlg.UserName, dlg.Password);
							}
							else
							{
								throw new Alachisoft.GardaRia.Runtime.Exceptions.SecurityException("You do not have permissions to perform this operation");
							}
						}
						else
							throw new Alachisoft.GardaRia.Runtime.Exceptions.SecurityException("You do not have permissions to perform this operation");
					}
					// After authorization succeeds, the result depends only on whether the service
					// reports a live connection.
					return service.IsConnected;
				}
			}
			catch (SecurityException se)
			{
				// Security failures show just their message; every other exception is shown with
				// the node name prepended.
				UIShell.ErrorBox(this, se.Message);
                ErrorLogger.WriteToLog(se);
			}
			catch (Exception e)
			{
                ErrorLogger.WriteToLog(e);
				UIShell.ErrorBox(this, "Bridge Service could not be contacted on " + node + "\n\nError: " + e.Message);
			}
			return false;
		}
        public bool CheckCacheAvailability(string bridgeID)
        {
            // Same opt-out as VerifyNodeAvailability: an unchecked box reports the bridge ID as
            // free.
            if (!_chkVerify.Checked) 
                return true;

            string node = NodeName;

            try
            {
                using (new BusyCursor())
                {
                    BridgeService service = new BridgeService(node);
                    // A null configuration means this bridge ID is not registered on the node, so
                    // it may be used; any non-null result blocks it.
                    object configs = service.GetBridgeConfiguration(bridgeID);
                    if(configs == null)
                    {
                        return true;
                    }
                    else
                    {                        
                        UIShell.ErrorBox(this, "Bridge '" + bridgeID + "' is already registered\r\non node '" + node + "'");
                    }
                }
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, "GardaRia Bridge Service could not contacted on '" + node + "'\n\nError: " + e.Message);
            }
            // Reached only after an error box, either for an existing registration or for a failed
            // service call.
            return false;
        }

		#region	/                       --- Wizard stuff ---                       /

		private void OnLoad(object sender, System.EventArgs e)
		{
			if (DesignMode) return;

			Assembly a = Assembly.GetExecutingAssembly();

            // Setting the text fires OnSelNodeTextChange, so Next is enabled as soon as the page
            // loads.
            _txtSelNode.Text = System.Environment.MachineName.ToLower();

			// Image order matters: root, domain and machine entries use indices 0, 1 and 2.
			ImageList ilist = new ImageList();
			ilist.Images.Add(new Bitmap(a.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Neigh.ico")));
			ilist.Images.Add(new Bitmap(a.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Domain.ico")));
			ilist.Images.Add(new Bitmap(a.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Node.ico")));
			_tvNodes.ImageList = ilist;

			_tvNodes.Nodes.Clear();
			TreeNode tNode = new TreeNode("Network Neighbourhood", 0, 0);
			_tvNodes.Nodes.Add(tNode);
			// The placeholder child gives the root an expand button; the first expansion reaches
			// OnTreeViewExpand, and because IsInternal is reset to false, that expansion starts
			// the scan.
			tNode.Nodes.Add(new TreeNode("Please wait...", 3, 3));
			IsInternal = false;
		}
		/// <summary>
		/// Starts asynchronous scanning of network neighbourhood
		/// </summary>
		private void StartAsyncDomainScan()
		{
			// Initialize netwrok neighbourhood
			// with first node called waiting
			_tvNodes.Nodes.Clear();
			TreeNode tnNode = new TreeNode("Network Neighbourhood", 0, 0);
			_tvNodes.Nodes.Add(tnNode);
			tnNode.Nodes.Add(new TreeNode("Please wait...", 3, 3));

			// Now scan network
			if(loader==null)
			loader=new DomainLoader(this, new DomainLoader.OnDetectNodeDelegate(this.OnDetectNode), new DomainLoader.OnScanComplete(this.OnScanComplete));

			// The loader is created once and reused. If a scan is already running, the tree is
			// just reset to its placeholder while the scan carries on.
			if(!loader.IsRunning)
				loader.ReStart();
		}
		internal override void OnActivate()
		{
			// Applies the same Next-button rule as OnSelNodeTextChange, re-evaluated each time the
			// page becomes active.
			if (NodeName.Length > 0)
				WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
			else
				WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;
		}
		/// <summary>
		/// Called whenever a node is discovered in a domain; adds the node
		/// under its domain in the tree view.
		/// </summary>
		/// <param name="domain">The domain the node belongs to</param>
		/// <param name="node">The detected node</param>
		private void OnDetectNode(string domain, string node)
		{
			// First remove any Please Wait item
			TreeNode tn = TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, "Please wait...");
			// The placeholder is removed on the first detected node, so later calls find nothing
			// to remove.
			if(tn != null) 
				tn.Remove();

			// Now find the source in the treeview
			// if not found create new node
			TreeNode tNode = TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, domain);
			// The first machine seen in a domain creates that domain's entry and sets IsInternal,
			// so later expansions no longer restart the scan.
			if (tNode == null)
			{
				tNode = new TreeNode(domain, 1, 1);
				_tvNodes.Nodes[0].Nodes.Add(tNode);
				IsInternal = true;
				_tvNodes.Nodes[0].Expand();
			}
			// Add to the source node
			TreeNode childNode = new TreeNode(node, 2, 2);
			// The Tag marks a selectable machine; root, domain and message entries have no Tag.
			childNode.Tag = node;
			tNode.Nodes.Add(childNode);
		}
		/// <summary>
		/// Called after scanning is completed on the network neigborhood,
		/// this will remove the wait node and add text accordingly
		/// </summary>
		/// <param name="info">Null or exception</param>
		private void OnScanComplete(object info)
		{
			string msg = "";
			TreeNode tn = TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, "Please wait...");

			// The placeholder survives only when no machine was detected. A null result then shows
			// "No item found", while an exception shows a failure box and clears IsInternal so the
			// next expansion retries the scan.
			if(tn != null)
			{
				tn.Remove();
				if(info == null)
					msg = "No item found";
				else if(info is Exception)
				{
					UIShell.InfoBox(this, "Failed to scan network neighbourhood." +
						"\nPlease try changing the security options on this page" +
						"\nor specify node name/ip manually.");
					msg = "Failed to scan netwrok neighbourhood. Try changing security options.";
					IsInternal = false;
				}
				_tvNodes.Nodes[0].Nodes.Add(new TreeNode(msg, 3, 3));
			}
			// The loader is stopped but kept, so StartAsyncDomainScan can restart the same
			// instance.
			if(loader != null) 
				loader.Stop();
		}
		private void OnNodeSelectionChange(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			TreeView tv = (TreeView)sender;
			TreeNode tn = tv.SelectedNode;

			// Selecting an untagged entry (root, domain or message) leaves the typed node name
			// unchanged.
			if(tn.Tag != null)
			{
				_txtSelNode.Text = tn.Text;
			}
		}
		private void OnTreeViewExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Once a domain has been added, expanding any entry, including a domain, does not
			// rescan.
			if(!IsInternal) 
				StartAsyncDomainScan();
		}
		private void OnSelNodeTextChange(object sender, System.EventArgs e)
		{
			if (NodeName.Length > 0)
				WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
			else
				WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;
		}
		private void OnClickLinkSecOptions(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			using (DlgSecurityCredentials dlg = new DlgSecurityCredentials())
			{
				// Only OK rescans the network, using the new security options; Cancel leaves the
				// tree as it is.
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					this.StartAsyncDomainScan();
				}
			}
		}

		#endregion
    }
}
