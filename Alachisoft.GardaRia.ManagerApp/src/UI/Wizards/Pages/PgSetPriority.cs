/*
 * Wizard page that lets the user reorder a list of node names into a priority order. PriorityNodes
 * is the single source of truth: each move button edits that ArrayList, and DisplayPriorityNodes
 * then rebuilds the tree from it. Because of that rebuild, tree indices match list indices. A
 * selection change records the selected index and enables the four buttons according to its
 * position. The list must be assigned before the page loads or activates, since both redraw from
 * it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.NetJNIBridge;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
    internal class PgSetPriority : WizardPageBase
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label _lblTop;
        private System.Windows.Forms.Button _btn_bottom;
        private System.Windows.Forms.Button _btn_top;
        private System.Windows.Forms.Button _btn_down;
        private System.Windows.Forms.Button _btn_up;
		private System.Windows.Forms.TreeView _tvSelNodes;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The setter stores the caller's reference, so moves made here change that same list.
        /// </summary>
        private ArrayList _priorityNodes = new ArrayList();

        /// <summary>
        /// CurrentIndex is the selected row. LastIndex is Count - 1 from the last redraw: -1 for an
        /// empty list and 0 for a single node.
        /// </summary>
        private int CurrentIndex = 0;
        private int LastIndex = 0;

        public PgSetPriority()
		{
			InitializeComponent();
		}

        public ArrayList PriorityNodes
        {
            get
            {                
                return _priorityNodes;
            }
            set
            {
                _priorityNodes = value;
            }  
        }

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

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PgSetPriority));
            this.panel1 = new System.Windows.Forms.Panel();
            this._tvSelNodes = new System.Windows.Forms.TreeView();
            this._btn_bottom = new System.Windows.Forms.Button();
            this._btn_top = new System.Windows.Forms.Button();
            this._btn_down = new System.Windows.Forms.Button();
            this._btn_up = new System.Windows.Forms.Button();
            this._lblTop = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._tvSelNodes);
            this.panel1.Controls.Add(this._btn_bottom);
            this.panel1.Controls.Add(this._btn_top);
            this.panel1.Controls.Add(this._btn_down);
            this.panel1.Controls.Add(this._btn_up);
            this.panel1.Controls.Add(this._lblTop);
            this.panel1.Location = new System.Drawing.Point(16, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(442, 240);
            this.panel1.TabIndex = 4;
            // 
            // _tvSelNodes
            // 
            this._tvSelNodes.FullRowSelect = true;
            this._tvSelNodes.HideSelection = false;
            this._tvSelNodes.Location = new System.Drawing.Point(16, 24);
            this._tvSelNodes.Name = "_tvSelNodes";
            this._tvSelNodes.ShowLines = false;
            this._tvSelNodes.ShowPlusMinus = false;
            this._tvSelNodes.ShowRootLines = false;
            this._tvSelNodes.Size = new System.Drawing.Size(368, 200);
            this._tvSelNodes.TabIndex = 20;
            this._tvSelNodes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnNodeSelectionChange);
            // 
            // _btn_bottom
            // 
            this._btn_bottom.Enabled = false;
            this._btn_bottom.Image = ((System.Drawing.Image)(resources.GetObject("_btn_bottom.Image")));
            this._btn_bottom.Location = new System.Drawing.Point(400, 167);
            this._btn_bottom.Name = "_btn_bottom";
            this._btn_bottom.Size = new System.Drawing.Size(24, 24);
            this._btn_bottom.TabIndex = 19;
            this._btn_bottom.Click += new System.EventHandler(this._btn_bottom_Click);
            // 
            // _btn_top
            // 
            this._btn_top.Enabled = false;
            this._btn_top.Image = ((System.Drawing.Image)(resources.GetObject("_btn_top.Image")));
            this._btn_top.Location = new System.Drawing.Point(400, 56);
            this._btn_top.Name = "_btn_top";
            this._btn_top.Size = new System.Drawing.Size(24, 24);
            this._btn_top.TabIndex = 18;
            this._btn_top.Click += new System.EventHandler(this._btn_top_Click);
            // 
            // _btn_down
            // 
            this._btn_down.Enabled = false;
            this._btn_down.Image = ((System.Drawing.Image)(resources.GetObject("_btn_down.Image")));
            this._btn_down.Location = new System.Drawing.Point(400, 130);
            this._btn_down.Name = "_btn_down";
            this._btn_down.Size = new System.Drawing.Size(24, 24);
            this._btn_down.TabIndex = 16;
            this._btn_down.Click += new System.EventHandler(this._btn_down_Click);
            // 
            // _btn_up
            // 
            this._btn_up.Enabled = false;
            this._btn_up.Image = ((System.Drawing.Image)(resources.GetObject("_btn_up.Image")));
            this._btn_up.Location = new System.Drawing.Point(400, 93);
            this._btn_up.Name = "_btn_up";
            this._btn_up.Size = new System.Drawing.Size(24, 24);
            this._btn_up.TabIndex = 15;
            this._btn_up.Click += new System.EventHandler(this._btn_up_Click);
            // 
            // _lblTop
            // 
            this._lblTop.Location = new System.Drawing.Point(16, 0);
            this._lblTop.Name = "_lblTop";
            this._lblTop.Size = new System.Drawing.Size(434, 24);
            this._lblTop.TabIndex = 10;
            this._lblTop.Text = "Move the nodes up or down to set their priority.";
            // 
            // PgSetPriority
            // 
            this.Controls.Add(this.panel1);
            this.Name = "PgSetPriority";
            this.Size = new System.Drawing.Size(1011, 571);
            this.Load += new System.EventHandler(this.OnLoad);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion

        #region	/                 --- WizardPageBase ---           /

        private void OnLoad(object sender, EventArgs e) 
		{
			if (this.DesignMode)
				return;

            Assembly thisExe;
            thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            ImageList imgs = new ImageList();
            imgs.Images.Add(new Bitmap(thisExe.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Node.ico")));

            this._tvSelNodes.ImageList = imgs;
            this._tvSelNodes.ImageList = imgs;
			this.DisplayPriorityNodes();
		}

        private void DisplayPriorityNodes()
        {
            //End Index
            LastIndex = PriorityNodes.Count - 1;

            // Clearing the nodes drops the previous selection, so the user selects a node again
            // before the next move.
            this._tvSelNodes.Nodes.Clear();
            TreeNode node;
            foreach (String key in PriorityNodes)
            {
                node = new TreeNode(key, (int)0, (int)0);
                // The foreach casts each entry to String, so the list must hold only strings.
                node.Tag = key;
                this._tvSelNodes.Nodes.Add(node);
            }
            this._tvSelNodes.ExpandAll();
        }
        #endregion

        private void _btn_top_Click(object sender, EventArgs e)
        {
            TreeNode node = _tvSelNodes.SelectedNode;
            if (node != null)
            {
                int Index = node.Index;
                object str = PriorityNodes[Index];
                // The entry is removed and then inserted at 0; with C selected in [A,B,C], the
                // list becomes [C,A,B].
                PriorityNodes.RemoveAt(Index);
                PriorityNodes.Insert(0, str);

                DisplayPriorityNodes();
            }
        }

        private void _btn_up_Click(object sender, EventArgs e)
        {
            TreeNode node = _tvSelNodes.SelectedNode;
            if (node != null)
            {
                int Index = node.Index;
                object str = PriorityNodes[Index];
                PriorityNodes.RemoveAt(Index);
                // Index - 1 is valid only because the up button is disabled at index 0; moving B
                // in [A,B,C] gives [B,A,C].
                PriorityNodes.Insert(Index - 1, str);

                DisplayPriorityNodes();
            }             
        }

        private void _btn_down_Click(object sender, EventArgs e)
        {
            TreeNode node = _tvSelNodes.SelectedNode;
            if (node != null)
            {
                int Index = node.Index;
                object str = PriorityNodes[Index];
                PriorityNodes.RemoveAt(Index);
                // After RemoveAt the list is one shorter, so Index + 1 stays within its new Count
                // whenever Index < LastIndex. The down button's enabling ensures that.
                PriorityNodes.Insert(Index + 1, str);

                DisplayPriorityNodes();
            }
        }

        private void _btn_bottom_Click(object sender, EventArgs e)
        {
            TreeNode node = _tvSelNodes.SelectedNode;
            if (node != null)
            {
                int Index = node.Index;
                object str = PriorityNodes[Index];
                PriorityNodes.RemoveAt(Index);
                // LastIndex is the old Count - 1, which equals the new Count after RemoveAt, so
                // this appends: moving A in [A,B,C] gives [B,C,A].
                PriorityNodes.Insert(LastIndex, str);

                DisplayPriorityNodes();
            }
        }

        private void OnNodeSelectionChange(Object sender, TreeViewEventArgs e)
        {   	
            TreeView selnode = (TreeView)sender;
            CurrentIndex = selnode.SelectedNode.Index;            
            UpdateUIControls();
        }

        #region /        --- WizardPageBase ---          /

        internal override void OnActivate()
        {
            DisplayPriorityNodes();
        }

        #endregion

        private void UpdateUIControls()
        {
            // With zero or one entries (LastIndex -1 or 0), or an out-of-range index, no move is
            // offered. Otherwise the first row can only go down, the last only up, and a middle
            // row either way.
            if (LastIndex == 0 || CurrentIndex < 0 || CurrentIndex > LastIndex)
            {
                _btn_up.Enabled = _btn_top.Enabled = false;
                _btn_down.Enabled = _btn_bottom.Enabled = false;

            }
            else if (CurrentIndex > 0)
            {
                _btn_up.Enabled = _btn_top.Enabled = true;
                if (CurrentIndex != LastIndex)
                {
                    _btn_down.Enabled = _btn_bottom.Enabled = true;
                }
                else
                {
                    _btn_down.Enabled = _btn_bottom.Enabled = false;
                }
            }
            else if (CurrentIndex == 0)
            {
                _btn_up.Enabled = _btn_top.Enabled = false;
                _btn_down.Enabled = _btn_bottom.Enabled = true;
            }
        }

    }
}
