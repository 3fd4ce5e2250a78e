/*
 * Lets the user view, edit and verify the sign-in settings for one of two contexts, TayzGrid or
 * GardaRia, each on its own tab page and kept in the shared Security object. Security holds one
 * active context at a time, so every read or write first sets Security.Context and calls Refresh.
 * The constructor picks the page and records which contexts Load reads into the text boxes. OK
 * copies the visible page's boxes back into Security, building a distinguished name and search
 * base with the string helpers below, then calls Apply. Verify sends the same values to
 * DomainSearcher, and the TextChanged handlers enable or disable OK and Verify.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Common;
using System.Net;

namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
    /// <summary>
    /// A dialog to provide security credentials.
    /// </summary>
    public class DlgSecurityCredentials : Form
    {
        /// <summary>
        /// Panel containing the header image and title.
        /// </summary>
        private Panel pnlHeader;
        /// <summary>
        /// Component Label.
        /// </summary>
        private Label _lblDescription;
        /// <summary>
        /// Group box containing domain info.
        /// </summary>
        private GroupBox _grpDomain;
        /// <summary>
        /// Component Label.
        /// </summary>
        private Label _lblPortInfo;
        /// <summary>
        /// Text box to receive port value.
        /// </summary>
        private TextBox _txtPortJC;
        /// <summary>
        /// Component Label.
        /// </summary>
        private Label _lblPort;
        /// <summary>
        /// Text box to receive domain controller value.
        /// </summary>
        private TextBox _txtDomainControllerJC;
        /// <summary>
        /// Component Label.
        /// </summary>
        private Label _lblDomainController;
        /// <summary>
        /// Button to verify credentials.
        /// </summary>
        private Button _btnVerifyCredentials;
        /// <summary>
        /// Button to cancel form.
        /// </summary>
        private Button _btnCacnel;
        /// <summary>
        /// Button to apply modifications and close form.
        /// </summary>
        private Button _btnOK;
        /// <summary>
        /// Component Label.
        /// </summary>
        private Label _lblTitle;
        /// <summary>
        /// Component Editon Notice.
        /// </summary>
        private Controls.ExpressEditionNote _expressEditionNote;
        /// <summary>
        /// Group box containing logon info.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Radio button to select minimum user Info.
        /// </summary>
        private System.Windows.Forms.RadioButton _rbtnMinUserInfo;
        /// <summary>
        /// Radio button to select full distinguish name Info.
        /// </summary>
        private System.Windows.Forms.RadioButton _rbtnFullDNname;
        /// <summary>
        /// Panel conatining minimul user info control.
        /// </summary>
        private System.Windows.Forms.Panel _pnlBasic;
        /// <summary>
        /// Panel conatining distinguish name control.
        /// </summary>
        private System.Windows.Forms.Panel _pnlAdvance;
        /// <summary>
        /// Component Label.
        /// </summary>
        private System.Windows.Forms.Label _lblDnDiscription;
        /// <summary>
        /// Text box to receive distinguish name value.
        /// </summary>
        private System.Windows.Forms.TextBox _txtDistinguishedNameJC;
        /// <summary>
        /// Component Label.
        /// </summary>
        private System.Windows.Forms.Label _lblDistinguishedName;
        /// <summary>
        /// Component Label.
        /// </summary>
        private System.Windows.Forms.Label _lblOrganizationUnit;
        /// <summary>
        /// Text box to receive user name value.
        /// </summary>
        private System.Windows.Forms.TextBox _txtUserNameJC;
        /// <summary>
        /// Component Label.
        /// </summary>
        private System.Windows.Forms.Label _lblUserName;
        /// <summary>
        /// Text box to receive organization unit value.
        /// </summary>
        private System.Windows.Forms.TextBox _txtOrganizationUnitJC;
        /// <summary>
        /// Text box to receive password value.
        /// </summary>
        private System.Windows.Forms.TextBox _txtPasswordJC;
        /// <summary>
        /// Component Label.
        /// </summary>
        private System.Windows.Forms.Label _lblPasswd;
        /// <summary>
        /// tab control to contain logon and domain info.
        /// </summary>
        private System.Windows.Forms.TabControl tabSecurity;
        /// <summary>
        /// Component Tab.
        /// </summary>
        private System.Windows.Forms.TabPage tabJvcache;
        /// <summary>
        /// Component Tab.
        /// </summary>
        private System.Windows.Forms.TabPage tabGardaria;
        /// <summary>
        /// Group box conatining domain info.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Component Label.
        /// </summary>
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Text box to receive port value.
        /// </summary>
        private System.Windows.Forms.TextBox _txtPortNC;
        /// <summary>
        /// Component Label.
        /// </summary>
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Text box to receive domain controllar value.
        /// </summary>
        private System.Windows.Forms.TextBox _txtDomainControllerNC;
        /// <summary>
        /// Component Label.
        /// </summary>
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Group box conatining logon Info.
        /// </summary>
        private System.Windows.Forms.GroupBox _grpLogon;
        /// <summary>
        /// Text box to receive password value.
        /// </summary>
        private System.Windows.Forms.TextBox _txtPasswordNC;
        /// <summary>
        /// Component Label.
        /// </summary>
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Text box to receive user name value.
        /// </summary>
        private System.Windows.Forms.TextBox _txtUserNameNC;
        /// <summary>
        /// Component Label.
        /// </summary>
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Component label.
        /// </summary>
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Refference to selected Tab.
        /// </summary>
        private TabSelected _tabSelected;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer's container holds the non-control components and is disposed only on an
            // explicit Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {            
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSecurityCredentials));
            this.pnlHeader = new System.Windows.Forms.Panel();
            this._lblTitle = new System.Windows.Forms.Label();
            this._lblDescription = new System.Windows.Forms.Label();
            this._grpDomain = new System.Windows.Forms.GroupBox();
            this._lblPortInfo = new System.Windows.Forms.Label();
            this._txtPortJC = new System.Windows.Forms.TextBox();
            this._lblPort = new System.Windows.Forms.Label();
            this._txtDomainControllerJC = new System.Windows.Forms.TextBox();
            this._lblDomainController = new System.Windows.Forms.Label();
            this._btnVerifyCredentials = new System.Windows.Forms.Button();
            this._btnCacnel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._txtPasswordJC = new System.Windows.Forms.TextBox();
            this._lblPasswd = new System.Windows.Forms.Label();
            this._rbtnMinUserInfo = new System.Windows.Forms.RadioButton();
            this._rbtnFullDNname = new System.Windows.Forms.RadioButton();
            this._pnlAdvance = new System.Windows.Forms.Panel();
            this._lblDnDiscription = new System.Windows.Forms.Label();
            this._txtDistinguishedNameJC = new System.Windows.Forms.TextBox();
            this._lblDistinguishedName = new System.Windows.Forms.Label();
            this._pnlBasic = new System.Windows.Forms.Panel();
            this._txtOrganizationUnitJC = new System.Windows.Forms.TextBox();
            this._lblOrganizationUnit = new System.Windows.Forms.Label();
            this._txtUserNameJC = new System.Windows.Forms.TextBox();
            this._lblUserName = new System.Windows.Forms.Label();
            this.tabSecurity = new System.Windows.Forms.TabControl();
            this.tabJvcache = new System.Windows.Forms.TabPage();
            this.tabGardaria = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this._txtPortNC = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this._txtDomainControllerNC = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this._grpLogon = new System.Windows.Forms.GroupBox();
            this._txtPasswordNC = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this._txtUserNameNC = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._expressEditionNote = new Alachisoft.GardaRia.ManagerApp.UI.Controls.ExpressEditionNote();
            this.pnlHeader.SuspendLayout();
            this._grpDomain.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this._pnlAdvance.SuspendLayout();
            this._pnlBasic.SuspendLayout();
            this.tabSecurity.SuspendLayout();
            this.tabJvcache.SuspendLayout();
            this.tabGardaria.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this._grpLogon.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.White;
            this.pnlHeader.BackgroundImage = global::Alachisoft.GardaRia.ManagerApp.Properties.Resources.about_GardaRia;
            this.pnlHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlHeader.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlHeader.Controls.Add(this._lblTitle);
            this.pnlHeader.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlHeader.Location = new System.Drawing.Point(-4, -3);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(583, 63);
            this.pnlHeader.TabIndex = 4;
            // 
            // _lblTitle
            // 
            this._lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._lblTitle.BackColor = System.Drawing.Color.Transparent;
            this._lblTitle.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this._lblTitle.Location = new System.Drawing.Point(12, 20);
            this._lblTitle.Name = "_lblTitle";
            this._lblTitle.Size = new System.Drawing.Size(259, 17);
            this._lblTitle.TabIndex = 1;
            this._lblTitle.Text = "Provide Security Credentials";
            this._lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblDescription
            // 
            this._lblDescription.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDescription.Location = new System.Drawing.Point(6, 9);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(545, 71);
            this._lblDescription.TabIndex = 5;
            this._lblDescription.Text = resources.GetString("_lblDescription.Text");
            // 
            // _grpDomain
            // 
            this._grpDomain.Controls.Add(this._lblPortInfo);
            this._grpDomain.Controls.Add(this._txtPortJC);
            this._grpDomain.Controls.Add(this._lblPort);
            this._grpDomain.Controls.Add(this._txtDomainControllerJC);
            this._grpDomain.Controls.Add(this._lblDomainController);
            this._grpDomain.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._grpDomain.Location = new System.Drawing.Point(9, 83);
            this._grpDomain.Name = "_grpDomain";
            this._grpDomain.Size = new System.Drawing.Size(542, 83);
            this._grpDomain.TabIndex = 7;
            this._grpDomain.TabStop = false;
            this._grpDomain.Text = "Domain Info";
            // 
            // _lblPortInfo
            // 
            this._lblPortInfo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPortInfo.Location = new System.Drawing.Point(268, 52);
            this._lblPortInfo.Name = "_lblPortInfo";
            this._lblPortInfo.Size = new System.Drawing.Size(199, 16);
            this._lblPortInfo.TabIndex = 0;
            this._lblPortInfo.Text = "- Leave empty for default setting.";
            // 
            // _txtPortJC
            // 
            this._txtPortJC.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtPortJC.Location = new System.Drawing.Point(172, 50);
            this._txtPortJC.MaxLength = 5;
            this._txtPortJC.Name = "_txtPortJC";
            this._txtPortJC.Size = new System.Drawing.Size(90, 21);
            this._txtPortJC.TabIndex = 4;
            // 
            // _lblPort
            // 
            this._lblPort.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPort.Location = new System.Drawing.Point(8, 52);
            this._lblPort.Name = "_lblPort";
            this._lblPort.Size = new System.Drawing.Size(32, 16);
            this._lblPort.TabIndex = 3;
            this._lblPort.Text = "P&ort:";
            // 
            // _txtDomainControllerJC
            // 
            this._txtDomainControllerJC.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtDomainControllerJC.Location = new System.Drawing.Point(172, 25);
            this._txtDomainControllerJC.MaxLength = 256;
            this._txtDomainControllerJC.Name = "_txtDomainControllerJC";
            this._txtDomainControllerJC.Size = new System.Drawing.Size(354, 21);
            this._txtDomainControllerJC.TabIndex = 2;
            this._txtDomainControllerJC.TextChanged += new System.EventHandler(this._txtDomainControllerJC_TextChanged);
            // 
            // _lblDomainController
            // 
            this._lblDomainController.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDomainController.Location = new System.Drawing.Point(8, 30);
            this._lblDomainController.Name = "_lblDomainController";
            this._lblDomainController.Size = new System.Drawing.Size(117, 16);
            this._lblDomainController.TabIndex = 1;
            this._lblDomainController.Text = "Domain &Name:";
            // 
            // _btnVerifyCredentials
            // 
            this._btnVerifyCredentials.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnVerifyCredentials.Location = new System.Drawing.Point(5, 434);
            this._btnVerifyCredentials.Name = "_btnVerifyCredentials";
            this._btnVerifyCredentials.Size = new System.Drawing.Size(151, 24);
            this._btnVerifyCredentials.TabIndex = 8;
            this._btnVerifyCredentials.Text = "Verify Credentials";
            this._btnVerifyCredentials.UseVisualStyleBackColor = true;
            this._btnVerifyCredentials.Click += new System.EventHandler(this._btnVerifyCredentials_Click);
            // 
            // _btnCacnel
            // 
            this._btnCacnel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCacnel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnCacnel.Location = new System.Drawing.Point(496, 434);
            this._btnCacnel.Name = "_btnCacnel";
            this._btnCacnel.Size = new System.Drawing.Size(74, 24);
            this._btnCacnel.TabIndex = 10;
            this._btnCacnel.Text = "&Cancel";
            this._btnCacnel.Click += new System.EventHandler(this._btnCacnel_Click);
            // 
            // _btnOK
            // 
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnOK.Location = new System.Drawing.Point(420, 434);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(74, 24);
            this._btnOK.TabIndex = 9;
            this._btnOK.Text = "&OK";
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._txtPasswordJC);
            this.groupBox1.Controls.Add(this._lblPasswd);
            this.groupBox1.Controls.Add(this._rbtnMinUserInfo);
            this.groupBox1.Controls.Add(this._rbtnFullDNname);
            this.groupBox1.Controls.Add(this._pnlAdvance);
            this.groupBox1.Controls.Add(this._pnlBasic);
            this.groupBox1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(9, 173);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(542, 152);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Logon Credentials";
            // 
            // _txtPasswordJC
            // 
            this._txtPasswordJC.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtPasswordJC.Location = new System.Drawing.Point(170, 114);
            this._txtPasswordJC.MaxLength = 256;
            this._txtPasswordJC.Name = "_txtPasswordJC";
            this._txtPasswordJC.PasswordChar = '*';
            this._txtPasswordJC.Size = new System.Drawing.Size(356, 21);
            this._txtPasswordJC.TabIndex = 36;
            this._txtPasswordJC.UseSystemPasswordChar = true;
            // 
            // _lblPasswd
            // 
            this._lblPasswd.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPasswd.Location = new System.Drawing.Point(14, 117);
            this._lblPasswd.Name = "_lblPasswd";
            this._lblPasswd.Size = new System.Drawing.Size(125, 16);
            this._lblPasswd.TabIndex = 35;
            this._lblPasswd.Text = "&Password:";
            // 
            // _rbtnMinUserInfo
            // 
            this._rbtnMinUserInfo.AutoSize = true;
            this._rbtnMinUserInfo.Checked = true;
            this._rbtnMinUserInfo.Location = new System.Drawing.Point(11, 20);
            this._rbtnMinUserInfo.Name = "_rbtnMinUserInfo";
            this._rbtnMinUserInfo.Size = new System.Drawing.Size(173, 17);
            this._rbtnMinUserInfo.TabIndex = 3;
            this._rbtnMinUserInfo.TabStop = true;
            this._rbtnMinUserInfo.Text = "Minimun User Information";
            this._rbtnMinUserInfo.UseVisualStyleBackColor = true;
            this._rbtnMinUserInfo.CheckedChanged += new System.EventHandler(this._rbtnMinUserInfo_CheckedChanged);
            // 
            // _rbtnFullDNname
            // 
            this._rbtnFullDNname.AutoSize = true;
            this._rbtnFullDNname.Location = new System.Drawing.Point(204, 20);
            this._rbtnFullDNname.Name = "_rbtnFullDNname";
            this._rbtnFullDNname.Size = new System.Drawing.Size(215, 17);
            this._rbtnFullDNname.TabIndex = 2;
            this._rbtnFullDNname.Text = "Fully Qualified Distiguished Name";
            this._rbtnFullDNname.UseVisualStyleBackColor = true;
            this._rbtnFullDNname.CheckedChanged += new System.EventHandler(this._rbtnFullDNname_CheckedChanged);
            // 
            // _pnlAdvance
            // 
            this._pnlAdvance.Controls.Add(this._lblDnDiscription);
            this._pnlAdvance.Controls.Add(this._txtDistinguishedNameJC);
            this._pnlAdvance.Controls.Add(this._lblDistinguishedName);
            this._pnlAdvance.Location = new System.Drawing.Point(8, 40);
            this._pnlAdvance.Name = "_pnlAdvance";
            this._pnlAdvance.Size = new System.Drawing.Size(530, 67);
            this._pnlAdvance.TabIndex = 12;
            this._pnlAdvance.Visible = false;
            // 
            // _lblDnDiscription
            // 
            this._lblDnDiscription.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDnDiscription.Location = new System.Drawing.Point(4, 35);
            this._lblDnDiscription.Name = "_lblDnDiscription";
            this._lblDnDiscription.Size = new System.Drawing.Size(515, 30);
            this._lblDnDiscription.TabIndex = 27;
            this._lblDnDiscription.Text = "The Distinguished Name is the name that uniquely identifies an entry in the direc" +
                "tory.  for example: cn=Jane Roe,ou=editing,o=Example Press,c=US";
            // 
            // _txtDistinguishedNameJC
            // 
            this._txtDistinguishedNameJC.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtDistinguishedNameJC.Location = new System.Drawing.Point(162, 7);
            this._txtDistinguishedNameJC.MaxLength = 256;
            this._txtDistinguishedNameJC.Name = "_txtDistinguishedNameJC";
            this._txtDistinguishedNameJC.Size = new System.Drawing.Size(356, 21);
            this._txtDistinguishedNameJC.TabIndex = 25;
            this._txtDistinguishedNameJC.TextChanged += new System.EventHandler(this._txtDistinguishedNameJC_TextChanged);
            // 
            // _lblDistinguishedName
            // 
            this._lblDistinguishedName.AutoSize = true;
            this._lblDistinguishedName.Location = new System.Drawing.Point(4, 6);
            this._lblDistinguishedName.Name = "_lblDistinguishedName";
            this._lblDistinguishedName.Size = new System.Drawing.Size(125, 13);
            this._lblDistinguishedName.TabIndex = 26;
            this._lblDistinguishedName.Text = "Distinguished Name:";
            // 
            // _pnlBasic
            // 
            this._pnlBasic.Controls.Add(this._txtOrganizationUnitJC);
            this._pnlBasic.Controls.Add(this._lblOrganizationUnit);
            this._pnlBasic.Controls.Add(this._txtUserNameJC);
            this._pnlBasic.Controls.Add(this._lblUserName);
            this._pnlBasic.Location = new System.Drawing.Point(9, 41);
            this._pnlBasic.Name = "_pnlBasic";
            this._pnlBasic.Size = new System.Drawing.Size(526, 63);
            this._pnlBasic.TabIndex = 12;
            // 
            // _txtOrganizationUnitJC
            // 
            this._txtOrganizationUnitJC.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtOrganizationUnitJC.Location = new System.Drawing.Point(161, 30);
            this._txtOrganizationUnitJC.MaxLength = 256;
            this._txtOrganizationUnitJC.Name = "_txtOrganizationUnitJC";
            this._txtOrganizationUnitJC.Size = new System.Drawing.Size(356, 21);
            this._txtOrganizationUnitJC.TabIndex = 37;
            // 
            // _lblOrganizationUnit
            // 
            this._lblOrganizationUnit.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblOrganizationUnit.Location = new System.Drawing.Point(4, 35);
            this._lblOrganizationUnit.Name = "_lblOrganizationUnit";
            this._lblOrganizationUnit.Size = new System.Drawing.Size(125, 16);
            this._lblOrganizationUnit.TabIndex = 36;
            this._lblOrganizationUnit.Text = "&Organization Unit:";
            // 
            // _txtUserNameJC
            // 
            this._txtUserNameJC.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtUserNameJC.Location = new System.Drawing.Point(161, 5);
            this._txtUserNameJC.MaxLength = 256;
            this._txtUserNameJC.Name = "_txtUserNameJC";
            this._txtUserNameJC.Size = new System.Drawing.Size(356, 21);
            this._txtUserNameJC.TabIndex = 32;
            this._txtUserNameJC.TextChanged += new System.EventHandler(this._txtUserNameJC_TextChanged);
            // 
            // _lblUserName
            // 
            this._lblUserName.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblUserName.Location = new System.Drawing.Point(4, 6);
            this._lblUserName.Name = "_lblUserName";
            this._lblUserName.Size = new System.Drawing.Size(125, 16);
            this._lblUserName.TabIndex = 31;
            this._lblUserName.Text = "&User Name:";
            // 
            // tabSecurity
            // 
            this.tabSecurity.Location = new System.Drawing.Point(5, 63);
            this.tabSecurity.Name = "tabSecurity";
            this.tabSecurity.SelectedIndex = 0;
            this.tabSecurity.Size = new System.Drawing.Size(569, 355);
            this.tabSecurity.TabIndex = 12;
            this.tabSecurity.SelectedIndexChanged += new System.EventHandler(this.tabSecurity_SelectedIndexChanged);
            // 
            // tabJvcache
            // 
            this.tabJvcache.Controls.Add(this._lblDescription);
            this.tabJvcache.Controls.Add(this.groupBox1);
            this.tabJvcache.Controls.Add(this._grpDomain);
            this.tabJvcache.Location = new System.Drawing.Point(4, 22);
            this.tabJvcache.Name = "tabJvcache";
            this.tabJvcache.Padding = new System.Windows.Forms.Padding(3);
            this.tabJvcache.Size = new System.Drawing.Size(561, 329);
            this.tabJvcache.TabIndex = 0;
            this.tabJvcache.Text = "TayzGrid";
            this.tabJvcache.UseVisualStyleBackColor = true;
            // 
            // tabGardaria
            // 
            this.tabGardaria.Controls.Add(this.groupBox2);
            this.tabGardaria.Controls.Add(this._grpLogon);
            this.tabGardaria.Controls.Add(this.label1);
            this.tabGardaria.Location = new System.Drawing.Point(4, 22);
            this.tabGardaria.Name = "tabGardaria";
            this.tabGardaria.Padding = new System.Windows.Forms.Padding(3);
            this.tabGardaria.Size = new System.Drawing.Size(561, 329);
            this.tabGardaria.TabIndex = 1;
            this.tabGardaria.Text = "GardaRia";
            this.tabGardaria.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this._txtPortNC);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this._txtDomainControllerNC);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(9, 83);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(542, 83);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Domain Info";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(268, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(199, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "- Leave empty for default setting.";
            // 
            // _txtPortNC
            // 
            this._txtPortNC.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtPortNC.Location = new System.Drawing.Point(172, 50);
            this._txtPortNC.MaxLength = 5;
            this._txtPortNC.Name = "_txtPortNC";
            this._txtPortNC.Size = new System.Drawing.Size(90, 21);
            this._txtPortNC.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(8, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 16);
            this.label3.TabIndex = 3;
            this.label3.Text = "P&ort:";
            // 
            // _txtDomainControllerNC
            // 
            this._txtDomainControllerNC.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtDomainControllerNC.Location = new System.Drawing.Point(172, 25);
            this._txtDomainControllerNC.MaxLength = 256;
            this._txtDomainControllerNC.Name = "_txtDomainControllerNC";
            this._txtDomainControllerNC.Size = new System.Drawing.Size(356, 21);
            this._txtDomainControllerNC.TabIndex = 2;
            this._txtDomainControllerNC.TextChanged += new System.EventHandler(this._txtDomainControllerNC_TextChanged);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(8, 30);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(117, 16);
            this.label4.TabIndex = 1;
            this.label4.Text = "Domain &Controller:";
            // 
            // _grpLogon
            // 
            this._grpLogon.Controls.Add(this._txtPasswordNC);
            this._grpLogon.Controls.Add(this.label5);
            this._grpLogon.Controls.Add(this._txtUserNameNC);
            this._grpLogon.Controls.Add(this.label6);
            this._grpLogon.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._grpLogon.Location = new System.Drawing.Point(9, 173);
            this._grpLogon.Name = "_grpLogon";
            this._grpLogon.Size = new System.Drawing.Size(542, 105);
            this._grpLogon.TabIndex = 8;
            this._grpLogon.TabStop = false;
            this._grpLogon.Text = "Logon Credentials";
            // 
            // _txtPasswordNC
            // 
            this._txtPasswordNC.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtPasswordNC.Location = new System.Drawing.Point(170, 71);
            this._txtPasswordNC.MaxLength = 256;
            this._txtPasswordNC.Name = "_txtPasswordNC";
            this._txtPasswordNC.PasswordChar = '*';
            this._txtPasswordNC.Size = new System.Drawing.Size(356, 21);
            this._txtPasswordNC.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(13, 76);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(117, 16);
            this.label5.TabIndex = 2;
            this.label5.Text = "&Password:";
            // 
            // _txtUserNameNC
            // 
            this._txtUserNameNC.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtUserNameNC.Location = new System.Drawing.Point(170, 46);
            this._txtUserNameNC.MaxLength = 256;
            this._txtUserNameNC.Name = "_txtUserNameNC";
            this._txtUserNameNC.Size = new System.Drawing.Size(356, 21);
            this._txtUserNameNC.TabIndex = 1;
            this._txtUserNameNC.TextChanged += new System.EventHandler(this._txtUserNameNC_TextChanged);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(13, 47);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(117, 16);
            this.label6.TabIndex = 0;
            this.label6.Text = "&User Name:";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(545, 71);
            this.label1.TabIndex = 6;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // _expressEditionNote
            // 
            this._expressEditionNote.Location = new System.Drawing.Point(1, 417);
            this._expressEditionNote.Name = "_expressEditionNote";
            this._expressEditionNote.Size = new System.Drawing.Size(327, 19);
            this._expressEditionNote.TabIndex = 11;
            this._expressEditionNote.Visible = false;
            // 
            // DlgSecurityCredentials
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(577, 466);
            this.Controls.Add(this._btnVerifyCredentials);
            this.Controls.Add(this.tabSecurity);
            this.Controls.Add(this._expressEditionNote);
            this.Controls.Add(this._btnCacnel);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this.pnlHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSecurityCredentials";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Security Credentials";
            this.Load += new System.EventHandler(this.DlgSecurityCredentials_Load);
            this.pnlHeader.ResumeLayout(false);
            this._grpDomain.ResumeLayout(false);
            this._grpDomain.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this._pnlAdvance.ResumeLayout(false);
            this._pnlAdvance.PerformLayout();
            this._pnlBasic.ResumeLayout(false);
            this._pnlBasic.PerformLayout();
            this.tabSecurity.ResumeLayout(false);
            this.tabJvcache.ResumeLayout(false);
            this.tabGardaria.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this._grpLogon.ResumeLayout(false);
            this._grpLogon.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region /                 --- Constructors ---           /


        /// <summary>
        /// Constructor
        /// </summary>
        public DlgSecurityCredentials()
        {
            // InitializeComponent builds both tab pages but adds neither to tabSecurity, so each
            // constructor decides which page actually appears.
            InitializeComponent();

            // This constructor adds only the GardaRia tab. Because defaultMode keeps its initial
            // value Both, Load still fills the TayzGrid text boxes, even though their tab is never
            // shown.
            tabSecurity.Controls.Add(tabGardaria);
            tabSecurity.SelectedTab = tabGardaria;
            _tabSelected = TabSelected.NC;
            // This runs before Load fills the boxes, so OK and Verify start disabled. The
            // TextChanged events raised by Load's assignments then re-enable them.
            UpdateOnTabSwitch();
        }

        /// <summary>
        /// Records defaultMode as well as the tab, so Load reads stored values for the shown
        /// context only.
        /// </summary>
        public DlgSecurityCredentials(RtContextValue context)
        {
            InitializeComponent();

            // A TayzGrid context shows only that tab; every other context value falls through to
            // GardaRia.
            if(context.Equals(RtContextValue.JVCACHE))
            {
                tabSecurity.Controls.Add(tabJvcache);
                tabSecurity.SelectedTab = tabJvcache;
                defaultMode = ViewMode.JCOnly;
                _tabSelected = TabSelected.JC;

            }
            else
            {
                tabSecurity.Controls.Add(tabGardaria);
                tabSecurity.SelectedTab = tabGardaria;
                defaultMode = ViewMode.NCOnly;
                _tabSelected = TabSelected.NC;
            }
            // Points Security.Context at the shown tab's context and refreshes it before the form
            // is displayed.
            UpdateOnTabSwitch();
        }

        #endregion

        private void DlgSecurityCredentials_Load(object sender, EventArgs e)
        {
            // Security holds one context at a time. Context must be set before Refresh, and the
            // fields must be read before the context changes again. When defaultMode is Both, both
            // blocks run and GARDARIA is the context left active.
            if (defaultMode != ViewMode.NCOnly)
            {
                Security.Context = RtContextValue.JVCACHE;
                Security.Refresh();
                // The TayzGrid page shows the Modified values that _btnOK_Click keeps for the
                // input style chosen at save time. The radio buttons are not switched here, so a
                // stored DN sits in the hidden advanced panel until the full-DN option is picked.
                _txtUserNameJC.Text = Security.ModifiedUserName;
                _txtPasswordJC.Text = Security.Passwd;
                _txtDomainControllerJC.Text = Security.DomainController;
                _txtPortJC.Text = Security.Port;
                _txtDistinguishedNameJC.Text = Security.ModifiedDistinguishedName;
                _txtOrganizationUnitJC.Text = Security.OrganizationUnit;
            }
            if (defaultMode != ViewMode.JCOnly)
            {
                Security.Context = RtContextValue.GARDARIA;
                Security.Refresh();
                // The GardaRia page reads the plain UserName, not a Modified variant.
                _txtUserNameNC.Text = Security.UserName;
                _txtPasswordNC.Text = Security.Passwd;
                _txtDomainControllerNC.Text = Security.DomainController;
                _txtPortNC.Text = Security.Port;
            }
        }

        #region /             --- Public Properties ---             /

        /// <summary>
        /// Gets the LDAP port for the selected domain.
        /// </summary>
        public string LdapPort
        {
            // This reads the TayzGrid page's box whichever page is shown. The text is returned as
            // typed, so an empty box yields an empty string, not the 389 that _btnOK_Click stores.
            get { return _txtPortJC.Text; }
        }

        /// <summary>
        /// Gets the domain controller for the selected domain.
        /// </summary>
        public string DomainController
        {
            // Like LdapPort, this comes from the TayzGrid page's box as typed.
            get { return _txtDomainControllerJC.Text; }
        }

        #endregion

        #region /                --- Event Handlers ---            /

        /// <summary>
        /// Saves the security credentials and closes the form.
        /// </summary>
        /// <param name="sender">Object who invoked the method.</param>
        /// <param name="e">Type Event Args containin empty event deta.</param>   
        private void _btnOK_Click(object sender, EventArgs e)
        {
            // Fields are written into Security one at a time, so a failure part way through leaves
            // some of them set. The catch block's Refresh reloads the stored values over them.
            try
            {
                if (tabSecurity.SelectedTab.Equals(tabJvcache))
                {
                    Security.Passwd = _txtPasswordJC.Text;
                    Security.DomainController = _txtDomainControllerJC.Text;
                    // An empty port box stores "389". Any other text is stored as typed, digits or
                    // not, and MaxLength caps it at five characters.
                    if (string.IsNullOrEmpty(_txtPortJC.Text))
                        Security.Port = "389";
                    else
                        Security.Port = _txtPortJC.Text;

                    Security.OrganizationUnit = _txtOrganizationUnitJC.Text;

                    // When the user name box is filled it wins over the DN box. Example: user
                    // "user1", domain "corp.example.com", OU "sales" gives
                    // "cn=user1,ou=sales,dc=corp,dc=example,dc=com", and with no OU it gives
                    // "cn=user1,dc=corp,dc=example,dc=com".
                    string distinguishedName = GetFullDNName(_txtUserNameJC.Text, _txtDomainControllerJC.Text, _txtOrganizationUnitJC.Text, _txtDistinguishedNameJC.Text);

                    Security.DistinguishedName = distinguishedName;

                    // The DN box decides which form is remembered. With a DN, UserName becomes its
                    // first cn value and ModifiedUserName is cleared. Without one, the typed user
                    // name goes into both user fields and ModifiedDistinguishedName is cleared.
                    if (!string.IsNullOrEmpty(_txtDistinguishedNameJC.Text.ToString()))
                    {
                        Security.ModifiedDistinguishedName = distinguishedName;
                        Security.UserName = parsedDistinguishName(_txtDistinguishedNameJC.Text.ToString());
                        Security.ModifiedUserName=string.Empty; 
                    }
                    else
                    {
                        Security.ModifiedUserName =  _txtUserNameJC.Text;
                        Security.UserName =  _txtUserNameJC.Text;
                        Security.ModifiedDistinguishedName=string.Empty;
                    }

                    // With OU "sales" and domain "corp.example.com" this gives
                    // "ou=sales,dc=corp,dc=example,dc=com". With no OU but DN
                    // "cn=user1,ou=hr,dc=corp,dc=com" it gives "ou=hr,dc=corp,dc=com". With
                    // neither, it is the domain in dc form.
                    Security.SearchBase = GetSearchBase(_txtDomainControllerJC.Text, _txtOrganizationUnitJC.Text, _txtDistinguishedNameJC.Text);

                    // The context is set to match the edited page before Apply runs.
                    Security.Context = RtContextValue.JVCACHE;
                }
                else
                {
                    // The GardaRia page has no DN or OU fields, so only the four plain values are
                    // written.
                    Security.UserName = _txtUserNameNC.Text;
                    Security.Passwd = _txtPasswordNC.Text;
                    Security.DomainController = _txtDomainControllerNC.Text;
                    if (string.IsNullOrEmpty(_txtPortNC.Text))
                        Security.Port = "389";
                    else
                        Security.Port = _txtPortNC.Text;
                    Security.Context = RtContextValue.GARDARIA;
                }
                Security.Apply();
            }
            catch (Exception exc)
            {
                // Refresh restores Security's stored values before the error is shown.
                Security.Refresh();
                UIShell.ErrorBox(this, exc.Message + ".");
                ErrorLogger.WriteToLog(exc);
                // The OK button's DialogResult was already set when the button was clicked.
                // Resetting it to None keeps the dialog open so the input can be corrected.
                this.DialogResult = DialogResult.None;
                return;
            }
            // Close runs only on the success path.
            Close();
        }

        /// <summary>
        /// Closes the form without applying any modifications.
        /// </summary>
        private void _btnCacnel_Click(object sender, EventArgs e)
        {
            // Nothing is written to Security here. The button's Cancel DialogResult is what a
            // ShowDialog caller receives.
            Close();
        }

        /// <summary>
        /// verify the user credentials on click event.
        /// </summary>
        private void _btnVerifyCredentials_Click(object sender, EventArgs e)
        {
            // Verification follows the visible page, matching how _btnOK_Click chooses which boxes
            // to save.
            if (tabSecurity.SelectedTab.Equals(tabGardaria))
            {
                VerifyGardaRiaCredentials();
            }
            else
            {
                VerifyJvCacheCredentials();
            }
        }

        #endregion

        #region /                 --- Implementation ---           /

        /// <summary>
        /// Checks the validity of the given user name and password.
        /// </summary>
        private void VerifyGardaRiaCredentials()
        {
            // Only the user name is trimmed; the domain controller and password go to VerifyADUser
            // as typed.
            string userName = _txtUserNameNC.Text.Trim();

            bool verified = DomainSearcher.VerifyADUser(_txtDomainControllerNC.Text, userName, _txtPasswordNC.Text);

            if (verified == false)
            {
                // A false result from VerifyADUser is reported as invalid credentials.
                UIShell.ErrorBox(this, "Invalid credentials.");
            }
            else
            {
                UIShell.InfoBox(this, "User credentials verified.");
            }
        }
        /// <summary>
        /// Checks the validity of the given user name and password.
        /// </summary>
        private void VerifyJvCacheCredentials()
        {
            try
            {

                // The bind DN is built exactly as _btnOK_Click builds it, so a passing check
                // matches the DN that OK would store.
                string distinguishedName = GetFullDNName(_txtUserNameJC.Text, _txtDomainControllerJC.Text, _txtOrganizationUnitJC.Text, _txtDistinguishedNameJC.Text);
                // The port text is passed as typed, including empty. The 389 substitution happens
                // only in _btnOK_Click.
                bool verified = DomainSearcher.VerifyLdapUser(_txtDomainControllerJC.Text, _txtPortJC.Text, distinguishedName, _txtPasswordJC.Text);

                if (verified == false)
                {
                    UIShell.ErrorBox(this, "Invalid credentials.");
                }
                else
                {
                    UIShell.InfoBox(this, "User credentials verified.");
                }
            }
            catch (Exception exc)
            {
                // Any exception from building the DN or from the LDAP check is shown with a
                // trailing period and logged, and the dialog stays open.
                UIShell.ErrorBox(this, exc.Message + ".");
                ErrorLogger.WriteToLog(exc);
            }
            
        }
        /// <summary>
        /// Extracts the user id component from the login name.
        /// </summary>
        /// <param name="loginName">Login name that contains both domain and user id.</param>
        /// <returns>User id component of the login name.</returns>
        private string GetUserId(string loginName)
        {
            string[] token = loginName.Split(new char[] { '\\' });
            return token[1];
        }

        /// <summary>
        /// Fetches the security credentials from the cache, depending on the current server.
        /// </summary>
        private void UpdateOnTabSwitch()
        {
            // Switches the shared context to the shown page and refreshes it before the buttons
            // are re-evaluated from that page's boxes.
            if (tabSecurity.SelectedTab.Equals(tabJvcache))
            {
                Security.Context = RtContextValue.JVCACHE;
                Security.Refresh();
                _btnOK.Enabled = _btnVerifyCredentials.Enabled = !string.IsNullOrEmpty(_txtDomainControllerJC.Text);
                // On this page, either a user name or a DN is enough to enable OK and Verify.
                _btnOK.Enabled = _btnVerifyCredentials.Enabled = (!string.IsNullOrEmpty(_txtUserNameJC.Text)  || !string.IsNullOrEmpty(_txtDistinguishedNameJC.Text));


            }
            else
            {
                Security.Context = RtContextValue.GARDARIA;
                Security.Refresh();
                _btnOK.Enabled = _btnVerifyCredentials.Enabled = !string.IsNullOrEmpty(_txtDomainControllerNC.Text);
                // On the GardaRia page, a non-empty user name enables both buttons.
                _btnOK.Enabled = _btnVerifyCredentials.Enabled = !string.IsNullOrEmpty(_txtUserNameNC.Text);
            }
        }
        /// <summary>
        /// Extract the from full disttinguish name only that part of name, the part after cn=
        /// if string contails cn=value....value repeatedly.
        ///  if distinguish name set directly.
        /// </summary>
        /// <param name="distinguishName"></param>
        /// <returns></returns>
        private string extractDistinguishName(string distinguishName, string domainName)
        {
            // Returns the DN as given, a DN completed with the domain's dc parts, or null when
            // none of the cases below matches.
            string extractedDinstinguishName = "";

            IPAddress ipAddress;

            // When the domain is an IP address, the DN is returned unchanged, even when empty, and
            // no dc parts are built from it.
            if (IPAddress.TryParse(domainName, out ipAddress))
            {
                return distinguishName;
            }

            if (string.IsNullOrEmpty(distinguishName))
            {
                // An empty DN yields just the domain in dc form, for example
                // "dc=corp,dc=example,dc=com".
                return parsedDomainName(domainName);
            }
            else
            {
                // With commas, the DN comes back unchanged only if some part contains lowercase
                // "dc". For example "cn=a,ou=b" reaches the final return null, and so does
                // "CN=a,DC=b", because the check is case-sensitive.
                if(distinguishName.Trim().Contains(","))
                {
                    string [] attribute= distinguishName.Split(',');
                    foreach(string v in attribute)
                    {
                        if (v.Contains("dc"))
                        {
                            return distinguishName;
                             
                        }
                    }
                }
                else
                {
                    // Without commas there are two cases. With no '=', the text is taken as a bare
                    // OU, so "sales" with "corp.example.com" gives
                    // "ou=sales,dc=corp,dc=example,dc=com". Otherwise "ou=sales" gets the domain
                    // appended, and text with no piece containing "ou" returns null.
                    string[] temp = distinguishName.Split('=');
                    if (temp.Length == 1)
                    {
                       return extractedDinstinguishName = "ou=" + distinguishName + "," + parsedDomainName(domainName);
                        
                    }
                    else 
                    {
                        foreach (string str in temp)
                        {
                    
                            if (str.Contains("ou"))
                            {

                                return extractedDinstinguishName = distinguishName + "," + parsedDomainName(domainName);
                            }

                        }
                        
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Parse the domain name in to form dc=, thats required to form fullDisttinguish name.
        /// </summary>
        /// <param name="doaminNameToParsed">Domain Name.</param>
        /// <returns>Parsed domain name in form dc= .</returns>
        private string parsedDomainName(string doaminNameToParsed)
        {
            string dnParsedDN = "";
            // Each dot-separated label becomes a dc part: "corp.example.com" gives
            // "dc=corp,dc=example,dc=com". Empty labels are kept, so "corp..com" gives
            // "dc=corp,dc=,dc=com". An empty domain gives "dc=", and a null one throws
            // NullReferenceException at Split.
            string [] domainNames= doaminNameToParsed.Split('.');

            foreach (string domain in domainNames)
            {
                dnParsedDN += "dc=";
                dnParsedDN = dnParsedDN + domain + ",";
                
            }

            // Split returns at least one element, so the loop adds at least one trailing comma,
            // and Length - 1 is never negative here.
            dnParsedDN = dnParsedDN.Remove(dnParsedDN.Length - 1);
            return dnParsedDN;
        }

        #endregion


        /// <summary>
        /// Both radio handlers fire when the selection moves, once for the button losing its check.
        /// Testing Checked lets only the newly selected button swap the panels.
        /// </summary>
        private void _rbtnFullDNname_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                _pnlAdvance.Visible = true;
                // Hiding a panel does not clear its boxes. A user name in the hidden basic panel
                // still takes precedence in GetFullDNName.
                _pnlBasic.Visible = false;
            }
        }

        private void _rbtnMinUserInfo_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
               _pnlAdvance.Visible = false;
               _pnlBasic.Visible = true;
            }
        }
        /// <summary>
        /// Precedence is user name, then full DN. An OU is inserted only when a user name is
        /// present. The typed full DN is returned as is, without domain parts added, and both
        /// inputs empty give "".
        /// </summary>
        private string GetFullDNName(string userName,string DomainName,string organizationUn,string fullDistinguishedName)
        {
            string distiguishedName="";
            string parsedDomain="";

            if (!string.IsNullOrEmpty(userName))
            {
                if(!string.IsNullOrEmpty(organizationUn))
                {          
                    // An empty DomainName here produces "dc=", so "user1" becomes "cn=user1,dc=".
                    parsedDomain = parsedDomainName(DomainName);
                    distiguishedName = "cn=" + userName + ",ou=" + organizationUn + "," + parsedDomain;
                }
                else
                {
                    parsedDomain = parsedDomainName(DomainName);
                    distiguishedName = "cn=" + userName + "," + parsedDomain;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(fullDistinguishedName))
                {
                    distiguishedName = fullDistinguishedName;
                }
            }
            return distiguishedName;
        }
        /// <summary>
        /// Precedence is OU, then DN, then domain. The OU is checked first even when a DN was
        /// typed, so both filled gives the OU-based base.
        /// </summary>
        private string GetSearchBase(string DomainName, string organizationUn, string distinguishName)
        {
            string searchBase = "";
            string parsedDomain="";

            if (!string.IsNullOrEmpty(organizationUn))
            {
                parsedDomain = parsedDomainName(DomainName);
                searchBase = "ou="+ organizationUn+"," +parsedDomain;
            }
            else if (!string.IsNullOrEmpty(distinguishName))
            {
                searchBase = parsedDNforSearchBase(distinguishName);        
            }
            else {
                searchBase = parsedDomainName(DomainName);
            }
            return searchBase;
        }
        /// <summary>
        /// Returns the value of the first comma part whose key contains "cn" in any case:
        /// "CN=user1,OU=sales" gives "user1". If no key matches, the result is "". Spaces around
        /// the value are kept, so "cn= user1" gives " user1".
        /// </summary>
        private string parsedDistinguishName(string dnToParsed)
        {
            string searchDn = "";


            string[] distinguishedCNvalue = dnToParsed.Split(',');

            foreach (string dn in distinguishedCNvalue)
            {
                string [] temp = dn.Split('=');
                if (temp[0].ToLower().Contains("cn"))
                {
                    searchDn = temp[1].ToString();
                    break;
                }
            }
            return searchDn;
        }
        /// <summary>
        /// Drops every comma part containing "cn" in any case, whether in the key or the value.
        /// "cn=user1,ou=hr,dc=corp" gives "ou=hr,dc=corp", and a part such as "ou=cnsales" is
        /// dropped too.
        /// </summary>
        private string parsedDNforSearchBase(string dNToParsed)
        {
            string parsedDn="";
                string[] dn = dNToParsed.Split(',');

                foreach (string value in dn)
                {
                    if (!value.ToLower().Contains("cn"))
                    {
                        parsedDn = parsedDn + value + ",";
                    }
                }
            
            // If every part was dropped, parsedDn is empty and Remove(-1) throws
            // ArgumentOutOfRangeException.
            parsedDn = parsedDn.Remove(parsedDn.Length - 1);
            return parsedDn;
        }

        private void _txtDomainControllerJC_TextChanged(object sender, EventArgs e)
        {
            // This handler looks only at the domain box, while the user-name and DN handlers apply
            // their own rule. The enabled state therefore follows whichever of these boxes changed
            // last.
            _btnOK.Enabled = _btnVerifyCredentials.Enabled = !string.IsNullOrEmpty(_txtDomainControllerJC.Text);
            
        }

        private void _txtUserNameJC_TextChanged(object sender, EventArgs e)
        {
            // Either input is accepted, matching the two inputs GetFullDNName can build a DN from.
            _btnOK.Enabled = _btnVerifyCredentials.Enabled = (!string.IsNullOrEmpty(_txtUserNameJC.Text) || !string.IsNullOrEmpty(_txtDistinguishedNameJC.Text));
        }

        private void _txtDistinguishedNameJC_TextChanged(object sender, EventArgs e)
        {
            // Clearing the DN still leaves the buttons enabled if the user name box is filled,
            // even while its panel is hidden.
            _btnOK.Enabled = _btnVerifyCredentials.Enabled = (!string.IsNullOrEmpty(_txtUserNameJC.Text) || !string.IsNullOrEmpty(_txtDistinguishedNameJC.Text));
        }

        private void _txtUserNameNC_TextChanged(object sender, EventArgs e)
        {
            _btnOK.Enabled = _btnVerifyCredentials.Enabled = !string.IsNullOrEmpty(_txtUserNameNC.Text);
        }

        private void _txtDomainControllerNC_TextChanged(object sender, EventArgs e)
        {
            _btnOK.Enabled = _btnVerifyCredentials.Enabled = !string.IsNullOrEmpty(_txtUserNameNC.Text);
        }

        private void tabSecurity_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Re-points Security.Context at the page now shown and re-evaluates the buttons for
            // it.
            UpdateOnTabSwitch();
        }

        /// <summary>
        /// ViewMode tells Load which stored contexts to read. Both reads TayzGrid and then
        /// GardaRia, and each of the other two reads one. It keeps its initial Both only under the
        /// parameterless constructor.
        /// </summary>
        private enum ViewMode { Both, JCOnly, NCOnly };
        private enum TabSelected { JC, NC };
        private ViewMode defaultMode = ViewMode.Both;
    }
}
