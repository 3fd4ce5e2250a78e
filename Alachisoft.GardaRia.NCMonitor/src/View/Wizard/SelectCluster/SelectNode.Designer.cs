namespace Alachisoft.GardaRia.NCMonitor.View.Wizard.SelectCluster
{
    partial class SelectNode
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._lblDescription = new System.Windows.Forms.Label();
            this._lblAvailableNodes = new System.Windows.Forms.Label();
            this._lblSpecifyNode = new System.Windows.Forms.Label();
            this._txtbxNode = new System.Windows.Forms.TextBox();
            this._domainBrowserCtrl = new Alachisoft.NCControls.DomainBrowserCtrl.DomainBrowserCtrl();
            this._lblSpecifyContext = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this._jvCacheRadioButton = new System.Windows.Forms.RadioButton();
            this._gardaRiaRadioButton = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblDescription
            // 
            this._lblDescription.AutoSize = true;
            this._lblDescription.Location = new System.Drawing.Point(6, 10);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(276, 13);
            this._lblDescription.TabIndex = 0;
            this._lblDescription.Text = "Select/Specify a node to retrieve running cluster caches.";
            // 
            // _lblAvailableNodes
            // 
            this._lblAvailableNodes.AutoSize = true;
            this._lblAvailableNodes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblAvailableNodes.Location = new System.Drawing.Point(7, 29);
            this._lblAvailableNodes.Name = "_lblAvailableNodes";
            this._lblAvailableNodes.Size = new System.Drawing.Size(103, 13);
            this._lblAvailableNodes.TabIndex = 1;
            this._lblAvailableNodes.Text = "Available Nodes:";
            // 
            // _lblSpecifyNode
            // 
            this._lblSpecifyNode.AutoSize = true;
            this._lblSpecifyNode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSpecifyNode.Location = new System.Drawing.Point(250, 29);
            this._lblSpecifyNode.Name = "_lblSpecifyNode";
            this._lblSpecifyNode.Size = new System.Drawing.Size(188, 13);
            this._lblSpecifyNode.TabIndex = 2;
            this._lblSpecifyNode.Text = "Specify node Name/IP Address:";
            // 
            // _txtbxNode
            // 
            this._txtbxNode.Location = new System.Drawing.Point(253, 45);
            this._txtbxNode.Name = "_txtbxNode";
            this._txtbxNode.Size = new System.Drawing.Size(185, 20);
            this._txtbxNode.TabIndex = 3;
            // 
            // _domainBrowserCtrl
            // 
            this._domainBrowserCtrl.Location = new System.Drawing.Point(9, 45);
            this._domainBrowserCtrl.Name = "_domainBrowserCtrl";
            this._domainBrowserCtrl.Size = new System.Drawing.Size(238, 159);
            this._domainBrowserCtrl.TabIndex = 4;
            this._domainBrowserCtrl.ServerNodeSelected += new System.Windows.Forms.TreeViewEventHandler(this._domainBrowserCtrl_ServerNodeSelected);
            // 
            // _lblSpecifyContext
            // 
            this._lblSpecifyContext.AutoSize = true;
            this._lblSpecifyContext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSpecifyContext.Location = new System.Drawing.Point(253, 92);
            this._lblSpecifyContext.Name = "_lblSpecifyContext";
            this._lblSpecifyContext.Size = new System.Drawing.Size(135, 13);
            this._lblSpecifyContext.TabIndex = 5;
            this._lblSpecifyContext.Text = "Select Current Context";
            this._lblSpecifyContext.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._jvCacheRadioButton);
            this.panel1.Controls.Add(this._gardaRiaRadioButton);
            this.panel1.Location = new System.Drawing.Point(256, 108);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(174, 87);
            this.panel1.TabIndex = 6;
            this.panel1.Visible = false;
            // 
            // _jvCacheRadioButton
            // 
            this._jvCacheRadioButton.AutoSize = true;
            this._jvCacheRadioButton.Location = new System.Drawing.Point(7, 44);
            this._jvCacheRadioButton.Name = "_jvCacheRadioButton";
            this._jvCacheRadioButton.Size = new System.Drawing.Size(67, 17);
            this._jvCacheRadioButton.TabIndex = 1;
            this._jvCacheRadioButton.TabStop = true;
            this._jvCacheRadioButton.Text = "TayzGrid";
            this._jvCacheRadioButton.UseVisualStyleBackColor = true;
            // 
            // _gardaRiaRadioButton
            // 
            this._gardaRiaRadioButton.AutoSize = true;
            this._gardaRiaRadioButton.Location = new System.Drawing.Point(7, 21);
            this._gardaRiaRadioButton.Name = "_gardaRiaRadioButton";
            this._gardaRiaRadioButton.Size = new System.Drawing.Size(64, 17);
            this._gardaRiaRadioButton.TabIndex = 0;
            this._gardaRiaRadioButton.TabStop = true;
            this._gardaRiaRadioButton.Text = "GardaRia";
            this._gardaRiaRadioButton.UseVisualStyleBackColor = true;
            // 
            // SelectNode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this._lblSpecifyContext);
            this.Controls.Add(this._domainBrowserCtrl);
            this.Controls.Add(this._txtbxNode);
            this.Controls.Add(this._lblSpecifyNode);
            this.Controls.Add(this._lblAvailableNodes);
            this.Controls.Add(this._lblDescription);
            this.Name = "SelectNode";
            this.Size = new System.Drawing.Size(447, 265);
            this.Load += new System.EventHandler(this.SelectNode_Load);
            this.panel1.PerformLayout();
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _lblDescription;
        private System.Windows.Forms.Label _lblAvailableNodes;
        private System.Windows.Forms.Label _lblSpecifyNode;
        private System.Windows.Forms.TextBox _txtbxNode;
        private Alachisoft.NCControls.DomainBrowserCtrl.DomainBrowserCtrl _domainBrowserCtrl;
        private System.Windows.Forms.Label _lblSpecifyContext;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton _jvCacheRadioButton;
        private System.Windows.Forms.RadioButton _gardaRiaRadioButton;
    }
}
