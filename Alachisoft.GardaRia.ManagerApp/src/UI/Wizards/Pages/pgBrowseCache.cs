/*
 * Lists the caches on one server node in a wizard page and lets the user pick one. DisplayCaches
 * asks the node for its cache table, fetches each cache's settings and adds one row per
 * local-cache or client-cache entry, with the settings stored in the row's Tag. CacheSettings
 * reads the Tag of the selected row, and the Next button is turned on only while that yields
 * settings. Refresh reruns the listing for the stored node name, so DisplayCaches must run before
 * it. A double click moves the wizard forward.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	internal class PgBrowseCache : WizardPageBase
	{
		private System.Windows.Forms.Panel	 panel1;
		private System.Windows.Forms.Label   _lblCaches;
		private System.Windows.Forms.ColumnHeader hdrName;
		private System.Windows.Forms.ColumnHeader hdrType;
		private System.Windows.Forms.ListView _lvCaches;
		private System.Windows.Forms.LinkLabel _lnkRefresh;
		/// <summary>
		/// Node last passed to DisplayCaches; the Refresh link lists this node again.
		/// </summary>
		private string _nodeName;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public PgBrowseCache()
		{
			InitializeComponent();		
		}

		/// <summary>
		/// Releases the resources used by the form.
		/// </summary>
		/// <param name="disposing">true if resources should be disposed of.</param>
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
		/// This method is called automatically to initialize the form's controls.
		/// It contains a Windows Form Designer generated code and
		/// must be left unmodified.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this._lvCaches = new System.Windows.Forms.ListView();
            this.hdrName = new System.Windows.Forms.ColumnHeader();
            this.hdrType = new System.Windows.Forms.ColumnHeader();
            this._lnkRefresh = new System.Windows.Forms.LinkLabel();
            this._lblCaches = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._lvCaches);
            this.panel1.Controls.Add(this._lnkRefresh);
            this.panel1.Controls.Add(this._lblCaches);
            this.panel1.Location = new System.Drawing.Point(16, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(442, 240);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // _lvCaches
            // 
            this._lvCaches.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.hdrName,
            this.hdrType});
            this._lvCaches.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lvCaches.FullRowSelect = true;
            this._lvCaches.HideSelection = false;
            this._lvCaches.LabelWrap = false;
            this._lvCaches.Location = new System.Drawing.Point(8, 24);
            this._lvCaches.MultiSelect = false;
            this._lvCaches.Name = "_lvCaches";
            this._lvCaches.Size = new System.Drawing.Size(426, 208);
            this._lvCaches.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._lvCaches.TabIndex = 1;
            this._lvCaches.UseCompatibleStateImageBehavior = false;
            this._lvCaches.View = System.Windows.Forms.View.Details;
            this._lvCaches.SelectedIndexChanged += new System.EventHandler(this.OnSelIndexChange);
            this._lvCaches.DoubleClick += new System.EventHandler(this.OnDblClickLvCaches);
            // 
            // hdrName
            // 
            this.hdrName.Text = "Name";
            this.hdrName.Width = 298;
            // 
            // hdrType
            // 
            this.hdrType.Text = "Scheme";
            this.hdrType.Width = 124;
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
            // _lblCaches
            // 
            this._lblCaches.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCaches.Location = new System.Drawing.Point(8, 8);
            this._lblCaches.Name = "_lblCaches";
            this._lblCaches.Size = new System.Drawing.Size(200, 16);
            this._lblCaches.TabIndex = 0;
            this._lblCaches.Text = "Select a cache from the list below.";
            // 
            // PgBrowseCache
            // 
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PgBrowseCache";
            this.Size = new System.Drawing.Size(1011, 571);
            this.Load += new System.EventHandler(this.OnLoad);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns the settings of the cache selected in the list view.
		/// </summary>

		public CacheServerConfig CacheSettings
		{
			// Message rows such as "not authorized" or "could not find" have no Tag, so selecting
			// one yields null here and Next stays disabled.
			get { if(_lvCaches.SelectedItems.Count > 0) return _lvCaches.SelectedItems[0].Tag as CacheServerConfig; else return null;}
		}
        
		/// <summary>
		/// Display the information on the controls.
		/// </summary>
		public void DisplayCaches(string node)
		{
			// Clearing the list drops any selection, so Next is disabled before the new rows
			// exist; OnSelIndexChange turns it back on when a real cache is picked.
			this.WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;
			_nodeName = node;
			_lvCaches.Items.Clear();
			_lvCaches.Refresh();

			Hashtable hInfo = null;
			GardaRiaService gardariaService = null;
		
			try
			{
				// Only the remote calls sit under the busy cursor; an error box raised from the
				// catch appears after the cursor is restored.
				using(new BusyCursor())
				{
					gardariaService=new GardaRiaService(_nodeName);
					hInfo = gardariaService.GetLocalCaches();
				}
			}
			catch(Exception e)
			{
				// On failure hInfo stays null, so the list is left empty with no placeholder row.
				UIShell.ErrorBox(this,"Failed to fetch caches information from " + _nodeName + "\n\nError: " + e.Message);
                ErrorLogger.WriteToLog(e);
			}

			if(hInfo != null)
			{
				IDictionaryEnumerator ide =	hInfo.GetEnumerator();
				while(ide.MoveNext())
				{
					try 
					{

						// Each entry maps a cache name to its config; the config is passed back to
						// FetchCacheSettings, which returns the settings used for the row.
						string cacheName=(string)ide.Key;
						CacheServerConfig cs = (CacheServerConfig)ide.Value;
						// If the first call threw, hInfo is null and this loop never runs, so
						// gardariaService is non-null here.
						cs = gardariaService.FetchCacheSettings(cacheName, cs, false);

						if (cs != null)
						{
							int index = 0;
							ListViewItem lvi;

							// The match ignores case, so "Local-Cache" also matches; a null
							// CacheType throws and the general catch below skips that entry.
							if (cs.CacheType.ToLower().CompareTo("local-cache") == 0)
							{
								// Image index 0 is the running icon and 1 the stopped icon,
								// following the order in which OnLoad fills the image list.
								index = cs.IsRunning ? 0 : 1;
								lvi = new ListViewItem(cacheName, index);
								lvi.SubItems.Add(cs.CacheType.ToLower());
								lvi.Tag = cs;
								_lvCaches.Items.Add(lvi);
							}

							if (cs.CacheType.ToLower().CompareTo("client-cache") == 0)
							{
								index = cs.IsRunning ? 0 : 1;
								lvi = new ListViewItem(cacheName, index);
								lvi.SubItems.Add(cs.CacheType.ToLower());
								lvi.Tag = cs;
								_lvCaches.Items.Add(lvi);
							}
						}							
					}
					catch (Alachisoft.GardaRia.Runtime.Exceptions.SecurityException)
					{
                        // One message row is added for each entry that raises this, and the loop
                        // goes on with the remaining entries.
                        _lvCaches.Items.Add(new ListViewItem("You are not authorized to add caches from this node."));
					}
					catch (Exception) {}
				}
				// The placeholder appears only when the node returns no entries. If every entry is
				// skipped by the type filter or an error, the list stays empty.
				if(hInfo == null || hInfo.Count<1)
				{
					_lvCaches.Items.Add(new ListViewItem("Could not find any cache on " + _nodeName));
				}
			}
		}

		private void OnLoad(object sender, EventArgs e)
		{
			if(this.DesignMode) return;

			Assembly as1 = Assembly.GetExecutingAssembly();
			ImageList il = new ImageList();
			// The order of these Add calls fixes the image indexes that DisplayCaches uses.
			il.Images.Add(new Bitmap(as1.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.cache.ico")));
			il.Images.Add(new Bitmap(as1.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.cache-dis.ico")));
			il.Images.Add(new Bitmap(as1.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.ocache.ico")));
			il.Images.Add(new Bitmap(as1.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.ocache-dis.ico")));
			_lvCaches.SmallImageList = il;

			// The page may be shown again with a row still selected, so the Next state is set from
			// the current selection rather than simply cleared.
			if (CacheSettings != null) this.WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
			else this.WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;
		}


		private void OnSelIndexChange(object sender, System.EventArgs e)
		{
			if (CacheSettings != null) this.WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
			else this.WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next; 
		}

		private void OnClickLinkRefresh(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			DisplayCaches(_nodeName);
		}

		private void OnDblClickLvCaches(object sender, System.EventArgs e)
		{
			WizardPageParent.DoNext();
		}

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

	}
}
