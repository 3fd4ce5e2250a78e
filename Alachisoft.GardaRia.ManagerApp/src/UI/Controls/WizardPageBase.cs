using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Alachisoft.GardaRia.ManagerApp.UI.Controls
{
	/// <summary>
	/// Base of every wizard page. A page is a user control that a WizardForm shows one at a time;
	/// the form reads Title and Description for its header and FinishPage to decide whether the
	/// page ends the wizard.
	/// </summary>
	public class WizardPageBase : System.Windows.Forms.UserControl
	{
		private string _title;
		private string _description;
		private string _helpString = "";
		private int _index;
		private bool _finishPage = false;
		private bool _welcomePage = false;
		private bool _helpAvailable = false;
		private WizardForm _wizardPageParent;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public WizardPageBase()
		{
			// Required for Windows Form Designer support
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
			// 
			// WizardPageBase
			// 
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "WizardPageBase";
			this.Size = new System.Drawing.Size(474, 246);
		}
		#endregion

		[Category("Wizard")]
		[Description("Caption shown in bold in the wizard header while this page is current.")]
		[Browsable(true)]
		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		[Category("Wizard")]
		[Description("Second line of the wizard header; null leaves it empty.")]
		[Browsable(true)]
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		[Category("Wizard")]
		[Description("Address of the help topic for this page.")]
		[Browsable(true)]
		public string HelpString
		{
			get { return _helpString; }
			set { _helpString = value; }
		}

		/// <summary>
		/// The number the owning wizard gives the page. WizardForm moves by position in its Pages
		/// list, never by this number.
		/// </summary>
		[Category("Wizard")]
		[Browsable(true)]
		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}

		/// <summary>
		/// A finish page shows Finish in place of Next; pressing it raises the wizard's Finish
		/// event.
		/// </summary>
		[Category("Wizard")]
		[Browsable(true)]
		public bool FinishPage
		{
			get { return _finishPage; }
			set { _finishPage = value; }
		}

		/// <summary>
		/// A welcome page starts the wizard, so Back stays disabled on it.
		/// </summary>
		[Category("Wizard")]
		[Browsable(true)]
		public bool WelcomePage
		{
			get { return _welcomePage; }
			set { _welcomePage = value; }
		}

		[Category("Wizard")]
		[Browsable(true)]
		public bool HelpAvailable
		{
			get { return _helpAvailable; }
			set { _helpAvailable = value; }
		}

		/// <summary>
		/// The wizard that shows this page. Pages use it to switch the Next button; it is null for a
		/// page placed inside another page.
		/// </summary>
		[Browsable(false)]
		public WizardForm WizardPageParent
		{
			get { return _wizardPageParent; }
			set { _wizardPageParent = value; }
		}

		/// <summary>
		/// Called by the parent wizard each time this page becomes the current page, after it is
		/// shown. Pages override it to bring the Next button in line with their contents.
		/// </summary>
		internal virtual void OnActivate()
		{
		}
	}
}
