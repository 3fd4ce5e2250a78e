/*
 * A wizard page where the user chooses the nodes of a bridge, either by typing a name or by
 * picking a machine from a network neighbourhood tree that a background domain scan fills. Adding
 * a node resolves the name through AppManager.GetBindedIP and checks the bridge service on it.
 * Only then is the node put in both the selected tree and the _selNodes list. The first node added
 * is marked active, and removing it moves the active mark to the next remaining node. Callers run
 * VerifyNodeAvailability and CheckBridgeAvailability before going on: both drop failing nodes and
 * return the remaining count, negated when anything failed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using Alachisoft.GardaRia.ManagerApp.Utility;


namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	/// <summary>
	/// Summary description for PgSelectBridgeNodes.
	/// </summary>
	internal class PgSelectBridgeNodes: WizardPageBase
	{
		#region	/                 --- Constructor & Destructor ---           /

		/// <summary>
		/// Credentials are read from the application settings before the designer code runs; an
		/// empty activeNode means no node is selected yet.
		/// </summary>
		public PgSelectBridgeNodes()
		{
			userId = System.Configuration.ConfigurationSettings.AppSettings["user-id"];
			password = System.Configuration.ConfigurationSettings.AppSettings["password"];
            		activeNode = string.Empty;
			InitializeComponent();
		}

		/// <summary>
		/// Stops the domain loader and clears the field, so no scan callbacks outlive the page;
		/// StartAsyncDomainScan would build a new loader if the field were null.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				if (loader != null)
				{
					loader.Stop();
					loader = null;
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region	/                 --- Windows Control Designer ---           /

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this._lnkSecOptions = new System.Windows.Forms.LinkLabel();
			this.label4 = new System.Windows.Forms.Label();
			this._tvSelNodes = new System.Windows.Forms.TreeView();
			this._btnRemoveNode = new System.Windows.Forms.Button();
			this._btnAddNode = new System.Windows.Forms.Button();
			this._txtNode = new System.Windows.Forms.TextBox();
			this._tvNodes = new System.Windows.Forms.TreeView();
			this._lblTop = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._lnkSecOptions);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this._tvSelNodes);
			this.panel1.Controls.Add(this._btnRemoveNode);
			this.panel1.Controls.Add(this._btnAddNode);
			this.panel1.Controls.Add(this._txtNode);
			this.panel1.Controls.Add(this._tvNodes);
			this.panel1.Controls.Add(this._lblTop);
			this.panel1.Location = new System.Drawing.Point(16, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(442, 240);
			this.panel1.TabIndex = 3;
			
			// 
			// _lnkSecOptions
			// 
			this._lnkSecOptions.Location = new System.Drawing.Point(8, 224);
			this._lnkSecOptions.Name = "_lnkSecOptions";
			this._lnkSecOptions.Size = new System.Drawing.Size(128, 13);
			this._lnkSecOptions.TabIndex = 18;
			this._lnkSecOptions.TabStop = true;
			this._lnkSecOptions.Text = "Change Security Options";
			this._lnkSecOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnClickLinkSecOptions);
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(238, 42);
			this.label4.Name = "label4";
			this.label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label4.Size = new System.Drawing.Size(96, 8);
			this.label4.TabIndex = 20;
			this.label4.Text = "Selected nodes:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tvSelNodes
			// 
			this._tvSelNodes.FullRowSelect = true;
			this._tvSelNodes.HideSelection = false;
			this._tvSelNodes.Location = new System.Drawing.Point(237, 56);
			this._tvSelNodes.Name = "_tvSelNodes";
			this._tvSelNodes.ShowLines = false;
			this._tvSelNodes.ShowPlusMinus = false;
			this._tvSelNodes.ShowRootLines = false;
			this._tvSelNodes.Size = new System.Drawing.Size(197, 160);
			this._tvSelNodes.TabIndex = 15;
			this._tvSelNodes.DoubleClick += new System.EventHandler(this.OnDblClickSelNodes);
			// 
			// _btnRemoveNode
			// 
			this._btnRemoveNode.Enabled = false;
			this._btnRemoveNode.Location = new System.Drawing.Point(209, 136);
			this._btnRemoveNode.Name = "_btnRemoveNode";
			this._btnRemoveNode.Size = new System.Drawing.Size(24, 24);
			this._btnRemoveNode.TabIndex = 16;
			this._btnRemoveNode.Text = "<";
			this._btnRemoveNode.Click += new System.EventHandler(this.OnClickRemoveNode);
			// 
			// _btnAddNode
			// 
			this._btnAddNode.Enabled = false;
			this._btnAddNode.Location = new System.Drawing.Point(209, 104);
			this._btnAddNode.Name = "_btnAddNode";
			this._btnAddNode.Size = new System.Drawing.Size(24, 24);
			this._btnAddNode.TabIndex = 14;
			this._btnAddNode.Text = ">";
			this._btnAddNode.Click += new System.EventHandler(this.OnClickAddNode);
			// 
			// _txtNode
			// 
			this._txtNode.Location = new System.Drawing.Point(8, 32);
			this._txtNode.Name = "_txtNode";
			this._txtNode.Size = new System.Drawing.Size(197, 21);
			this._txtNode.TabIndex = 13;
			this._txtNode.TextChanged += new System.EventHandler(this.OnNodeTextChanged);
			// 
			// _tvNodes
			// 
			this._tvNodes.Location = new System.Drawing.Point(8, 56);
			this._tvNodes.Name = "_tvNodes";
			this._tvNodes.Size = new System.Drawing.Size(197, 160);
			this._tvNodes.TabIndex = 12;
			this._tvNodes.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeViewExpand);
			this._tvNodes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnNodeSelectionChange);
			this._tvNodes.DoubleClick += new System.EventHandler(this.OnDblClickAvailNodes);
			// 
			// _lblTop
			// 
			this._lblTop.Location = new System.Drawing.Point(8, 0);
			this._lblTop.Name = "_lblTop";
			this._lblTop.Size = new System.Drawing.Size(434, 24);
			this._lblTop.TabIndex = 10;
			this._lblTop.Text = "Select nodes that participate in the bridge. You can specify a node name or selec" +
				"t one from the list of available nodes.";
			// 
			// SelectBridgeNodes
			// 
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "PgSelectBridgeNodes";
			this.Size = new System.Drawing.Size(1011, 571);
			this.Load += new System.EventHandler(this.OnLoad);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		#region	/                 --- Properties ---           /
		 
        /// <summary>
        /// Returns the live list rather than a copy; it holds the bound addresses that
        /// OnClickAddNode added, in the order they were added.
        /// </summary>
        public ArrayList NodeNames
        {
            get { return _selNodes; }
        }
	

        /// <summary>
        /// The Tag of the node marked "(Active)" in the selected tree, or empty when no node is
        /// selected.
        /// </summary>
        public string ActiveNode
		{
			get { return activeNode; }
		}


		#endregion

		#region	/                 --- Methods ---           /
		

		/// <summary>
		/// Verifies that the selected ncached nodes are available and authorised before any operation is performed.
		/// </summary>
		/// <returns>The number of selected nodes; negative if any node could not be verified.</returns>
		public int VerifyNodeAvailability()
		{
            
			string excludedNodes = "";
			int exclCount = 0;

            using (BusyCursor bsCursor = new BusyCursor()) //Busy cursor
            {
                // Walks backwards because RemoveFromSelectedList removes by index; with two nodes,
                // removing index 1 leaves index 0 still pointing at the first node.
                for (int i = _tvSelNodes.Nodes.Count - 1; i >= 0; i--)
                {
                    string currNode = _tvSelNodes.Nodes[i].Tag.ToString();
                    try
                    {
                        // When Authorize fails the user is asked for Windows credentials, which
                        // are stored through UpdateCredentials once accepted. A cancelled dialog
                        // or rejected credentials raise SecurityException, which ends the whole
                        // check.
                        BridgeService bsService = new BridgeService(currNode);
                        //check if node is authorized or not.
                        if (!bsService.Authorize())
                        {
                            //unauthorized ncached node found.
                            DlgUserNamePassword userNamePassword = new DlgUserNamePassword(currNode);
                            userNamePassword.Label.Text = "This operation requires administrative rights";
                            userNamePassword.ShowDialog(this);
                            if (userNamePassword.result == DialogResult.OK)
                            {
                                if (bsService.AuthorizeWindowsUser(userNamePassword.UserName, userNamePassword.Password))
                                {
                                    Management.Security.UpdateCredentials(userNamePassword.UserName, userNamePassword.Password);
                                }
                                else
                                    throw new Runtime.Exceptions.SecurityException("You do not have permissions to perform this operation");
                            }
                            else
                                throw new Runtime.Exceptions.SecurityException("You do not have permissions to perform this operation");
                        }

                        // A node that is not connected is not removed, so it still counts in the
                        // returned total.
                        if (!bsService.IsConnected)
                            continue;
                    }
                    catch (Runtime.Exceptions.SecurityException secError)
                    {
                        UIShell.ErrorBox(this, secError.Message);
                        ErrorLogger.WriteToLog(secError);
                        // A security failure keeps every node and returns the negated count; with
                        // no nodes left, this is 0.
                        return -_tvSelNodes.Nodes.Count;
                    }
                    catch (Exception error)
                    {
                        // Any other failure removes the node and records its error, and the loop
                        // goes on with the nodes before it.
                        RemoveFromSelectedList(i);
                        excludedNodes += currNode + " (" + error.Message + ")\n";
                        exclCount++;
                    }
                }
            }

			if (excludedNodes.Length > 0)
			{
				string nodeStr = exclCount > 1 ? "nodes " : "node ";
				UIShell.ErrorBox(this, "Following " + nodeStr + "could not be verified\n\n" + excludedNodes);
				// For example, with two nodes of which one throws, one node remains and -1 is
				// returned.
				return -_tvSelNodes.Nodes.Count;
			}

			return _tvSelNodes.Nodes.Count;
		}


		/// <summary>
		/// Asks the bridge service on each selected node whether bridgeID is already registered.
		/// Nodes where it is registered, and nodes whose check throws, are removed and listed. The
		/// result is the remaining count, negated if any node was removed.
		/// </summary>
		public int CheckBridgeAvailability(string bridgeID)
		{
            using (BusyCursor busyCursor = new BusyCursor()) //Busy cursor
            {
                int result = 0;


                string conflictingNodes = "";
                int ConflictingNodesCount = 0;

                //we have to check the availablility of the bridge on each node
                for (int i = _tvSelNodes.Nodes.Count - 1; i >= 0; i--)
                {
                    string currNode = _tvSelNodes.Nodes[i].Tag.ToString();
                    try
                    {
                        BridgeService bridgeServiceControl = new BridgeService(currNode);
                        if (bridgeServiceControl.IsBridgeRegistered(bridgeID))
                        {
                            RemoveFromSelectedList(i);
                            conflictingNodes += currNode + "\r\n";
                            ConflictingNodesCount++;
                        }
                    }
                    catch (Exception error)
                    {
                        RemoveFromSelectedList(i);
                        // Nodes that fail here are listed but not counted in
                        // ConflictingNodesCount, so the singular or plural wording reflects only
                        // the nodes where the bridge is registered.
                        conflictingNodes += currNode + " (" + error.Message + ")\r\n";
                    }
                }

                //if the bride already exsits on some nodes, report an error
                if (conflictingNodes.Length > 0)
                {
                    string tempStr1 = "'" + bridgeID + "' already exists on following node";
                    tempStr1 += ConflictingNodesCount > 1 ? "s\r\n" : "\r\n";
                    string tempStr2 = ConflictingNodesCount > 1 ? "These nodes " : "This node ";
                    UIShell.ErrorBox(this, tempStr1 + conflictingNodes + "\r\n" + tempStr2 + "can not be added.\n\n");
                    return -_tvSelNodes.Nodes.Count;
                }
                else
                {
                    result = _tvSelNodes.Nodes.Count;
                }

                return result;
            }
		}
        #endregion

		#region	/                 --- Event Handling ---           /

		private void OnLoad(object sender, System.EventArgs e)
		{
			// Skipped in the designer, where no assembly resources or network are needed.
			if (this.DesignMode) return;
			Assembly assembly = Assembly.GetExecutingAssembly();
			
			//add neihborhood
			this._txtNode.Text = System.Environment.MachineName.ToLower();
            

			// Image indexes: 0 is the neighbourhood, 1 a domain and 2 a machine; the tree nodes
			// below use these indexes.
			ImageList images = new ImageList();
			images.Images.Add(new Bitmap(assembly.GetManifestResourceStream ("Alachisoft.GardaRia.ManagerApp.res.Neigh.ico")));
			images.Images.Add(new Bitmap(assembly.GetManifestResourceStream ("Alachisoft.GardaRia.ManagerApp.res.Domain.ico")));
			images.Images.Add(new Bitmap(assembly.GetManifestResourceStream ("Alachisoft.GardaRia.ManagerApp.res.Node.ico")));
			this._tvNodes.ImageList = images;
			this._tvSelNodes.ImageList = images;

			//add server
			this._tvNodes.Nodes.Clear();
			TreeNode tn = new TreeNode("Network Neighbourhood", 0, 0);
			this._tvNodes.Nodes.Add(tn);
			// The placeholder child gives the root an expand button; expanding it calls
			// OnTreeViewExpand, which starts the scan.
			tn.Nodes.Add(new TreeNode("Please wait...", 3, 3));
            // False makes the first expand start a scan.
            IsInternal = false;
		}
        
        
        /// <summary>
        /// Resets the tree to the root and the placeholder, then restarts the existing loader or
        /// creates one on first use.
        /// </summary>
        private void StartAsyncDomainScan()
		{
			this._tvNodes.Nodes.Clear();
			TreeNode tn = new TreeNode("Network Neighbourhood", 0, 0);
			this._tvNodes.Nodes.Add(tn);
			tn.Nodes.Add(new TreeNode("Please wait...", 3, 3));
			if (loader == null)
			{
				// The loader reports each machine it finds through OnDetectNode and the end of the
				// scan through OnScanComplete.
				loader			= new DomainLoader(this, new DomainLoader.OnDetectNodeDelegate(OnDetectNode), new DomainLoader.OnScanComplete(OnScanComplete));
			}
			loader.ReStart();

		}
		
        /// <summary>
        /// Refreshes the Next, Add and Remove buttons each time the wizard shows this page.
        /// </summary>
        internal override void OnActivate()
		{	
			this.UpdateUIControls();
		}
        
        /// <summary>
        /// The first machine found removes the placeholder. A domain node is created once per
        /// domain name, and each machine goes under its domain. A non-null Tag marks a machine
        /// leaf, which selection and double-click rely on.
        /// </summary>
        private void OnDetectNode(string domain, string node)
        {
			TreeNode waitNode = TreeViewHelper.FindNode(this._tvNodes.Nodes[0].Nodes, "Please wait...");
			if (waitNode != null) waitNode.Remove();

			TreeNode tnDomain = TreeViewHelper.FindNode(this._tvNodes.Nodes[0].Nodes, domain);
			if (tnDomain == null)
			{
				tnDomain = new TreeNode(domain, 1, 1);
				this._tvNodes.Nodes[0].Nodes.Add(tnDomain);
                // Once a domain is found, later expands of the tree no longer restart the scan.
                IsInternal = true;
				this._tvNodes.Nodes[0].Expand();
			}
			
			TreeNode tnNode = new TreeNode(node, 2, 2);
			tnNode.Tag = node;
			tnDomain.Nodes.Add(tnNode);
        }
        
        /// <summary>
        /// Acts only while the placeholder is still there, that is, when no machine was detected. A
        /// null info shows "No item found", and an Exception shows the failure and clears
        /// IsInternal so the next expand rescans. Any other info adds a node with empty text.
        /// </summary>
        private void OnScanComplete(object info)
        {
            string message = "";
            TreeNode waitNode = TreeViewHelper.FindNode(this._tvNodes.Nodes[0].Nodes, "Please wait...");
			if (waitNode != null)
            {
				waitNode.Remove();
                if (info == null) message = "No item found";
                else if (info is Exception)
                {
                    UIShell.InfoBox(this, "Failed to scan netwrok neighbourhood.\nPlease try changing the security options on this page\nor specify node name/ip manually.");
                    message = "Failed to scan netwrok neighbourhood. Try changing security options.";
                    IsInternal = false;
                }
                this._tvNodes.Nodes[0].Nodes.Add(new TreeNode(message, 3, 3));
			}
        }
        
        private void UpdateUIControls()
		{
			// Next is allowed only while at least one node is selected.
			if (this._tvSelNodes.Nodes.Count > 0)
				WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
			else
				WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;


			// Add needs non-blank text. Remove depends only on the list being non-empty, and
			// OnClickRemoveNode still checks for a selection.
			this._btnAddNode.Enabled = (this._txtNode.Text.Trim().Length > 0);
			this._btnRemoveNode.Enabled = (this._tvSelNodes.Nodes.Count > 0);
		}
        private void OnNodeSelectionChange(object sender, TreeViewEventArgs e)
		{
			TreeView tvw = (TreeView)sender;
			TreeNode selNode = tvw.SelectedNode;
			// Root and domain nodes have no Tag, so selecting them leaves the text box unchanged.
			if (selNode.Tag != null)
			{
				this._txtNode.Text = selNode.Text;
			}
		}

		private void OnClickAddNode(object sender, System.EventArgs e)
		{
			// With maxNodes at 2, a third add shows the warning; -1 would remove the limit.
			if (maxNodes != -1 && _tvSelNodes.Nodes.Count >= maxNodes)
			{
				UIShell.WarningBox(this, string.Format("You can not add more than {0} nodes in a bridge.", maxNodes));
				return; 
			}


			string token = this._txtNode.Text.Trim().ToLower();
			
			//bind with vip if any
			try 
			{ 
				// The name is lowercased and resolved first; a lookup failure stops the add with
				// nothing changed.
				token = AppManager.GetBindedIP(token);
			}
			catch (Exception ex)
			{
				UIShell.ErrorBox(this, Common.RuntimeContext.CurrentContextName + " service could not be contacted on " + token + "\n\nError: " + ex.Message);
				ErrorLogger.WriteToLog(ex);
				return;
			}

			//exception shud not be handled
			if (this._selNodes.Contains(AppManager.GetBindedIP(token)))	return;
            
            //Verify if the bridge is actually available on this node
            try
            {
                // The bridge service must answer on the node before it is added; a failure stops
                // the add.
                AppManager.GetBridgeServerStatus(token);
            }
            catch(Exception ex)
            {
                UIShell.ErrorBox(this, Common.RuntimeContext.CurrentContextName + " Bridge Service could not be contacted on " + token + "\n\nError: " + ex.Message);
                ErrorLogger.WriteToLog(ex);
                return;
            }
            
			TreeNode tnNode = new TreeNode(token, 2, 2);
			tnNode.Tag = token;
			this._tvSelNodes.Nodes.Add(tnNode);
			// The first node becomes active; only its display text gets the suffix, and its Tag
			// keeps the plain token.
			if (this._tvSelNodes.Nodes.Count == 1) 
			{
				activeNode = tnNode.Tag.ToString();
				tnNode.Text += " (Active)";
			}
			this._selNodes.Add(AppManager.GetBindedIP((string)tnNode.Tag));			
			this.UpdateUIControls();
		}
		
		private void RemoveFromSelectedList(int index)
		{
			// An index past the end is ignored, which protects the loops in the two check methods.
			if (index < _tvSelNodes.Nodes.Count)
				RemoveFromSelectedList(_tvSelNodes.Nodes[index]);
		}

		/// <summary>
		/// Removes the node from both lists. If it was active, the first remaining node takes over.
		/// For example, with A (Active) and B, removing A shows "B (Active)", while removing B
		/// leaves A as it was. Removing the last node clears activeNode.
		/// </summary>
		private void RemoveFromSelectedList(TreeNode node)
		{
			string curNode = node.Tag.ToString();
			this._selNodes.Remove(curNode);
			this._tvSelNodes.Nodes.Remove(node);
			if (this._tvSelNodes.Nodes.Count > 0)
			{
				if (curNode == this.activeNode)
				{
					TreeNode nextNode = this._tvSelNodes.Nodes[0];
					this.activeNode = nextNode.Tag.ToString();
					string text = nextNode.Text;
					text += " (Active)";
					nextNode.Text = text;
				}
			}
			else if (curNode == this.activeNode) this.activeNode = String.Empty;
		}

		private void OnClickRemoveNode(object sender, System.EventArgs e)
		{
			// Needs a highlighted node; an empty list or no selection does nothing.
			if (this._tvSelNodes.Nodes.Count <= 0) return;
			if (this._tvSelNodes.SelectedNode == null) return;

			RemoveFromSelectedList(this._tvSelNodes.SelectedNode);
			this.UpdateUIControls();
			
		}
		
		#endregion

		private void OnNodeTextChanged(object sender, System.EventArgs e)
		{
			this.UpdateUIControls();
		}

		/// <summary>
		/// Only an OK from the credentials dialog restarts the domain scan with the new options.
		/// </summary>
		private void OnClickLinkSecOptions(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			using (DlgSecurityCredentials dlg = new DlgSecurityCredentials())
			{
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					StartAsyncDomainScan();
				}
			}
		}
		
		/// <summary>
		/// A double-click on a machine leaf adds it, using the text box that the AfterSelect
		/// handler has just filled.
		/// </summary>
		private void OnDblClickAvailNodes(object sender, EventArgs e)
		{
			TreeView tvw = (TreeView)sender;
			TreeNode selNode = tvw.SelectedNode;
			if (selNode != null)
			{
				if (selNode.Tag != null)
				{
					this.OnClickAddNode(sender, e);
				}
			}
		}

		/// <summary>
		/// A double-click in the selected list removes the highlighted node.
		/// </summary>
		private void OnDblClickSelNodes(object sender, EventArgs e)
		{
			this.OnClickRemoveNode(sender, e);
		}

		/// <summary>
		/// Rescans only while no domain has been found or after a failed scan.
		/// </summary>
		private void OnTreeViewExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (!IsInternal) StartAsyncDomainScan();
		}

		#region	/                 --- Data Members ---           /
		/// <summary>
		/// True once a scan has reported a domain; cleared again when a scan fails.
		/// </summary>
		private bool IsInternal						= false;
		private DomainLoader loader					= null;
		
		/// <summary>
		/// Kept alongside _tvSelNodes: each add puts an entry in both lists and each removal takes
		/// one out of both.
		/// </summary>
		private ArrayList _selNodes					= new ArrayList();
		private int maxNodes						= 2;

        private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox _txtNode;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TreeView _tvNodes;
		private System.Windows.Forms.TreeView _tvSelNodes;
		private System.Windows.Forms.Button	 _btnRemoveNode;
		private System.Windows.Forms.Button	_btnAddNode;
		private System.Windows.Forms.Label	_lblTop;
		private System.Windows.Forms.LinkLabel _lnkSecOptions;

		private string userId, password;
		private string activeNode;
		private System.ComponentModel.IContainer components = null;
		#endregion

	}
}
