/*
 * A security wizard page that shows, read-only, the nodes on which security is about to be
 * disabled. The caller assigns NodesList and then calls Load, which copies each entry's ToString
 * text into the list box. Load changes nothing when the list is null or empty, so whatever the box
 * held before stays on screen.
 */
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;


namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.SecurityPages
{
    internal class pgMangLvlNodesList : Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardPageBase
	{
		private System.Windows.Forms.ListBox _lstBoxSelectedNodes;
		private System.Windows.Forms.Label _lblNodeSelection;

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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary> 
		private void InitializeComponent()
		{
            this._lstBoxSelectedNodes = new System.Windows.Forms.ListBox();
            this._lblNodeSelection = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _lstBoxSelectedNodes
            // 
            this._lstBoxSelectedNodes.FormattingEnabled = true;
            this._lstBoxSelectedNodes.Location = new System.Drawing.Point(140, 37);
            this._lstBoxSelectedNodes.Name = "_lstBoxSelectedNodes";
            this._lstBoxSelectedNodes.Size = new System.Drawing.Size(172, 121);
            this._lstBoxSelectedNodes.TabIndex = 29;
            // 
            // _lblNodeSelection
            // 
            this._lblNodeSelection.AutoSize = true;
            this._lblNodeSelection.Location = new System.Drawing.Point(5, 8);
            this._lblNodeSelection.Name = "_lblNodeSelection";
            this._lblNodeSelection.Size = new System.Drawing.Size(272, 13);
            this._lblNodeSelection.TabIndex = 28;
            this._lblNodeSelection.Text = "You are going to disable security on the following nodes.";
            // 
            // pgMangLvlNodesList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._lstBoxSelectedNodes);
            this.Controls.Add(this._lblNodeSelection);
            this.Name = "pgMangLvlNodesList";
            this.Size = new System.Drawing.Size(585, 566);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region /                 --- Properties ---           /

		/// <summary>
        ///Property to get or set Node List This a zero based ArrayList
		/// </summary>
		public ArrayList NodesList
		{
			get { return _nodesList; }
			set { _nodesList = value; }
		}

		#endregion

		#region /             --- Member Variables ---           /


		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Starts as an empty list rather than null, but the setter accepts null, which Load
		/// tolerates.
		/// </summary>
		private ArrayList _nodesList = new ArrayList() ;


		#endregion

		
		#region /             --- Constructor ---                 /

		public pgMangLvlNodesList()
		{
			InitializeComponent();
		}

		#endregion

		#region /             --- Methods ---                     /
		/// <summary>
		/// Call this after setting NodesList. A null or empty list returns early and leaves the
		/// box's current items untouched.
		/// </summary>
		public void Load()
		{
			if (NodesList != null && NodesList.Count > 0)
			{
				// Clearing first keeps repeated calls from adding the same nodes twice.
				_lstBoxSelectedNodes.Items.Clear();
				for(int i = 0; i < NodesList.Count;i++)
				{
                    // Items are stored as strings, so later reads of the box return text, not the
                    // original objects.
                    _lstBoxSelectedNodes.Items.Add(NodesList[i].ToString());
				}
			}
		}
		#endregion
	}
}
