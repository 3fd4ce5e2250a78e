/*
 * Shows and edits the email alert part of a cache server configuration inside a Windows Forms tab.
 * LoadNewSettings copies values from the held configuration into the controls, creating any
 * missing alert sections on the way, and then clears the dirty flags. SaveSettings copies the
 * controls back into the same object. ValidateUserInput rejects an incomplete form while
 * notifications are enabled. The change handlers raise the tab's IsDirty flag and the main frame's
 * IsHotApplyDirty flag, so MainWindow has to be set before any control event fires. The SMTP
 * password is kept in the configuration as EncryptionUtil output encoded as Base64.
 */
using System;
using System.Windows.Forms;


using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs;

using Alachisoft.GardaRia.Common;
using System.Collections.Generic;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
    /// <summary>
    /// Configuration tab for email alert notifications.
    /// </summary>
    internal class AlertsCfgCtrl : ViewTab
    {
        #region Class Members
        /// <summary>
        /// Master switch for the whole tab. Its CheckedChanged handler enables or disables every
        /// other input, and the designer starts it checked.
        /// </summary>
        private CheckBox _chkbxEmailNotifications;
        private Label _lblExplanation;
        private Label _lblSmtpServer;
        private TextBox _txtbxSMTPServer;
        private Label _lblSMTPPort;
        private CheckBox _chkbxAuthenticationRequired;
        private Label _lblLogin;
        private Label _lblPassword;
        private TextBox _txtbxLogin;
        /// <summary>
        /// Masked with the system password character. It starts disabled together with the login
        /// box until authentication is checked.
        /// </summary>
        private TextBox _txtbxPassword;
        private CheckBox _chkbxSSLRequired;
        private Label _lblEmailRecipients;
        private Label _lblTo;
        private Label _lblSenderEmail;
        private TextBox _txtbxSenderEmail;
        /// <summary>
        /// Multiline box in which each line is one recipient ID. Both load and save trim the lines
        /// and drop blank ones.
        /// </summary>
        private TextBox _txtToRecipients;
        private Label label1;
        /// <summary>
        /// Nine of these event checkboxes are hidden by the designer: state transfer stop and
        /// error, service start error, general, licensing, configuration and security errors,
        /// general information and unhandled exceptions. Hidden boxes are still loaded from and
        /// saved to the configuration.
        /// </summary>
        private CheckBox _chkbxCacheStart;
        private CheckBox _chkbxCacheStop;
        private CheckBox _chkbxNodeJoined;
        private CheckBox _chkbxStateTransferStarted;
        private CheckBox _chkbxStateTransferStop;
        private CheckBox _chkbxStateTransferError;
        private CheckBox _chkbxServiceStartError;
        private CheckBox _chkbxCacheSize;
        private CheckBox _chkbxGeneralError;
        private CheckBox _chkbxLicensingError;
        private CheckBox _chkbxConfigurationError;
        private CheckBox _chkbxSecurityError;
        private CheckBox _chkbxGeneralInformation;
        private CheckBox _chkbxUnhandledExceptions;
        /// <summary>
        /// Holds every input control, so the whole tab is laid out inside this one frame.
        /// </summary>
        private System.Windows.Forms.GroupBox _grpbxEmailNotifications;
        private CheckBox _chkbxNodeLeft;
        /// <summary>
        /// Starts as "25" from the designer. Its Validating handler keeps focus in the box until
        /// the text parses as a non-negative integer.
        /// </summary>
        private TextBox _txtbxPort;

        /// <summary>
        /// Null means no configuration is attached. LoadNewSettings and SaveSettings then do
        /// nothing.
        /// </summary>
        CacheServerConfig _settings;
        /// <summary>
        /// Disposed in Dispose only when it isn't null. InitializeComponent never assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Backing field for MainWindow. It stays null until the property is set.
        /// </summary>
        MainFrame _mainWindow;
        #endregion

        #region Contructor(s)
        /// <summary>
        /// Leaves _settings null and passes no parent to the base class. Load and save therefore do
        /// nothing until ResetSettings supplies a configuration.
        /// </summary>
        public AlertsCfgCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The configuration object is kept by reference. SaveSettings writes straight into it, and
        /// the caller owns persisting it.
        /// </summary>
        public AlertsCfgCtrl(CacheServerConfig settings, IView parent)
            : base(parent)
        {
            InitializeComponent();
            _settings = settings;
        }
        #endregion
          

        #region	OverRidden
        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base class
        /// release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion		

        #region	Windows Forms Designer Generated Code
        /// <summary>
        /// Creates every control and wires every input's KeyPress, and each checkbox's
        /// CheckedChanged, to handlers that mark the tab dirty. Layout is suspended while the
        /// controls are added and resumed at the end. The explanation label's text comes from the
        /// resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertsCfgCtrl));
            this._chkbxEmailNotifications = new System.Windows.Forms.CheckBox();
            this._lblExplanation = new System.Windows.Forms.Label();
            this._lblSmtpServer = new System.Windows.Forms.Label();
            this._txtbxSMTPServer = new System.Windows.Forms.TextBox();
            this._lblSMTPPort = new System.Windows.Forms.Label();
            this._chkbxAuthenticationRequired = new System.Windows.Forms.CheckBox();
            this._lblLogin = new System.Windows.Forms.Label();
            this._lblPassword = new System.Windows.Forms.Label();
            this._txtbxLogin = new System.Windows.Forms.TextBox();
            this._txtbxPassword = new System.Windows.Forms.TextBox();
            this._chkbxSSLRequired = new System.Windows.Forms.CheckBox();
            this._lblEmailRecipients = new System.Windows.Forms.Label();
            this._lblTo = new System.Windows.Forms.Label();
            this._lblSenderEmail = new System.Windows.Forms.Label();
            this._txtbxSenderEmail = new System.Windows.Forms.TextBox();
            this._txtToRecipients = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._chkbxCacheStart = new System.Windows.Forms.CheckBox();
            this._chkbxCacheStop = new System.Windows.Forms.CheckBox();
            this._chkbxNodeJoined = new System.Windows.Forms.CheckBox();
            this._chkbxStateTransferStarted = new System.Windows.Forms.CheckBox();
            this._chkbxStateTransferStop = new System.Windows.Forms.CheckBox();
            this._chkbxStateTransferError = new System.Windows.Forms.CheckBox();
            this._chkbxServiceStartError = new System.Windows.Forms.CheckBox();
            this._chkbxCacheSize = new System.Windows.Forms.CheckBox();
            this._chkbxGeneralError = new System.Windows.Forms.CheckBox();
            this._chkbxLicensingError = new System.Windows.Forms.CheckBox();
            this._chkbxConfigurationError = new System.Windows.Forms.CheckBox();
            this._chkbxSecurityError = new System.Windows.Forms.CheckBox();
            this._chkbxGeneralInformation = new System.Windows.Forms.CheckBox();
            this._chkbxUnhandledExceptions = new System.Windows.Forms.CheckBox();
            this._grpbxEmailNotifications = new System.Windows.Forms.GroupBox();
            this._txtbxPort = new System.Windows.Forms.TextBox();
            this._chkbxNodeLeft = new System.Windows.Forms.CheckBox();
            this._grpbxEmailNotifications.SuspendLayout();
            this.SuspendLayout();
            // 
            // _chkbxEmailNotifications
            // 
            this._chkbxEmailNotifications.AutoSize = true;
            this._chkbxEmailNotifications.Checked = true;
            this._chkbxEmailNotifications.CheckState = System.Windows.Forms.CheckState.Checked;
            this._chkbxEmailNotifications.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkbxEmailNotifications.Location = new System.Drawing.Point(8, 63);
            this._chkbxEmailNotifications.Name = "_chkbxEmailNotifications";
            this._chkbxEmailNotifications.Size = new System.Drawing.Size(169, 17);
            this._chkbxEmailNotifications.TabIndex = 0;
            this._chkbxEmailNotifications.Text = "Enable Email Notifications";
            this._chkbxEmailNotifications.UseVisualStyleBackColor = true;
            this._chkbxEmailNotifications.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._chkbxEmailNotifications.CheckedChanged += new System.EventHandler(this._chkbxEmailNotifications_CheckedChanged);
            // 
            // _lblExplanation
            // 
            this._lblExplanation.Location = new System.Drawing.Point(6, 17);
            this._lblExplanation.Name = "_lblExplanation";
            this._lblExplanation.Size = new System.Drawing.Size(500, 43);
            this._lblExplanation.TabIndex = 1;
            this._lblExplanation.Text = resources.GetString("_lblExplanation.Text");
            // 
            // _lblSmtpServer
            // 
            this._lblSmtpServer.AutoSize = true;
            this._lblSmtpServer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSmtpServer.Location = new System.Drawing.Point(75, 115);
            this._lblSmtpServer.Name = "_lblSmtpServer";
            this._lblSmtpServer.Size = new System.Drawing.Size(82, 13);
            this._lblSmtpServer.TabIndex = 2;
            this._lblSmtpServer.Text = "SMTP Server:";
            // 
            // _txtbxSMTPServer
            // 
            this._txtbxSMTPServer.Location = new System.Drawing.Point(170, 111);
            this._txtbxSMTPServer.Name = "_txtbxSMTPServer";
            this._txtbxSMTPServer.Size = new System.Drawing.Size(176, 21);
            this._txtbxSMTPServer.TabIndex = 2;
            this._txtbxSMTPServer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            // 
            // _lblSMTPPort
            // 
            this._lblSMTPPort.AutoSize = true;
            this._lblSMTPPort.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSMTPPort.Location = new System.Drawing.Point(75, 145);
            this._lblSMTPPort.Name = "_lblSMTPPort";
            this._lblSMTPPort.Size = new System.Drawing.Size(34, 13);
            this._lblSMTPPort.TabIndex = 4;
            this._lblSMTPPort.Text = "Port:";
            // 
            // _chkbxAuthenticationRequired
            // 
            this._chkbxAuthenticationRequired.AutoSize = true;
            this._chkbxAuthenticationRequired.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkbxAuthenticationRequired.Location = new System.Drawing.Point(75, 193);
            this._chkbxAuthenticationRequired.Name = "_chkbxAuthenticationRequired";
            this._chkbxAuthenticationRequired.Size = new System.Drawing.Size(164, 17);
            this._chkbxAuthenticationRequired.TabIndex = 5;
            this._chkbxAuthenticationRequired.Text = "Authentication Required";
            this._chkbxAuthenticationRequired.UseVisualStyleBackColor = true;
            this._chkbxAuthenticationRequired.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._chkbxAuthenticationRequired.CheckedChanged += new System.EventHandler(this._chkbxAuthenticationRequired_CheckedChanged);
            // 
            // _lblLogin
            // 
            this._lblLogin.AutoSize = true;
            this._lblLogin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLogin.Location = new System.Drawing.Point(75, 223);
            this._lblLogin.Name = "_lblLogin";
            this._lblLogin.Size = new System.Drawing.Size(40, 13);
            this._lblLogin.TabIndex = 7;
            this._lblLogin.Text = "Login:";
            // 
            // _lblPassword
            // 
            this._lblPassword.AutoSize = true;
            this._lblPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPassword.Location = new System.Drawing.Point(75, 250);
            this._lblPassword.Name = "_lblPassword";
            this._lblPassword.Size = new System.Drawing.Size(64, 13);
            this._lblPassword.TabIndex = 8;
            this._lblPassword.Text = "Password:";
            // 
            // _txtbxLogin
            // 
            this._txtbxLogin.Enabled = false;
            this._txtbxLogin.Location = new System.Drawing.Point(170, 216);
            this._txtbxLogin.Name = "_txtbxLogin";
            this._txtbxLogin.Size = new System.Drawing.Size(176, 21);
            this._txtbxLogin.TabIndex = 6;
            this._txtbxLogin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            // 
            // _txtbxPassword
            // 
            this._txtbxPassword.Enabled = false;
            this._txtbxPassword.Location = new System.Drawing.Point(170, 243);
            this._txtbxPassword.Name = "_txtbxPassword";
            this._txtbxPassword.Size = new System.Drawing.Size(100, 21);
            this._txtbxPassword.TabIndex = 7;
            this._txtbxPassword.UseSystemPasswordChar = true;
            this._txtbxPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            // 
            // _chkbxSSLRequired
            // 
            this._chkbxSSLRequired.AutoSize = true;
            this._chkbxSSLRequired.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkbxSSLRequired.Location = new System.Drawing.Point(75, 170);
            this._chkbxSSLRequired.Name = "_chkbxSSLRequired";
            this._chkbxSSLRequired.Size = new System.Drawing.Size(100, 17);
            this._chkbxSSLRequired.TabIndex = 4;
            this._chkbxSSLRequired.Text = "SSL Required";
            this._chkbxSSLRequired.UseVisualStyleBackColor = true;
            this._chkbxSSLRequired.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._chkbxSSLRequired.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // _lblEmailRecipients
            // 
            this._lblEmailRecipients.AutoSize = true;
            this._lblEmailRecipients.Location = new System.Drawing.Point(6, 272);
            this._lblEmailRecipients.Name = "_lblEmailRecipients";
            this._lblEmailRecipients.Size = new System.Drawing.Size(315, 13);
            this._lblEmailRecipients.TabIndex = 12;
            this._lblEmailRecipients.Text = "Specify Email recipients (one recipient per line, if more than one)";
            // 
            // _lblTo
            // 
            this._lblTo.AutoSize = true;
            this._lblTo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTo.Location = new System.Drawing.Point(75, 302);
            this._lblTo.Name = "_lblTo";
            this._lblTo.Size = new System.Drawing.Size(24, 13);
            this._lblTo.TabIndex = 13;
            this._lblTo.Text = "To:";
            // 
            // _lblSenderEmail
            // 
            this._lblSenderEmail.AutoSize = true;
            this._lblSenderEmail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSenderEmail.Location = new System.Drawing.Point(75, 91);
            this._lblSenderEmail.Name = "_lblSenderEmail";
            this._lblSenderEmail.Size = new System.Drawing.Size(83, 13);
            this._lblSenderEmail.TabIndex = 15;
            this._lblSenderEmail.Text = "Sender Email:";
            // 
            // _txtbxSenderEmail
            // 
            this._txtbxSenderEmail.Location = new System.Drawing.Point(170, 84);
            this._txtbxSenderEmail.Name = "_txtbxSenderEmail";
            this._txtbxSenderEmail.Size = new System.Drawing.Size(176, 21);
            this._txtbxSenderEmail.TabIndex = 1;
            this._txtbxSenderEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            // 
            // _txtToRecipients
            // 
            this._txtToRecipients.Location = new System.Drawing.Point(170, 295);
            this._txtToRecipients.Multiline = true;
            this._txtToRecipients.Name = "_txtToRecipients";
            this._txtToRecipients.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._txtToRecipients.Size = new System.Drawing.Size(285, 66);
            this._txtToRecipients.TabIndex = 8;
            this._txtToRecipients.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 379);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(284, 13);
            this.label1.TabIndex = 21;
            this.label1.Text = "Select the cache events for which you want to be notified";
            // 
            // _chkbxCacheStart
            // 
            this._chkbxCacheStart.AutoSize = true;
            this._chkbxCacheStart.Location = new System.Drawing.Point(45, 406);
            this._chkbxCacheStart.Name = "_chkbxCacheStart";
            this._chkbxCacheStart.Size = new System.Drawing.Size(83, 17);
            this._chkbxCacheStart.TabIndex = 9;
            this._chkbxCacheStart.Text = "Cache Start";
            this._chkbxCacheStart.UseVisualStyleBackColor = true;
            this._chkbxCacheStart.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._chkbxCacheStart.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // _chkbxCacheStop
            // 
            this._chkbxCacheStop.AutoSize = true;
            this._chkbxCacheStop.Location = new System.Drawing.Point(169, 406);
            this._chkbxCacheStop.Name = "_chkbxCacheStop";
            this._chkbxCacheStop.Size = new System.Drawing.Size(81, 17);
            this._chkbxCacheStop.TabIndex = 10;
            this._chkbxCacheStop.Text = "Cache Stop";
            this._chkbxCacheStop.UseVisualStyleBackColor = true;
            this._chkbxCacheStop.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._chkbxCacheStop.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // _chkbxNodeJoined
            // 
            this._chkbxNodeJoined.AutoSize = true;
            this._chkbxNodeJoined.Location = new System.Drawing.Point(169, 429);
            this._chkbxNodeJoined.Name = "_chkbxNodeJoined";
            this._chkbxNodeJoined.Size = new System.Drawing.Size(85, 17);
            this._chkbxNodeJoined.TabIndex = 15;
            this._chkbxNodeJoined.Text = "Node Joined";
            this._chkbxNodeJoined.UseVisualStyleBackColor = true;
            this._chkbxNodeJoined.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._chkbxNodeJoined.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // _chkbxStateTransferStarted
            // 
            this._chkbxStateTransferStarted.AutoSize = true;
            this._chkbxStateTransferStarted.Location = new System.Drawing.Point(45, 429);
            this._chkbxStateTransferStarted.Name = "_chkbxStateTransferStarted";
            this._chkbxStateTransferStarted.Size = new System.Drawing.Size(96, 17);
            this._chkbxStateTransferStarted.TabIndex = 12;
            this._chkbxStateTransferStarted.Text = "State Transfer";
            this._chkbxStateTransferStarted.UseVisualStyleBackColor = true;
            this._chkbxStateTransferStarted.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._chkbxStateTransferStarted.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // _chkbxStateTransferStop
            // 
            this._chkbxStateTransferStop.AutoSize = true;
            this._chkbxStateTransferStop.Location = new System.Drawing.Point(45, 452);
            this._chkbxStateTransferStop.Name = "_chkbxStateTransferStop";
            this._chkbxStateTransferStop.Size = new System.Drawing.Size(121, 17);
            this._chkbxStateTransferStop.TabIndex = 13;
            this._chkbxStateTransferStop.Text = "State Transfer Stop";
            this._chkbxStateTransferStop.UseVisualStyleBackColor = true;
            this._chkbxStateTransferStop.Visible = false;
            this._chkbxStateTransferStop.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._chkbxStateTransferStop.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // _chkbxStateTransferError
            // 
            this._chkbxStateTransferError.AutoSize = true;
            this._chkbxStateTransferError.Location = new System.Drawing.Point(169, 452);
            this._chkbxStateTransferError.Name = "_chkbxStateTransferError";
            this._chkbxStateTransferError.Size = new System.Drawing.Size(131, 17);
            this._chkbxStateTransferError.TabIndex = 14;
            this._chkbxStateTransferError.Text = "State Transfer Failure";
            this._chkbxStateTransferError.UseVisualStyleBackColor = true;
            this._chkbxStateTransferError.Visible = false;
            this._chkbxStateTransferError.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._chkbxStateTransferError.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // _chkbxServiceStartError
            // 
            this._chkbxServiceStartError.AutoSize = true;
            this._chkbxServiceStartError.Location = new System.Drawing.Point(293, 452);
            this._chkbxServiceStartError.Name = "_chkbxServiceStartError";
            this._chkbxServiceStartError.Size = new System.Drawing.Size(115, 17);
            this._chkbxServiceStartError.TabIndex = 17;
            this._chkbxServiceStartError.Text = "Service Start Error";
            this._chkbxServiceStartError.UseVisualStyleBackColor = true;
            this._chkbxServiceStartError.Visible = false;
            this._chkbxServiceStartError.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._chkbxServiceStartError.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // _chkbxCacheSize
            // 
            this._chkbxCacheSize.AutoSize = true;
            this._chkbxCacheSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkbxCacheSize.Location = new System.Drawing.Point(293, 406);
            this._chkbxCacheSize.Name = "_chkbxCacheSize";
            this._chkbxCacheSize.Size = new System.Drawing.Size(80, 17);
            this._chkbxCacheSize.TabIndex = 11;
            this._chkbxCacheSize.Text = "Cache Size";
            this._chkbxCacheSize.UseVisualStyleBackColor = true;
            this._chkbxCacheSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._chkbxCacheSize.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // _chkbxGeneralError
            // 
            this._chkbxGeneralError.AutoSize = true;
            this._chkbxGeneralError.Location = new System.Drawing.Point(45, 498);
            this._chkbxGeneralError.Name = "_chkbxGeneralError";
            this._chkbxGeneralError.Size = new System.Drawing.Size(90, 17);
            this._chkbxGeneralError.TabIndex = 21;
            this._chkbxGeneralError.Text = "General Error";
            this._chkbxGeneralError.UseVisualStyleBackColor = true;
            this._chkbxGeneralError.Visible = false;
            this._chkbxGeneralError.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._chkbxGeneralError.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // _chkbxLicensingError
            // 
            this._chkbxLicensingError.AutoSize = true;
            this._chkbxLicensingError.Location = new System.Drawing.Point(45, 475);
            this._chkbxLicensingError.Name = "_chkbxLicensingError";
            this._chkbxLicensingError.Size = new System.Drawing.Size(96, 17);
            this._chkbxLicensingError.TabIndex = 18;
            this._chkbxLicensingError.Text = "Licensing Error";
            this._chkbxLicensingError.UseVisualStyleBackColor = true;
            this._chkbxLicensingError.Visible = false;
            this._chkbxLicensingError.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._chkbxLicensingError.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // _chkbxConfigurationError
            // 
            this._chkbxConfigurationError.AutoSize = true;
            this._chkbxConfigurationError.Location = new System.Drawing.Point(169, 475);
            this._chkbxConfigurationError.Name = "_chkbxConfigurationError";
            this._chkbxConfigurationError.Size = new System.Drawing.Size(118, 17);
            this._chkbxConfigurationError.TabIndex = 19;
            this._chkbxConfigurationError.Text = "Configuration Error";
            this._chkbxConfigurationError.UseVisualStyleBackColor = true;
            this._chkbxConfigurationError.Visible = false;
            this._chkbxConfigurationError.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._chkbxConfigurationError.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // _chkbxSecurityError
            // 
            this._chkbxSecurityError.AutoSize = true;
            this._chkbxSecurityError.Location = new System.Drawing.Point(293, 475);
            this._chkbxSecurityError.Name = "_chkbxSecurityError";
            this._chkbxSecurityError.Size = new System.Drawing.Size(92, 17);
            this._chkbxSecurityError.TabIndex = 20;
            this._chkbxSecurityError.Text = "Security Error";
            this._chkbxSecurityError.UseVisualStyleBackColor = true;
            this._chkbxSecurityError.Visible = false;
            this._chkbxSecurityError.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._chkbxSecurityError.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // _chkbxGeneralInformation
            // 
            this._chkbxGeneralInformation.AutoSize = true;
            this._chkbxGeneralInformation.Location = new System.Drawing.Point(169, 498);
            this._chkbxGeneralInformation.Name = "_chkbxGeneralInformation";
            this._chkbxGeneralInformation.Size = new System.Drawing.Size(122, 17);
            this._chkbxGeneralInformation.TabIndex = 22;
            this._chkbxGeneralInformation.Text = "General Information";
            this._chkbxGeneralInformation.UseVisualStyleBackColor = true;
            this._chkbxGeneralInformation.Visible = false;
            this._chkbxGeneralInformation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._chkbxGeneralInformation.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // _chkbxUnhandledExceptions
            // 
            this._chkbxUnhandledExceptions.AutoSize = true;
            this._chkbxUnhandledExceptions.Location = new System.Drawing.Point(293, 498);
            this._chkbxUnhandledExceptions.Name = "_chkbxUnhandledExceptions";
            this._chkbxUnhandledExceptions.Size = new System.Drawing.Size(132, 17);
            this._chkbxUnhandledExceptions.TabIndex = 23;
            this._chkbxUnhandledExceptions.Text = "Unhandled Exceptions";
            this._chkbxUnhandledExceptions.UseVisualStyleBackColor = true;
            this._chkbxUnhandledExceptions.Visible = false;
            this._chkbxUnhandledExceptions.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._chkbxUnhandledExceptions.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // _grpbxEmailNotifications
            // 
            this._grpbxEmailNotifications.Controls.Add(this._txtbxPort);
            this._grpbxEmailNotifications.Controls.Add(this._chkbxUnhandledExceptions);
            this._grpbxEmailNotifications.Controls.Add(this._chkbxGeneralInformation);
            this._grpbxEmailNotifications.Controls.Add(this._chkbxSecurityError);
            this._grpbxEmailNotifications.Controls.Add(this._chkbxConfigurationError);
            this._grpbxEmailNotifications.Controls.Add(this._chkbxLicensingError);
            this._grpbxEmailNotifications.Controls.Add(this._chkbxGeneralError);
            this._grpbxEmailNotifications.Controls.Add(this._chkbxCacheSize);
            this._grpbxEmailNotifications.Controls.Add(this._chkbxServiceStartError);
            this._grpbxEmailNotifications.Controls.Add(this._chkbxStateTransferError);
            this._grpbxEmailNotifications.Controls.Add(this._chkbxStateTransferStop);
            this._grpbxEmailNotifications.Controls.Add(this._chkbxStateTransferStarted);
            this._grpbxEmailNotifications.Controls.Add(this._chkbxNodeLeft);
            this._grpbxEmailNotifications.Controls.Add(this._chkbxNodeJoined);
            this._grpbxEmailNotifications.Controls.Add(this._chkbxCacheStop);
            this._grpbxEmailNotifications.Controls.Add(this._chkbxCacheStart);
            this._grpbxEmailNotifications.Controls.Add(this.label1);
            this._grpbxEmailNotifications.Controls.Add(this._txtToRecipients);
            this._grpbxEmailNotifications.Controls.Add(this._txtbxSenderEmail);
            this._grpbxEmailNotifications.Controls.Add(this._lblSenderEmail);
            this._grpbxEmailNotifications.Controls.Add(this._lblTo);
            this._grpbxEmailNotifications.Controls.Add(this._lblEmailRecipients);
            this._grpbxEmailNotifications.Controls.Add(this._chkbxSSLRequired);
            this._grpbxEmailNotifications.Controls.Add(this._txtbxPassword);
            this._grpbxEmailNotifications.Controls.Add(this._txtbxLogin);
            this._grpbxEmailNotifications.Controls.Add(this._lblPassword);
            this._grpbxEmailNotifications.Controls.Add(this._lblLogin);
            this._grpbxEmailNotifications.Controls.Add(this._chkbxAuthenticationRequired);
            this._grpbxEmailNotifications.Controls.Add(this._lblSMTPPort);
            this._grpbxEmailNotifications.Controls.Add(this._txtbxSMTPServer);
            this._grpbxEmailNotifications.Controls.Add(this._lblSmtpServer);
            this._grpbxEmailNotifications.Controls.Add(this._lblExplanation);
            this._grpbxEmailNotifications.Controls.Add(this._chkbxEmailNotifications);
            this._grpbxEmailNotifications.Location = new System.Drawing.Point(19, 13);
            this._grpbxEmailNotifications.Name = "_grpbxEmailNotifications";
            this._grpbxEmailNotifications.Size = new System.Drawing.Size(526, 536);
            this._grpbxEmailNotifications.TabIndex = 0;
            this._grpbxEmailNotifications.TabStop = false;
            this._grpbxEmailNotifications.Text = "Email Notifications";
            // 
            // _txtbxPort
            // 
            this._txtbxPort.Location = new System.Drawing.Point(170, 137);
            this._txtbxPort.Name = "_txtbxPort";
            this._txtbxPort.Size = new System.Drawing.Size(67, 21);
            this._txtbxPort.TabIndex = 3;
            this._txtbxPort.Text = "25";
            this._txtbxPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._txtbxPort.Validating += new System.ComponentModel.CancelEventHandler(this._txtbxPort_Validating);
            // 
            // _chkbxNodeLeft
            // 
            this._chkbxNodeLeft.AutoSize = true;
            this._chkbxNodeLeft.Location = new System.Drawing.Point(293, 429);
            this._chkbxNodeLeft.Name = "_chkbxNodeLeft";
            this._chkbxNodeLeft.Size = new System.Drawing.Size(73, 17);
            this._chkbxNodeLeft.TabIndex = 16;
            this._chkbxNodeLeft.Text = "Node Left";
            this._chkbxNodeLeft.UseVisualStyleBackColor = true;
            this._chkbxNodeLeft.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._chkbxNodeLeft.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // AlertsCfgCtrl
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._grpbxEmailNotifications);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "AlertsCfgCtrl";
            this.Size = new System.Drawing.Size(548, 552);
            this.Load += new System.EventHandler(this.AlertsCfgCtrl_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlertsCfgCtrl_KeyPress);
            this._grpbxEmailNotifications.ResumeLayout(false);
            this._grpbxEmailNotifications.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties

        /// <summary>
        /// The change handlers and LoadNewSettings read this property without a null check, so it
        /// must be set before the tab is shown or loaded.
        /// </summary>
        public MainFrame MainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }


        #endregion

        #region	Methods

        /// <summary>		
        /// Loads the alert settings of the cache configuration into the controls.
        /// </summary>
        public virtual void LoadNewSettings()
        {
            // Missing AlertsNotifications, EMailNotifications and AlertsTypes sections are created
            // on the live configuration object. This means loading alone can add empty sections
            // that a later save will write.
            if (_settings != null)
            {
                // The section is created on the shared configuration object itself, not on a copy.
                if (_settings.AlertsNotifications == null)
                {
                    _settings.AlertsNotifications = new AlertsNotifications();
                }

                if (_settings.AlertsNotifications.EMailNotifications == null)
                {
                    _settings.AlertsNotifications.EMailNotifications = new EmailNotifications();
                }

                // Setting Checked raises the CheckedChanged handlers, which mark the tab dirty.
                // The flags are reset to false at the end of this method for that reason, so they
                // must stay last.
                _chkbxEmailNotifications.Checked = _settings.AlertsNotifications.EMailNotifications.EmailNotificationEnabled;

                
                // Both strings are copied as stored. A null value leaves the text box empty.
                _txtbxSenderEmail.Text = _settings.AlertsNotifications.EMailNotifications.Sender;
                _txtbxSMTPServer.Text = _settings.AlertsNotifications.EMailNotifications.SmtpServer;
                // A stored port of 0 leaves the text box as it is, so a configuration with no port
                // shows the designer default of 25 instead of 0.
                if (_settings.AlertsNotifications.EMailNotifications.SmtpPort != 0)
                    _txtbxPort.Text = _settings.AlertsNotifications.EMailNotifications.SmtpPort.ToString();

                // Setting these raises CheckedChanged. The authentication handler enables or
                // disables the login and password boxes to match the stored flag.
                _chkbxSSLRequired.Checked = _settings.AlertsNotifications.EMailNotifications.SSL;
                _chkbxAuthenticationRequired.Checked = _settings.AlertsNotifications.EMailNotifications.Authentication;
                _txtbxLogin.Text = _settings.AlertsNotifications.EMailNotifications.Login;
                
                // Both null and empty stored passwords take the else branch and clear the box.
                if (_settings.AlertsNotifications.EMailNotifications.Password != null &&
                    _settings.AlertsNotifications.EMailNotifications.Password.Length > 0)
                {
                    // The stored password is Base64 text of the bytes returned by
                    // EncryptionUtil.Encrypt. It is decoded back to bytes and then decrypted for
                    // display, mirroring the encoding done in SaveSettings.
                    this._txtbxPassword.Text = EncryptionUtil
                        .Decrypt(Convert.FromBase64CharArray(
                        _settings.AlertsNotifications.EMailNotifications.Password.ToCharArray(), 0,
                        _settings.AlertsNotifications.EMailNotifications.Password.Length));
                }
                else
                {
                    _txtbxPassword.Text = "";
                }


                // Each stored ID is trimmed before display. For example, " a@x " shows as "a@x",
                // and an ID of only spaces is left out.
                if (_settings.AlertsNotifications.EMailNotifications.Recipients != null)
                {
                    List<string> recipients = new List<string>();
                    foreach (NotificationRecipient recipient in _settings.AlertsNotifications.EMailNotifications.Recipients)
                    {
                        // Blank IDs are skipped and the rest are trimmed, so the box shows one
                        // non-empty recipient per line.
                        if (recipient.ID.Trim().Length > 0) recipients.Add(recipient.ID.Trim());
                    }
                    _txtToRecipients.Lines = recipients.ToArray();
                }
                else
                {
                    // Setting no lines clears the box, so recipients from an earlier
                    // configuration don't linger.
                    _txtToRecipients.Lines = new string[0];
                }

                // Same as the earlier sections: a missing AlertsTypes object is created so the
                // checkboxes below can read it.
                if (_settings.AlertsNotifications.AlertsTypes == null)
                {
                    _settings.AlertsNotifications.AlertsTypes = new AlertsTypes();
                }

                // Each assignment can raise OnCheckedChanged and set both dirty flags. The reset
                // at the end of the method clears them.
                _chkbxCacheStart.Checked = _settings.AlertsNotifications.AlertsTypes.CacheStart;
                _chkbxCacheStop.Checked = _settings.AlertsNotifications.AlertsTypes.CacheStop;
                _chkbxNodeJoined.Checked = _settings.AlertsNotifications.AlertsTypes.NodeJoined;
                _chkbxNodeLeft.Checked = _settings.AlertsNotifications.AlertsTypes.NodeLeft;
                _chkbxStateTransferStarted.Checked = _settings.AlertsNotifications.AlertsTypes.StartTransferStarted;
                _chkbxStateTransferStop.Checked = _settings.AlertsNotifications.AlertsTypes.StartTransferStop;
                _chkbxStateTransferError.Checked = _settings.AlertsNotifications.AlertsTypes.StartTransferError;
                _chkbxServiceStartError.Checked = _settings.AlertsNotifications.AlertsTypes.ServiceStartError;
                _chkbxCacheSize.Checked = _settings.AlertsNotifications.AlertsTypes.CacheSize;
                _chkbxGeneralError.Checked = _settings.AlertsNotifications.AlertsTypes.GeneralError;
                _chkbxLicensingError.Checked = _settings.AlertsNotifications.AlertsTypes.LicensingError;
                _chkbxConfigurationError.Checked = _settings.AlertsNotifications.AlertsTypes.ConfigurationError;
                _chkbxSecurityError.Checked = _settings.AlertsNotifications.AlertsTypes.SecurityError;
                _chkbxGeneralInformation.Checked = _settings.AlertsNotifications.AlertsTypes.GeneralInfo;
                _chkbxUnhandledExceptions.Checked = _settings.AlertsNotifications.AlertsTypes.UnHandledException;
                
                // Loading is not a user edit, so both dirty flags are cleared after all controls
                // are filled.
                IsDirty = false;
            // MainWindow must be assigned before settings are loaded, or this line throws.
            MainWindow.IsHotApplyDirty = false;
            }
        }

        /// <summary>
        /// The base class is reset first, then the new configuration becomes the one this tab reads
        /// and writes before it is reloaded.
        /// </summary>
        public override void ResetSettings(CacheServerConfig cache)
        {
            // The base class is reset before _settings is replaced, and the reload runs only after
            // that, so it reads the new configuration.
            base.ResetSettings(cache);
            _settings = cache;
            LoadNewSettings();

        }

        /// <summary>
        /// Validate the user input before saving.
        /// </summary>
        public override void ValidateUserInput()
        {
            // Messages are collected so that every missing field is reported in one exception. For
            // example, an empty sender and an empty recipient box give "Sender Email: not
            // specified\nRecipent: not specified\n".
            string sExceptionMessage = string.Empty;

            // Only null or empty text counts as missing. A value of only spaces passes this check.
            if (string.IsNullOrEmpty(_txtbxSenderEmail.Text))
            {
                sExceptionMessage += "Sender Email: not specified\n";
            }

            if (string.IsNullOrEmpty(_txtbxSMTPServer.Text))
            {

                sExceptionMessage += "SMPT Server: not specified\n";
            }


            // Login and password are required only when authentication is checked. Their boxes are
            // disabled otherwise.
            if(_chkbxAuthenticationRequired.Checked)
            {
               if (string.IsNullOrEmpty(_txtbxLogin.Text))
               {
                   sExceptionMessage += "Login: not specified\n";
               }

               if (string.IsNullOrEmpty(_txtbxPassword.Text))
               {
                   sExceptionMessage += "Password: not specified\n";
               }

            }

            // Any text at all passes, including lines that are only blank. SaveSettings then drops
            // every blank line and writes an empty recipient array.
            if (string.IsNullOrEmpty(_txtToRecipients.Text))
            {
                sExceptionMessage += "Recipent: not specified\n";
            }

            // Missing fields only block saving while email notifications are enabled. With them
            // disabled, an incomplete form is accepted.
            if (!string.IsNullOrEmpty(sExceptionMessage) && _chkbxEmailNotifications.Checked)
            {
                // The message lists all fields found missing, one per line.
                throw new ManagerApp.Exceptions.InvalidUserInputException(sExceptionMessage);
            }   
        }

        /// <summary>
        /// Hides the state transfer and node membership options. Hidden boxes keep their Checked
        /// value, so SaveSettings still writes them.
        /// </summary>
        public void SetCheckBoxVisibleForLocalAndCLientCache()
        {
            // Only visibility changes. Enabled state and Checked values are untouched.
            _chkbxStateTransferStarted.Visible = false;
            _chkbxNodeJoined.Visible = false;
            _chkbxNodeLeft.Visible = false;
        }

        /// <summary>
        /// Saves the email settings to the cache configuration.
        /// </summary>
        public virtual void SaveSettings()
        {
            // With no configuration, nothing is written and IsDirty keeps its current value.
            if (_settings == null)
            {
                return;
            }

            // Load and save create the same missing sections, so either can run first on a
            // configuration that lacks them.
            if (_settings.AlertsNotifications == null)
            {
                _settings.AlertsNotifications = new AlertsNotifications();
            }

            if (_settings.AlertsNotifications.EMailNotifications == null)
            {
                _settings.AlertsNotifications.EMailNotifications = new EmailNotifications();
            }

            _settings.AlertsNotifications.EMailNotifications.EmailNotificationEnabled = _chkbxEmailNotifications.Checked;
            _settings.AlertsNotifications.EMailNotifications.Sender = _txtbxSenderEmail.Text;
            _settings.AlertsNotifications.EMailNotifications.SmtpServer = _txtbxSMTPServer.Text;
            // Convert.ToInt32 throws on non-numeric text. The port box's Validating handler
            // rejects such text and negative values before focus can leave it.
            _settings.AlertsNotifications.EMailNotifications.SmtpPort = Convert.ToInt32(_txtbxPort.Text);
            _settings.AlertsNotifications.EMailNotifications.Authentication = _chkbxAuthenticationRequired.Checked;
            _settings.AlertsNotifications.EMailNotifications.SSL = _chkbxSSLRequired.Checked;
            _settings.AlertsNotifications.EMailNotifications.Login = _txtbxLogin.Text;

            // An empty password box leaves the stored password untouched, so the previously saved
            // value is kept. Non-empty text is encrypted, and the resulting bytes are stored as
            // Base64.
            if (this._txtbxPassword.Text.Length > 0)
            {
                _settings.AlertsNotifications.EMailNotifications.Password = Convert.ToBase64String(EncryptionUtil.Encrypt(this._txtbxPassword.Text));
            }
           

            string[] recipients = _txtToRecipients.Lines;

            

            // Each line is trimmed, blank lines are dropped and exact duplicates are removed,
            // keeping the first one. For example, " a@x ", "", "a@x" and "b@x" become "a@x" and
            // "b@x".
            if (recipients.Length > 0)
            {
                List<string> recipientList = new List<string>();
                foreach (string recipient in recipients)
                {
                    // The duplicate test compares the trimmed text, and string comparison here is
                    // case-sensitive. "A@x" and "a@x" are both kept.
                    if (recipient.Trim().Length > 0 && !recipientList.Contains(recipient.Trim()))
                    {
                        recipientList.Add(recipient.Trim());
                    }
                }
                // The cleaned list is written back to the text box, so what the user sees matches
                // what was saved.
                _txtToRecipients.Lines = recipientList.ToArray();


                // This replaces the whole recipient array. When the box has no lines, this block
                // is skipped and the recipients already in the configuration are kept.
                _settings.AlertsNotifications.EMailNotifications.Recipients = new NotificationRecipient[recipientList.Count];
                // One NotificationRecipient is created per cleaned line, in the order the lines
                // appear in the box.
                for (int i = 0; i < recipientList.Count; i++)
                {
                    _settings.AlertsNotifications.EMailNotifications.Recipients[i] = new NotificationRecipient();
                    _settings.AlertsNotifications.EMailNotifications.Recipients[i].ID = ((string)recipientList[i]).Trim();
                }
            }

            // A missing event-type section is created before the flags are written into it.
            if (_settings.AlertsNotifications.AlertsTypes == null)
            {
                _settings.AlertsNotifications.AlertsTypes = new AlertsTypes();
            }

            // Hidden checkboxes are written here too, so a tab with node options hidden still
            // saves whatever they hold.
            _settings.AlertsNotifications.AlertsTypes.CacheStart = _chkbxCacheStart.Checked;
            _settings.AlertsNotifications.AlertsTypes.CacheStop = _chkbxCacheStop.Checked;
            _settings.AlertsNotifications.AlertsTypes.NodeJoined = _chkbxNodeJoined.Checked;
          
            _settings.AlertsNotifications.AlertsTypes.NodeLeft = _chkbxNodeLeft.Checked;
            _settings.AlertsNotifications.AlertsTypes.StartTransferStarted = _chkbxStateTransferStarted.Checked;
            _settings.AlertsNotifications.AlertsTypes.StartTransferStop = _chkbxStateTransferStarted.Checked;
            _settings.AlertsNotifications.AlertsTypes.StartTransferError = _chkbxStateTransferStarted.Checked;
            _settings.AlertsNotifications.AlertsTypes.ServiceStartError = _chkbxServiceStartError.Checked;
            _settings.AlertsNotifications.AlertsTypes.CacheSize = _chkbxCacheSize.Checked;
            _settings.AlertsNotifications.AlertsTypes.GeneralError = _chkbxGeneralError.Checked;
            _settings.AlertsNotifications.AlertsTypes.LicensingError = _chkbxLicensingError.Checked;
            _settings.AlertsNotifications.AlertsTypes.ConfigurationError = _chkbxConfigurationError.Checked;
            _settings.AlertsNotifications.AlertsTypes.SecurityError = _chkbxSecurityError.Checked;
            _settings.AlertsNotifications.AlertsTypes.GeneralInfo = _chkbxGeneralInformation.Checked;
            _settings.AlertsNotifications.AlertsTypes.UnHandledException = _chkbxUnhandledExceptions.Checked;
            // Only the tab's own flag is cleared. IsHotApplyDirty on the main frame is left as it
            // was.
            IsDirty = false;
        }

        #endregion

        /// <summary>
        /// Enables or disables every input on the tab to match the master checkbox.
        /// </summary>
        private void _chkbxEmailNotifications_CheckedChanged(object sender, EventArgs e)
        {
            // Each input's Enabled state mirrors the master checkbox. Disabled inputs keep their
            // text and Checked values, so they are still saved.
            _txtbxSenderEmail.Enabled = _chkbxEmailNotifications.Checked;
            _txtbxSMTPServer.Enabled = _chkbxEmailNotifications.Checked;
            _txtbxPort.Enabled = _chkbxEmailNotifications.Checked;
            _chkbxSSLRequired.Enabled = _chkbxEmailNotifications.Checked;
            _chkbxAuthenticationRequired.Enabled = _chkbxEmailNotifications.Checked;

            // When notifications are turned off, the login and password boxes are always disabled.
            // When they are turned on, these boxes are enabled only if authentication is also
            // checked. They are not disabled in that branch, which relies on the authentication
            // handler having left them disabled.
            if (!_chkbxEmailNotifications.Checked)
            {
                _txtbxLogin.Enabled = _chkbxEmailNotifications.Checked;
                _txtbxPassword.Enabled = _chkbxEmailNotifications.Checked;
            }
            else
            {
                if (_chkbxAuthenticationRequired.Checked)
                {
                    _txtbxLogin.Enabled = _chkbxEmailNotifications.Checked;
                    _txtbxPassword.Enabled = _chkbxEmailNotifications.Checked;
                }
            }


            // The recipient box follows the master switch directly, with no second condition.
            _txtToRecipients.Enabled = _chkbxEmailNotifications.Checked;

            // Hidden event checkboxes are enabled and disabled as well. That has no visible effect
            // until they are shown.
            _chkbxCacheStart.Enabled = _chkbxEmailNotifications.Checked;
            _chkbxCacheStop.Enabled = _chkbxEmailNotifications.Checked;
            _chkbxNodeJoined.Enabled = _chkbxEmailNotifications.Checked;

            _chkbxNodeLeft.Enabled = _chkbxEmailNotifications.Checked;
            _chkbxStateTransferStarted.Enabled = _chkbxEmailNotifications.Checked;
            _chkbxStateTransferStop.Enabled = _chkbxEmailNotifications.Checked;
            _chkbxStateTransferError.Enabled = _chkbxEmailNotifications.Checked;
            _chkbxServiceStartError.Enabled = _chkbxEmailNotifications.Checked;
            _chkbxCacheSize.Enabled = _chkbxEmailNotifications.Checked;
            _chkbxGeneralError.Enabled = _chkbxEmailNotifications.Checked;
            _chkbxLicensingError.Enabled = _chkbxEmailNotifications.Checked;
            _chkbxConfigurationError.Enabled = _chkbxEmailNotifications.Checked;
            _chkbxSecurityError.Enabled = _chkbxEmailNotifications.Checked;
            _chkbxGeneralInformation.Enabled = _chkbxEmailNotifications.Checked;
            _chkbxUnhandledExceptions.Enabled = _chkbxEmailNotifications.Checked;

            // Toggling the master switch is treated as an edit that needs both a save and a hot
            // apply.
            this.IsDirty = true;
            // MainWindow is dereferenced without a check, so a null main frame throws when the
            // master checkbox changes. That includes the change made by LoadNewSettings.
            this.MainWindow.IsHotApplyDirty = true;
        }

        /// <summary>
        /// Only IsDirty is set here, not IsHotApplyDirty, unlike the other change handlers.
        /// </summary>
        private void _chkbxAuthenticationRequired_CheckedChanged(object sender, EventArgs e)
        {
            // The login and password boxes follow this checkbox directly. Their text is kept while
            // they are disabled.
            _txtbxLogin.Enabled = _chkbxAuthenticationRequired.Checked;
            _txtbxPassword.Enabled = _chkbxAuthenticationRequired.Checked;
            IsDirty = true;
        }

        /// <summary>
        /// Any key press in any field counts as a change, even one that leaves the text the same,
        /// such as an arrow key.
        /// </summary>
        private void AlertsCfgCtrl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Wired to every text box and checkbox, and to the tab itself.
            IsDirty = true;
            MainWindow.IsHotApplyDirty = true;
        }

        /// <summary>
        /// Shared by the SSL checkbox and all the event checkboxes. Any toggle, including one made
        /// by LoadNewSettings, marks both a save and a hot apply as pending.
        /// </summary>
        private void OnCheckedChanged(object sender, EventArgs e)
        {
            this.IsDirty = true;
            MainWindow.IsHotApplyDirty = true;
        }

        /// <summary>
        /// Clears the dirty flag raised while controls were first populated.
        /// </summary>
        private void AlertsCfgCtrl_Load(object sender, EventArgs e)
        {
            // Runs when the control first loads. It clears only the tab's own flag, not the main
            // frame's hot-apply flag.
            IsDirty = false;
        }

        /// <summary>
        /// Accepts any integer of zero or above. Cancelling keeps focus in the box and selects its
        /// text so the user can retype it. No upper limit is checked here.
        /// </summary>
        private void _txtbxPort_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Holds the parsed value. It is only read for the range check below.
            int port;
            

            // Empty text, non-digits such as "abc" and values beyond the int range such as
            // "2147483648" all fail to parse and land here. For example, "587" passes.
            if (!int.TryParse(_txtbxPort.Text, out port))
            {
                e.Cancel = true;
                _txtbxPort.Select(0, _txtbxPort.Text.Length);
                UIShell.ErrorBox(this, "Invalid SMTP port");
            }
            else if (port < 0)
            {
                e.Cancel = true;
                _txtbxPort.Select(0, _txtbxPort.Text.Length);
                UIShell.ErrorBox(this, "Invalid SMTP port");
            }
        }
    }
}
