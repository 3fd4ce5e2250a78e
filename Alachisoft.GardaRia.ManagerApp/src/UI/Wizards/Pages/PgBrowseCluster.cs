/*
 * Shows the caches of one node that run as clusters, so a wizard step can pick one of them.
 * DisplayClusters asks the node's cache service for its caches, retrying once with prompted
 * credentials on a security error. It keeps only clustered caches that have cluster settings and
 * adds a row for each with its topology and an icon that shows whether it runs. Each row's Tag
 * holds its config, which CacheSettings returns for the selected row. The selection handlers turn
 * the wizard's Next button on only while a row with a config is selected.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	/// <summary>
	/// Wizard page that lists the clustered caches of a node.
	/// </summary>
    internal class PgBrowseCluster : Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardPageBase
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label _lblClstrs;
		private System.Windows.Forms.ListView _lvClusters;
		private System.Windows.Forms.ColumnHeader hdrName;
		private System.Windows.Forms.ColumnHeader hdrType;
		private System.Windows.Forms.ColumnHeader hdrChannel;
		private System.Windows.Forms.LinkLabel _lnkRefresh;
		private bool _isBridgeTarget = false;
		/// <summary>
		/// Node last passed to DisplayClusters, kept so the Refresh link can reload the same node.
		/// </summary>
		private string _nodeName;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PgBrowseCluster(bool isBridgeTarget)
		{
			_isBridgeTarget = isBridgeTarget;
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this._lnkRefresh = new System.Windows.Forms.LinkLabel();
			this._lvClusters = new System.Windows.Forms.ListView();
			this.hdrName = new System.Windows.Forms.ColumnHeader();
			this.hdrType = new System.Windows.Forms.ColumnHeader();
			this.hdrChannel = new System.Windows.Forms.ColumnHeader();
			this._lblClstrs = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._lnkRefresh);
			this.panel1.Controls.Add(this._lvClusters);
			this.panel1.Controls.Add(this._lblClstrs);
			this.panel1.Location = new System.Drawing.Point(16, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(442, 240);
			this.panel1.TabIndex = 0;
			// 
			// _lnkRefresh
			// 
			this._lnkRefresh.Location = new System.Drawing.Point(392, 8);
			this._lnkRefresh.Name = "_lnkRefresh";
			this._lnkRefresh.Size = new System.Drawing.Size(48, 16);
			this._lnkRefresh.TabIndex = 2;
			this._lnkRefresh.TabStop = true;
			this._lnkRefresh.Text = "Refresh";
			this._lnkRefresh.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnClickLinkRefresh);
			// 
			// _lvClusters
			// 
			this._lvClusters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.hdrName,
																						  this.hdrType,
																						  this.hdrChannel});
			this._lvClusters.FullRowSelect = true;
			this._lvClusters.HideSelection = false;
			this._lvClusters.Location = new System.Drawing.Point(8, 24);
			this._lvClusters.MultiSelect = false;
			this._lvClusters.Name = "_lvClusters";
			this._lvClusters.Size = new System.Drawing.Size(426, 208);
			this._lvClusters.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this._lvClusters.TabIndex = 1;
            this._lvClusters.LabelWrap = false;
			this._lvClusters.UseCompatibleStateImageBehavior = false;
			this._lvClusters.View = System.Windows.Forms.View.Details;
			this._lvClusters.SelectedIndexChanged += new System.EventHandler(this.OnSelIndexChange);
			this._lvClusters.DoubleClick += new System.EventHandler(this.OnDblClickLvClusters);
			// 
			// hdrName
			// 
			this.hdrName.Text = "Name";
			this.hdrName.Width = 225;
			// 
			// hdrType
			// 
			this.hdrType.Text = "Scheme";
			this.hdrType.Width = 124;
			// 
			// hdrChannel
			// 
			this.hdrChannel.Text = "Channel";
			this.hdrChannel.Width = 73;
			// 
			// _lblClstrs
			// 
			this._lblClstrs.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblClstrs.Location = new System.Drawing.Point(8, 8);
			this._lblClstrs.Name = "_lblClstrs";
			this._lblClstrs.Size = new System.Drawing.Size(271, 16);
			this._lblClstrs.TabIndex = 0;
			this._lblClstrs.Text = "Select a clustered cache from the list below.";
			// 
			// PgBrowseCluster
			// 
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "PgBrowseCluster";
			this.Size = new System.Drawing.Size(1011, 571);
			this.Load += new System.EventHandler(this.OnLoad);
			this.Enter += new System.EventHandler(this.PgBrowseCluster_Enter);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Gives the Tag of the selected row, of which there is at most one since MultiSelect is
		/// off; null when nothing is selected or when the placeholder row, which has no Tag, is
		/// selected.
		/// </summary>
		public Config.Dom.CacheServerConfig CacheSettings
		{
			get
			{
				if(_lvClusters.SelectedItems.Count > 0)
					return _lvClusters.SelectedItems[0].Tag as GardaRia.Config.Dom.CacheServerConfig;
				else
					return null;
			}
		}

		public void DisplayClusters(string node)
		{
			// Next is turned off before the list is cleared, since any prior selection goes with
			// it; OnSelIndexChange turns it on again once a real row is picked.
			this.WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;
			_nodeName = node;
			_lvClusters.Items.Clear();
			_lvClusters.Refresh();

			// Stays null if the service call fails or the credential prompt is cancelled, which
			// skips the loop and leads to the placeholder row.
			Hashtable cacheList = null;
			GardaRiaService gardaria = null;
    
			try
			{
				using(BusyCursor cur = new BusyCursor())
				{
                    // If this constructor throws, gardaria and cacheList stay null and control
                    // goes to the outer catch, so the loop that uses gardaria does not run.
                    gardaria = new GardaRiaService(_nodeName);			
					try
					{
						cacheList = gardaria.GetServerCaches();
					}
					catch(Runtime.Exceptions.SecurityException sec)
					{
						// On a security error the user is asked for credentials; OK retries the
						// call with them and saves them for later calls, while cancel rethrows to
						// the outer catch. A failure on the retry also lands there.
						DlgUserNamePassword cred = new DlgUserNamePassword(_nodeName);
						cred.Label.Text = "This operation requires administrative rights";
						cred.ShowDialog(this);
						if(cred.result == DialogResult.OK)
						{
							cacheList = gardaria.GetServerCaches(cred.UserName,cred.Password);
							Security.UpdateCredentials(cred.UserName,cred.Password);
							gardaria.RefreshCredentials();
						}
						else
							throw sec;
					}
				}
			}
			catch(Exception e)
			{
				// The error is shown and logged, but the method goes on so the list still gets its
				// placeholder row.
				UIShell.ErrorBox(Parent, "Failed to fetch cluster information from " + _nodeName + "\n\n" + "Error: " + e.Message);
				ErrorLogger.WriteToLog(e);
			}
			
			if(cacheList != null)
			{
				IDictionaryEnumerator ide = cacheList.GetEnumerator();

				//Iterating over each cache
				while(ide.MoveNext())
				{
					// Each cache has its own try, so one that fails, for example in
					// FetchCacheSettings, is left out quietly and the rest are still listed.
					try
					{
						string cacheName = ide.Key as string;
						GardaRia.Config.Dom.CacheServerConfig cacheServerConfig = ide.Value as GardaRia.Config.Dom.CacheServerConfig;
						if(cacheServerConfig != null)
						{
							// Stays 0 for a topology that no case below matches.
							int icon = 0;
							//Get fresh cache settings
							cacheServerConfig = gardaria.FetchCacheSettings(cacheName, cacheServerConfig, true); 

							//Check to see if its a clustered cache
							if(cacheServerConfig.CacheType.ToLower().CompareTo("clustered-cache") == 0)
							{
								if(cacheServerConfig.Cluster != null)
								{
									string topology = cacheServerConfig.Cluster.Topology;
									// Indices match the order OnLoad adds images: each topology
									// has a running/stopped pair, 0 to 7 in the GARDARIA context
									// and 8 to 15 otherwise. For example, a running
									// partitioned-server in GARDARIA gets 0 (part.ico), and a
									// stopped one elsewhere gets 9.
									switch(topology)
									{
										case "replicated-server":
											if (Common.RuntimeContext.CurrentContext != Common.RtContextValue.GARDARIA)//JavaChanges
											{
												icon = cacheServerConfig.IsRunning ? 10 : 11;
											}
											else
											{
												icon = cacheServerConfig.IsRunning ? 2 : 3;
											}
											break;

										case "partitioned-server":
											if (Common.RuntimeContext.CurrentContext != Common.RtContextValue.GARDARIA)//JavaChanges
											{
												icon = cacheServerConfig.IsRunning ? 8 : 9;
											}
											else
											{
												icon = cacheServerConfig.IsRunning ? 0 : 1;
											}
											break;

                                        case "partitioned-replicas-server":
                                            if (Common.RuntimeContext.CurrentContext != Common.RtContextValue.GARDARIA)//JavaChanges
                                            {
                                                icon = cacheServerConfig.IsRunning ? 12 : 13;
                                            }
                                            else
                                            {
                                                icon = cacheServerConfig.IsRunning ? 4 : 5;
                                            }
                                            break;

										case "mirror-server":
											if (Common.RuntimeContext.CurrentContext != Common.RtContextValue.GARDARIA)//JavaChanges
											{
												icon = cacheServerConfig.IsRunning ? 14 : 15;
											}
											else
											{
												icon = cacheServerConfig.IsRunning ? 6 : 7;
											}
											break;
									}
                                
									ListViewItem item = new ListViewItem(cacheName, icon);
									item.SubItems.Add(topology);
									// The Channel column always shows "TCP" whatever the config
									// holds.
									item.SubItems.Add("TCP");
									// CacheSettings reads this Tag back when the row is selected.
									item.Tag = cacheServerConfig;
									_lvClusters.Items.Add(item);
								}
							}
						}
					}
					catch(Exception)
					{
					}
				}
			}
            
			// The placeholder is added only when no cache list came back or it was empty; if the
			// node has caches but none are clustered, the list is left empty with no message.
			if(cacheList == null || cacheList.Count < 1)
				_lvClusters.Items.Add(new ListViewItem("Could not find any cluster on " + _nodeName));
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			// In the designer there is no wizard parent or resources to load, so the handler stops
			// here.
			if(DesignMode)
				return;

 
			System.Reflection.Assembly assembly;
			assembly = System.Reflection.Assembly.GetExecutingAssembly();

			// The order of these Add calls sets the indices DisplayClusters uses; inserting or
			// moving one shifts every icon after it.
			ImageList imgList = new ImageList();
			imgList.TransparentColor = Color.Transparent;
			imgList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.part.ico")));
			imgList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.part-dis.ico")));
			imgList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.repl.ico")));
			imgList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.repl-dis.ico")));
			imgList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.por.ico")));
			imgList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.por-disconnected.ico")));
            imgList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.mirror.ico")));
            imgList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.mirror-disconnected.ico")));

            imgList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.jvcache-part-dis.ico")));
            imgList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.jvcache-part-un.ico")));
            imgList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.jvcache-repl.ico")));
            imgList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.jvcache-repl-dis.ico")));
            imgList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.jvcache-por.ico")));
            imgList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.jvcache-por-unavailable.ico")));
            imgList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.jvcache-mirror.ico")));
            imgList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.jvcache-mirror-unavailable.ico")));
           
			_lvClusters.SmallImageList = imgList;


			// Sets Next from whatever is selected when the page loads, so a page loaded with a
			// selected cache can move on at once.
			if(this.CacheSettings != null)
				this.WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
			else
				this.WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;
				
		}

		/// <summary>
		/// Keeps Next in step with the selection: a real cache row turns it on, and no selection or
		/// the placeholder turns it off.
		/// </summary>
		private void OnSelIndexChange(object sender, System.EventArgs e)
		{
			if(this.CacheSettings != null)
				this.WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
			else
				this.WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;
		}

		private void OnClickLinkRefresh(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Runs the full fetch again for the stored node, including any credential prompt, and
			// clears the current selection.
			DisplayClusters(_nodeName);
		}

		private void OnDblClickLvClusters(object sender, System.EventArgs e)
		{
			// Double-clicking a row moves to the next page only when the row carries a cache
			// config.
			if(this.CacheSettings != null)
				this.WizardPageParent.DoNext();
		}

		private void PgBrowseCluster_Enter(object sender, System.EventArgs e)
		{
			// Turning Scrollable off and back on each time the page is entered makes the list redo
			// its scroll bar state; the property ends as true either way.
			_lvClusters.Scrollable = false;
			_lvClusters.Scrollable = true;
		}
	}
}
