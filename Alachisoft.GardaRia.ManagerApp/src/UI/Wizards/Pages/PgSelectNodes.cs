/*
 * Lets the user build the set of server nodes for a clustered cache. The user can type a name, or
 * pick one from a tree that a background network scan fills. Adding a node resolves its name to a
 * bound IP and checks that the server responds. The node then goes into both the selected-nodes
 * tree (IP in its Tag) and _selNodes, and the two must stay in step. Under the "mirror-server"
 * topology at most two nodes are allowed, and the first one is marked active. Two public checks
 * walk the selection, drop nodes that fail, and return the negated remaining count when an error
 * was reported.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Reflection;

using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.Runtime.Exceptions;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using Alachisoft.GardaRia.Common;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	/// <summary>
	/// Getting input clustered nodes.
	/// </summary>
	internal class PgSelectNodes : WizardPageBase
	{
		System.Windows.Forms.Panel panel1;
		System.Windows.Forms.TextBox _txtNode;
		System.Windows.Forms.Label label4;
		System.Windows.Forms.TreeView _tvNodes;
		private System.Windows.Forms.TreeView _tvSelNodes;
		private System.Windows.Forms.Button _btnRemoveNode;
		private System.Windows.Forms.Button _btnAddNode;
		private System.Windows.Forms.Label _lblTop;
        private System.Windows.Forms.LinkLabel _lnkSecOptions;
		/// <summary>
		/// IP strings of the selected nodes, matching the Tags of _tvSelNodes; NodeNames hands out
		/// this same list.
		/// </summary>
		private ArrayList _selNodes = new ArrayList();
        /// <summary>
        /// Names placed into the selection when the page loads; the first entry also seeds the text
        /// box. The second constructor keeps the caller's list reference.
        /// </summary>
        private ArrayList _nodesInCache = new ArrayList();
		private string userId;
		private string password;
		/// <summary>
		/// -1 means no limit; the Topology setter sets it to 2 for "mirror-server".
		/// </summary>
		private int maxNodes;
		private string topology;
		/// <summary>
		/// IP of the node shown with " (Active)" in mirror-server topology; empty when there is
		/// none.
		/// </summary>
		private string activeNode;

        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Set to true once a scan has added a domain; while false, expanding the available-nodes
		/// tree starts a new scan.
		/// </summary>
		bool IsInternal = false;
		/// <summary>
		/// Created on the first scan and reused by later restarts; stopped in Dispose.
		/// </summary>
		DomainLoader loader = null;
        string _descriptionText = "Select nodes that participate in the clustered cache. You can specify a node name or select one from the list of available nodes.";
        int _allowedNodes = -1;

        public PgSelectNodes(int allowedNodes)
		{
            userId = System.Configuration.ConfigurationSettings.AppSettings["user-id"];
            password = System.Configuration.ConfigurationSettings.AppSettings["password"];
			maxNodes = -1;
			topology = string.Empty;
			activeNode = string.Empty;
            _allowedNodes = allowedNodes;
			InitializeComponent();
		}
        public PgSelectNodes(int allowedNodes, ArrayList nodes)
        {
            userId = System.Configuration.ConfigurationSettings.AppSettings["user-id"];
            password = System.Configuration.ConfigurationSettings.AppSettings["password"];
            maxNodes = -1;
            topology = string.Empty;
            activeNode = string.Empty;
            _allowedNodes = allowedNodes;
            _nodesInCache = nodes;
            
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

				// Stops the background scan before the page's controls are released.
				if(loader != null)
				{
					loader.Stop();
					loader = null;
				}
			}
			base.Dispose( disposing );
		}

		#region Designer Code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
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
            this._lnkSecOptions.TabIndex = 22;
            this._lnkSecOptions.TabStop = true;
            this._lnkSecOptions.Text = "Change Security Options";
            this._lnkSecOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnClickLinkSecOptions);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this._tvSelNodes.TabIndex = 16;
            this._tvSelNodes.DoubleClick += new System.EventHandler(this.OnDblClickSelNodes);
            // 
            // _btnRemoveNode
            // 
            this._btnRemoveNode.Enabled = false;
            this._btnRemoveNode.Location = new System.Drawing.Point(209, 136);
            this._btnRemoveNode.Name = "_btnRemoveNode";
            this._btnRemoveNode.Size = new System.Drawing.Size(24, 24);
            this._btnRemoveNode.TabIndex = 17;
            this._btnRemoveNode.Text = "<";
            this._btnRemoveNode.Click += new System.EventHandler(this.OnClickRemoveNode);
            // 
            // _btnAddNode
            // 
            this._btnAddNode.Enabled = false;
            this._btnAddNode.Location = new System.Drawing.Point(209, 104);
            this._btnAddNode.Name = "_btnAddNode";
            this._btnAddNode.Size = new System.Drawing.Size(24, 24);
            this._btnAddNode.TabIndex = 15;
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
            this._lblTop.Location = new System.Drawing.Point(7, -2);
            this._lblTop.Name = "_lblTop";
            this._lblTop.Size = new System.Drawing.Size(434, 27);
            this._lblTop.TabIndex = 10;
            // 
            // PgSelectNodes
            // 
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PgSelectNodes";
            this.Size = new System.Drawing.Size(1011, 571);
            this.Load += new System.EventHandler(this.OnLoad);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		#region -- Utility methods --

		/// <summary>
		/// Returns the live list, so callers see later additions and removals.
		/// </summary>
		public ArrayList NodeNames
		{
			get { return _selNodes; }
		}
		
		public string Topology
		{
			get { return topology; }
			// A new topology discards the current selection, because the node limit and the active
			// marker depend on it. Assigning the same value keeps the selection.
			set
			{
				if( topology != value )
				{
					// Clear the Selected nodes
					_selNodes.Clear();
					activeNode = string.Empty;
					_tvSelNodes.Nodes.Clear();

					topology = value;

					// For example, "mirror-server" gives maxNodes = 2, so a third add is refused
					// in OnClickAddNode. Any other value removes the limit.
					if( topology == "mirror-server" ) maxNodes = 2;
					else maxNodes = -1;
				}
			}
		}

		public string DescriptionText
		{
			get { return _descriptionText; }
			set { _descriptionText = value; }
		}
		
		/// <summary>
		/// Empty unless the topology is mirror-server and at least one node is selected.
		/// </summary>
		public string ActiveNode
		{
			get { return activeNode; }
		}
        
		/// <summary>
		/// Connects to each selected node, rejects client-only editions and makes sure the user is
		/// authorized. It walks backwards so that removing index i does not shift the nodes still
		/// to visit. A security failure aborts at once and returns the negated count without
		/// removing anything. A client installation is removed and reported, but does not make the
		/// result negative. Any other error removes the node and is gathered into one message. For
		/// example, with 3 nodes and one unreachable, 2 remain and -2 is returned; with no nodes
		/// left the result is 0 either way.
		/// </summary>
		public int VerifyNodeAvailability()
		{
			ServiceControl.GardaRiaService svcCon = null;
			Management.Management.ServerLicenseInfo licInfo = null;
			string errSb = "";
			int errNodes = 0;

			using( BusyCursor bc = new BusyCursor() )
			{
				// remove service connection is not made, and where authorization issue is there.
				for(int i = _tvSelNodes.Nodes.Count - 1; i >= 0; i--)
				{
					string node = _tvSelNodes.Nodes[i].Tag.ToString();

					try
					{
						svcCon = new ServiceControl.GardaRiaService( node );
						licInfo = svcCon.GetServerLicenseInfo();

						// A match on any of the four edition markers anywhere in the edition ID
						// counts as a client installation.
						if (licInfo._editionID.IndexOf("NC-CNT", 0)>= 0  || licInfo._editionID.IndexOf("NC-PCNT", 0)>= 0 ||licInfo._editionID.IndexOf("JVC-CNT", 0)>= 0 ||licInfo._editionID.IndexOf("JVC-PCNT", 0)>=0)
						{
							throw new InvalidOperationException("You cannot create a clustered cache on Client Installation [" + node + "]");
						}


						// Check for user authenticity. We will need to pass administrative information to
						// the service for performing the next operation.
						if( !svcCon.Authorize() )
						{
							// get the username and password
							DlgUserNamePassword dlg = new DlgUserNamePassword(node);
							dlg.Label.Text = "This operation requires administrative rights";
							dlg.ShowDialog(this);
							
							if(dlg.result == DialogResult.OK)
							{
								// Credentials that pass are applied through Management.Security
								// for later operations, not only for this node.
								if( svcCon.AuthorizeWindowsUser(dlg.UserName, dlg.Password) )
								{
									// apply authorization
									Management.Security.UserName = dlg.UserName;
									Management.Security.Passwd = dlg.Password;
									Management.Security.Apply();
								}
								else
								{
									throw new GardaRia.Runtime.Exceptions.SecurityException("You do not have permissions to perform this operation");
								}
							}
							else
							{
								throw new GardaRia.Runtime.Exceptions.SecurityException("You do not have permissions to perform this operation");
							}
						}

						if( svcCon.IsConnected ) // there is nothing to do
							continue;

					}
					catch( GardaRia.Runtime.Exceptions.SecurityException ex )
					{
						UIShell.ErrorBox(this, ex.Message);
						ErrorLogger.WriteToLog(ex);

						// Nodes are left in place here, so the user can retry after fixing
						// permissions.
						return -_tvSelNodes.Nodes.Count;
					}
					catch( InvalidOperationException iex )
					{
						RemoveFromSelectedList(i);

						UIShell.ErrorBox(this, iex.Message);
						ErrorLogger.WriteToLog(iex);
					}
					catch( Exception ex )
					{
						RemoveFromSelectedList(i);

						errSb += node + " (" + ex.Message + ")\n";
						errNodes++;

						ErrorLogger.WriteToLog(ex);
					}
				}
			}
			if( errSb.Length > 0 )
			{
				string nodeStr = errNodes > 1 ? "nodes " : "node ";
				UIShell.ErrorBox(this, "Following " + nodeStr + "could not be verified\n\n" + errSb);
				return -_tvSelNodes.Nodes.Count;
			}
			return _tvSelNodes.Nodes.Count;
		}

		/// <summary>
		/// Removes every selected node on which clusterID is already registered, or which could not
		/// be queried. Only registered nodes count toward errNodes, so the singular or plural
		/// wording reflects those alone. For example, if the cache exists on two of three nodes,
		/// one remains and -1 is returned. It returns the positive count when nothing was removed.
		/// </summary>
		public int CheckClusterAvailability(string clusterID)
		{
			string errSb = "";
			int errNodes = 0;

			using( BusyCursor bc = new BusyCursor() )
			{
				// remove service connection is not made, and where authorization issue is there.
				for(int i = _tvSelNodes.Nodes.Count - 1; i >= 0; i--)
				{
					string node = _tvSelNodes.Nodes[i].Tag.ToString();

					try
					{
						ServiceControl.GardaRiaService svcCon = new ServiceControl.GardaRiaService( node );
						
						if(svcCon.IsCacheRegistered(clusterID))
						{
							RemoveFromSelectedList(i);
                            // Entries use CRLF endings so that they line up with the rest of the
                            // message built below.
                            errSb = errSb + node + "\r\n";
							errNodes++;
						}
					}
					catch( Exception ex )
					{
						RemoveFromSelectedList(i);
                        errSb = errSb + node + " (" + ex.Message + ")\r\n";
					}
				}
			}
			if( errSb.Length > 0 )
			{
                string cache = "'" + clusterID + "' already exists on following node";
                cache += errNodes > 1 ? "s\r\n" : "\r\n";

                string nodesStr = errNodes > 1 ? "These nodes " : "This node ";
                UIShell.ErrorBox(this, cache + errSb + "\r\n" + nodesStr + "can not be added.\n\n");
                return -_tvSelNodes.Nodes.Count;
			}
			return _tvSelNodes.Nodes.Count;
		}


		#endregion

		#region Event Handlers
		private void OnLoad(object sender, System.EventArgs e)
		{
			// Skips runtime setup inside the designer, where resources and the wizard parent are
			// unavailable.
			if (this.DesignMode) return;
			_lblTop.Text = _descriptionText;
			Assembly assemb = Assembly.GetExecutingAssembly();
			// A preloaded node name takes priority; otherwise the local machine name is suggested.
			if (_nodesInCache.Count > 0)
                _txtNode.Text = _nodesInCache[0].ToString().ToLower();
            else 
                _txtNode.Text = Environment.MachineName.ToLower();
    

			// Image indices used below: 0 for the neighbourhood root, 1 for domains, 2 for
			// machines.
			ImageList list = new ImageList();
			list.Images.Add(new Bitmap(assemb.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Neigh.ico")));
			list.Images.Add(new Bitmap(assemb.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Domain.ico")));
			list.Images.Add(new Bitmap(assemb.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Node.ico")));

			_tvNodes.ImageList = list;
			_tvSelNodes.ImageList = list;
			
			_tvNodes.Nodes.Clear();
			TreeNode root = new TreeNode("Network Neighbourhood", 0, 0);
			_tvNodes.Nodes.Add(root);
			// The placeholder child gives the root an expand button; expanding it triggers the
			// first scan through OnTreeViewExpand.
			root.Nodes.Add( new TreeNode("Please wait...", 3, 3) );

			IsInternal = false;
			
            if (_nodesInCache.Count > 0)
                addNodesToList();
      }

        /// <summary>
        /// Runs the same steps as OnClickAddNode for each preloaded name. The first name that
        /// cannot be resolved or reached shows one error and stops the loop, keeping nodes already
        /// added. Names resolving to an IP already selected are skipped.
        /// </summary>
        private void addNodesToList()
        {
            { 
                for (int i = 0; i < _nodesInCache.Count; i++)
                {
                        string name = _nodesInCache[i].ToString().Trim().ToLower();
                        string ipAdd = "";
                        try
                        {
                            ipAdd = AppManager.GetBindedIP(name);
                        }
                        catch (Exception ex)
                        {

                            UIShell.ErrorBox(this, Common.RuntimeContext.CurrentContextName + " service could not be contacted on " + name + "\n\nError: " + ex.ToString());
                            ErrorLogger.WriteToLog(ex);
                            return;

                        }
                        if (_selNodes.Contains(ipAdd))
                            continue;
                        try
                        {
                            AppManager.GetServerStatus(ipAdd);
                        }
                        catch (Exception ex)
                        {
                            UIShell.ErrorBox(this, Common.RuntimeContext.CurrentContextName + " service could not be contacted on " + name + "\n\nError: " + ex.Message);
                            ErrorLogger.WriteToLog(ex);
                            return;
                        }
                        TreeNode node;

                        IPAddress ipAd;
                        // A node typed as an IP is shown as is; a host name gets its resolved IP
                        // appended in brackets.
                        if (IPAddress.TryParse(name, out ipAd))
                            node = new TreeNode(name, 2, 2);
                        else
                            node = new TreeNode(name + " [" + ipAdd + "]", 2, 2);

                        node.Tag = ipAdd;
                        _tvSelNodes.Nodes.Add(node);

                        // The first node selected in a mirror-server setup becomes the active one.
                        if (Topology == "mirror-server")
                        {
                            if (_tvSelNodes.Nodes.Count == 1)
                            {
                                // Select node as an active node
                                activeNode = node.Tag.ToString();
                                node.Text += " (Active)";
                            }
                        }

                        _selNodes.Add(node.Tag);

                        UpdateUIControls();
                    
                }
            }

        
        }

		/// <summary>
		/// Resets the tree to the placeholder state and restarts the single loader instance, so
		/// repeated scans reuse it.
		/// </summary>
		private void StartAsyncDomainScan()
		{
			_tvNodes.Nodes.Clear();
			TreeNode root = new TreeNode("Network Neighbourhood", 0, 0);
			_tvNodes.Nodes.Add(root);
			root.Nodes.Add( new TreeNode("Please wait...", 3, 3) );

			if (loader == null)
			{
				loader = new DomainLoader(this, new DomainLoader.OnDetectNodeDelegate(OnDetectNode), new DomainLoader.OnScanComplete(OnScanComplete));
			}
			loader.ReStart();
		}
	
		// Called when this panel gets activated
		internal override void OnActivate()
		{
			// Refreshes the Next button and the add and remove buttons whenever the page is shown.
			UpdateUIControls();
		}

		/// <summary>
		/// Receives each machine the scan finds. The first hit removes the placeholder. Machines
		/// are grouped under their domain, whose node is created on first sight and which sets
		/// IsInternal. The Tag holds the machine name, which is what lets selection and
		/// double-click treat it as a pickable node.
		/// </summary>
		void OnDetectNode(string domain, string node)
		{
			TreeNode dummyNode = TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, "Please wait...");
			if (dummyNode != null) dummyNode.Remove();
			
			TreeNode domainNode = TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, domain);

			if (domainNode== null)
			{
				domainNode = new TreeNode(domain, 1, 1);
				_tvNodes.Nodes[0].Nodes.Add(domainNode);
				IsInternal = true;
				_tvNodes.Nodes[0].Expand();
			}

			TreeNode nodeNode = new TreeNode(node, 2, 2);
			nodeNode.Tag = node;

			domainNode.Nodes.Add( nodeNode );
		}

		/// <summary>
		/// A placeholder still present at the end means nothing was detected, so it is replaced by
		/// a status line. When info is an exception, IsInternal is cleared so that the next expand
		/// scans again.
		/// </summary>
		void OnScanComplete(object info)
		{
			string errMsg = "";
			TreeNode dummyNode = TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, "Please wait...");
			if (dummyNode != null) 
			{
				dummyNode.Remove();
				if (info == null) errMsg = "No item found";
				else if (info is System.Exception)
				{
					UIShell.InfoBox(this, "Failed to scan network neighbourhood.\nPlease try changing the security options on this page\nor specify node name/ip manually.");
					errMsg  = "Failed to scan netwrok neighbourhood. Try changing security options.";
					IsInternal = false;
				}
				_tvNodes.Nodes[0].Nodes.Add(new TreeNode(errMsg, 3, 3));
			}
		}

		private void UpdateUIControls()
		{
			// Next is allowed only while at least one node is selected.
			if( _tvSelNodes.Nodes.Count > 0 ) WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
			else WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;

			// Remove is enabled whenever the selection is non-empty, even with nothing
			// highlighted; OnClickRemoveNode then does nothing.
			_btnAddNode.Enabled = _txtNode.Text.Trim().Length > 0;
			_btnRemoveNode.Enabled = _tvSelNodes.Nodes.Count > 0;
		}

		private void OnNodeSelectionChange(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			TreeView tv = (TreeView)sender;
			TreeNode tn = tv.SelectedNode;
			// The root, domain and status nodes have no Tag, so only machine nodes copy their name
			// into the text box.
			if( tn.Tag != null ) 
			{
				// add selected node
				_txtNode.Text = tn.Text;
			}
		}

		private void OnClickAddNode(object sender, System.EventArgs e)
		{
			// Validations
			if( maxNodes != -1 && _tvSelNodes.Nodes.Count >= maxNodes )
			{
				UIShell.WarningBox(this, string.Format("You can not add more than {0} nodes in selected cluster type.", maxNodes));
				return;
			}

			string name = _txtNode.Text.Trim().ToLower();
			string ipAdd = "";
			try
			{
				ipAdd = AppManager.GetBindedIP(name);
			}
			catch (Exception ex)
			{
				
				UIShell.ErrorBox(this,Common.RuntimeContext.CurrentContextName + " service could not be contacted on " + name + "\n\nError: " + ex.Message);
				ErrorLogger.WriteToLog(ex);
				return;
			
			}
			// Selecting the same server again under another name resolves to the same IP and is
			// silently ignored.
			if (_selNodes.Contains(ipAdd))
				return;
			try
			{
				// Only the success of this call matters; its result is discarded, and a failure
				// blocks the add.
				AppManager.GetServerStatus(ipAdd);
			}
			catch (Exception ex)
			{
				UIShell.ErrorBox(this, Common.RuntimeContext.CurrentContextName + " service could not be contacted on " + name + "\n\nError: " + ex.Message);
				ErrorLogger.WriteToLog(ex);
				return;
			}
			TreeNode node;

			IPAddress ipAd;
			if (IPAddress.TryParse(name, out ipAd))
				node = new TreeNode(name, 2, 2);
			else
				node = new TreeNode(name + " [" + ipAdd + "]", 2, 2);
			
			node.Tag = ipAdd;
			_tvSelNodes.Nodes.Add(node);

			if( Topology == "mirror-server" )
			{
				if( _tvSelNodes.Nodes.Count == 1 )
				{
					// Select node as an active node
					activeNode = node.Tag.ToString();
					node.Text += " (Active)";
				}
			}
			
			_selNodes.Add(node.Tag);
			
			UpdateUIControls();
		}

		private void RemoveFromSelectedList(int index)
		{
			// Out-of-range indices are ignored.
			if( index < _tvSelNodes.Nodes.Count ) 
				RemoveFromSelectedList(_tvSelNodes.Nodes[index]);
		}
		/// <summary>
		/// Removes the node from both the tree and _selNodes by its IP Tag. In mirror-server
		/// topology, removing the active node promotes the first remaining node. For example,
		/// removing active A from [A, B] makes B active; removing the last node clears activeNode.
		/// </summary>
		private void RemoveFromSelectedList(TreeNode node)
		{
			string name = node.Tag.ToString();
			_selNodes.Remove(name);			
			_tvSelNodes.Nodes.Remove(node);

			if( Topology == "mirror-server" )
			{
				if( _tvSelNodes.Nodes.Count > 0 )
				{
					if( name == activeNode )
					{
						// select new active node
						TreeNode tn = _tvSelNodes.Nodes[0];
						activeNode = tn.Tag.ToString();
						string txt = tn.Text;
						txt += " (Active)";
						tn.Text = txt;
					}
				}
				else if( name == activeNode )
					activeNode = string.Empty;
			}
		}

 		private void OnClickRemoveNode(object sender, System.EventArgs e)
		{
			// Works only on the highlighted node in the selected tree.
			if( _tvSelNodes.Nodes.Count <= 0 ) return;
			if( _tvSelNodes.SelectedNode == null ) return;
			
			RemoveFromSelectedList(_tvSelNodes.SelectedNode);
			UpdateUIControls();
		}

		private void OnNodeTextChanged(object sender, System.EventArgs e)
		{
			UpdateUIControls();
		}

        private void OnClickLinkSecOptions(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            using( DlgSecurityCredentials dlg = new DlgSecurityCredentials() )
            {
                // The scan restarts only when the dialog is confirmed, so it can run with the
                // newly chosen credentials.
                if( dlg.ShowDialog(this) == DialogResult.OK )
                {
					StartAsyncDomainScan();
                }
            }
        }

		private void OnDblClickAvailNodes(object sender, System.EventArgs e)
		{
			// add selected node by double click
			TreeView tv = (TreeView)sender;
			TreeNode tn = tv.SelectedNode;
			// OnNodeSelectionChange has already copied the machine name into the text box, so the
			// add uses that name.
			if( tn != null && tn.Tag != null ) 
			{
				OnClickAddNode(sender, e);
			}
		}

		private void OnDblClickSelNodes(object sender, System.EventArgs e)
		{
			// Double-clicking a selected node removes it, using the same checks as the remove
			// button.
			OnClickRemoveNode(sender, e);
		}

		private void OnTreeViewExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Any expansion while no domain has been found restarts the scan; once domains appear,
			// expanding only browses them.
			if (!IsInternal)
				StartAsyncDomainScan();
		}
		#endregion
	}
}
