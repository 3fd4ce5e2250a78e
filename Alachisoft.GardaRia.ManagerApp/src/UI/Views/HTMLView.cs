/*
 * Shows a start page in a borderless form whose whole client area is an embedded WebBrowser
 * ActiveX control. ShowStartPage starts a named worker thread that runs LoadWebPage. That method
 * builds a query URL from evaluation and licensing values and the email stored in the registry. It
 * then hands navigation back to the form's own thread.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.Common;
using AppUtil = Alachisoft.GardaRia.ManagerApp.Utility.AppUtil;

using Alachisoft.GardaRia.Licensing;

using SHDocVw;
using AxSHDocVw;
using mshtml;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views
{
	internal class HTMLView : System.Windows.Forms.Form
	{
		/// <summary>
		/// Created and docked to fill the form in InitializeComponent, so any use needs the form
		/// constructed first.
		/// </summary>
		private AxSHDocVw.AxWebBrowser _axWebBrowser;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        public HTMLView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

        public void ShowStartPage()
        {
            string url;
            TimeSpan diff;
            // Days truncates, so 36 hours since the evaluation date gives 1, sent as eval=2.
            diff = DateTime.Now - LicenseManager.EvaluationDt;
            string editionID = LicenseManager.EditionId;
            string StoreLocation = RegHelper.ROOT_KEY + "\\UserInfo";
            string email = (RegHelper.GetRegValue(StoreLocation, "email", (short)0)) as String;
            string licStatus = AppUtil.lic.ToString().Trim();
            url = "http://www.vendor.example/gardaria/app/onlineres.php?eval=" + (diff.Days+1) + "&total=" + LicenseManager.EvaluationPeriod + "&eId=" + editionID + "&email=" + email + "&status=" + licStatus;

            Thread thread = new Thread(new ParameterizedThreadStart(LoadWebPage));
            thread.Name = "StartUpPage";
            thread.Start();
        }

        private void LoadWebPage(object obj)
        {
            TimeSpan diff;
            diff = DateTime.Now - LicenseManager.EvaluationDt;
            string editionID = LicenseManager.EditionId;
            string StoreLocation = RegHelper.ROOT_KEY + "\\UserInfo";
            // The as-cast yields null when the registry value is not a string, and concatenating
            // null adds nothing, so the email parameter is then empty.
            string email = (RegHelper.GetRegValue(StoreLocation, "email", (short)0)) as String;
            string licStatus = AppUtil.lic.ToString().Trim();
            string url = "http://www.vendor.example/gardaria/app/onlineres.php?eval=" + (diff.Days + 1) + "&total=" + LicenseManager.EvaluationPeriod + "&eId=" + editionID + "&email=" + email + "&status=" + licStatus;

            // The ActiveX control must be driven from the thread that owns the form, and
            // BeginInvoke needs the form's handle to exist already.
            this.BeginInvoke((MethodInvoker)delegate
            {
                // Navigate takes its optional arguments by ref, so a local variable is needed to
                // pass null.
                object Null = null;
                _axWebBrowser.Navigate(url, ref Null, ref Null, ref Null, ref Null);
            });
        }

		private mshtml.HTMLDocument document
		{
			get{ return (mshtml.HTMLDocument) this._axWebBrowser.Document; }
		}

		private mshtml.HTMLBody body
		{
			// The body is reached through the DispHTMLDocument interface of the same document
			// object.
			get{ return (mshtml.HTMLBody) ((mshtml.DispHTMLDocument) document).body; }
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HTMLView));
			this._axWebBrowser = new AxSHDocVw.AxWebBrowser();
			((System.ComponentModel.ISupportInitialize)(this._axWebBrowser)).BeginInit();
			this.SuspendLayout();
			// 
			// _axWebBrowser
			// 
			this._axWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this._axWebBrowser.Enabled = true;
			this._axWebBrowser.Location = new System.Drawing.Point(0, 0);
			this._axWebBrowser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_axWebBrowser.OcxState")));
			this._axWebBrowser.Size = new System.Drawing.Size(480, 397);
			this._axWebBrowser.TabIndex = 0;
			this._axWebBrowser.DocumentComplete += new AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler(this._axWebBrowser_DocumentComplete);
			// 
			// HTMLView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(480, 397);
			this.Controls.Add(this._axWebBrowser);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "HTMLView";
			this.Text = "Start Page";
			((System.ComponentModel.ISupportInitialize)(this._axWebBrowser)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void _axWebBrowser_DocumentComplete(object sender, AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEvent e)
		{
        }
	}
}
