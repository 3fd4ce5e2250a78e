using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp.Utility;

namespace Alachisoft.GardaRia.ManagerApp.UI.Controls
{
	/// <summary>
	/// The body of a wizard: a header with the current page's title, the current page, and the
	/// Back, Next/Finish and Cancel buttons. The hosting form fills Pages and handles the events;
	/// the form moves between the pages.
	/// </summary>
	/// <remarks>
	/// Next and Back move by e.Step positions in Pages (1 unless a handler changes it), counted
	/// from the current page and kept inside the list. Setting e.Cancel, or a Step of 0, keeps the
	/// current page. A finish page shows Finish instead of Next; both follow the Next flag of
	/// WizardButtons, which the pages switch. The form never closes its host: the Finish and
	/// Cancel handlers do that.
	/// </remarks>
	public class WizardForm : System.Windows.Forms.UserControl
	{
		#region	/                 --- Nested types ---           /

		/// <summary>
		/// Wizard buttons that can be enabled. Pages add and remove Next with | and &amp;~.
		/// </summary>
		[Flags]
		public enum TWizardsButtons
		{
			Back = 1,
			Next = 2
		}

		/// <summary>
		/// Arguments of the Next, Back and Finish events.
		/// </summary>
		public class EventNextArgs : EventArgs
		{
			private bool _cancel = false;
			private int _step;
			private WizardPageBase _currentPage;

			public EventNextArgs(WizardPageBase currentPage, int step)
			{
				_currentPage = currentPage;
				_step = step;
			}

			/// <summary>
			/// Set to keep the wizard on the current page (for Finish: to keep the wizard open).
			/// </summary>
			public bool Cancel
			{
				get { return _cancel; }
				set { _cancel = value; }
			}

			/// <summary>
			/// How many pages to move, forward for Next and backward for Back; 1 when the event is
			/// raised. 0 keeps the current page.
			/// </summary>
			public int Step
			{
				get { return _step; }
				set { _step = value; }
			}

			/// <summary>
			/// The page shown when the button was pressed.
			/// </summary>
			public WizardPageBase CurrentPage
			{
				get { return _currentPage; }
			}
		}

		/// <summary>
		/// Arguments of the Cancel event.
		/// </summary>
		public class EventWizardCancelArgs : EventArgs
		{
		}

		/// <summary>
		/// The pages of a wizard; a page added to it learns the wizard that shows it
		/// (WizardPageParent), so the page may switch the buttons before it is first shown.
		/// </summary>
		public class PageCollection : System.Collections.ObjectModel.Collection<WizardPageBase>
		{
			private readonly WizardForm _owner;

			internal PageCollection(WizardForm owner)
			{
				_owner = owner;
			}

			public void AddRange(WizardPageBase[] pages)
			{
				foreach (WizardPageBase page in pages)
					Add(page);
			}

			protected override void InsertItem(int index, WizardPageBase page)
			{
				page.WizardPageParent = _owner;
				base.InsertItem(index, page);
			}
		}

		public delegate void WizardNextEventHandler(object sender, EventNextArgs e);
		public delegate void WizardCancelEventHandler(object sender, EventWizardCancelArgs e);

		#endregion

		#region	/                 --- Events ---           /

		/// <summary>Raised when Next is pressed, before the move.</summary>
		public event WizardNextEventHandler Next;
		/// <summary>Raised when Back is pressed, before the move.</summary>
		public event WizardNextEventHandler Back;
		/// <summary>Raised when Finish is pressed on a finish page.</summary>
		public event WizardNextEventHandler Finish;
		/// <summary>Raised when Cancel is pressed (and confirmed, if ShowCancelConfirm).</summary>
		public event WizardCancelEventHandler Cancel;

		#endregion

		private System.Windows.Forms.Panel _pnlHeader;
		private System.Windows.Forms.Label _lblTitle;
		private System.Windows.Forms.Label _lblDescription;
		private System.Windows.Forms.Label _lblHeaderLine;
		private System.Windows.Forms.Panel _pnlPages;
		private System.Windows.Forms.Panel _pnlButtons;
		private System.Windows.Forms.Label _lblButtonsLine;
		private System.Windows.Forms.Button _btnBack;
		private System.Windows.Forms.Button _btnNext;
		private System.Windows.Forms.Button _btnFinish;
		private System.Windows.Forms.Button _btnCancel;

		private PageCollection _pages;
		/// <summary>
		/// Position of the current page in _pages; -1 until the first page is shown.
		/// </summary>
		private int _pageIndex = -1;
		/// <summary>
		/// The page to start on, as set before the wizard is shown.
		/// </summary>
		private int _startIndex = 0;
		private bool _showCancelConfirm = false;
		private TWizardsButtons _wizardButtons = TWizardsButtons.Next;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public WizardForm()
		{
			_pages = new PageCollection(this);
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
			this._pnlHeader = new System.Windows.Forms.Panel();
			this._lblTitle = new System.Windows.Forms.Label();
			this._lblDescription = new System.Windows.Forms.Label();
			this._lblHeaderLine = new System.Windows.Forms.Label();
			this._pnlPages = new System.Windows.Forms.Panel();
			this._pnlButtons = new System.Windows.Forms.Panel();
			this._lblButtonsLine = new System.Windows.Forms.Label();
			this._btnBack = new System.Windows.Forms.Button();
			this._btnNext = new System.Windows.Forms.Button();
			this._btnFinish = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._pnlHeader.SuspendLayout();
			this._pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// _pnlHeader
			// 
			this._pnlHeader.BackColor = System.Drawing.SystemColors.Window;
			this._pnlHeader.Controls.Add(this._lblTitle);
			this._pnlHeader.Controls.Add(this._lblDescription);
			this._pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this._pnlHeader.Location = new System.Drawing.Point(0, 0);
			this._pnlHeader.Name = "_pnlHeader";
			this._pnlHeader.Size = new System.Drawing.Size(490, 56);
			this._pnlHeader.TabIndex = 0;
			// 
			// _lblTitle
			// 
			this._lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._lblTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblTitle.Location = new System.Drawing.Point(16, 10);
			this._lblTitle.Name = "_lblTitle";
			this._lblTitle.Size = new System.Drawing.Size(460, 16);
			this._lblTitle.TabIndex = 0;
			// 
			// _lblDescription
			// 
			this._lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._lblDescription.Location = new System.Drawing.Point(32, 28);
			this._lblDescription.Name = "_lblDescription";
			this._lblDescription.Size = new System.Drawing.Size(444, 24);
			this._lblDescription.TabIndex = 1;
			// 
			// _lblHeaderLine
			// 
			this._lblHeaderLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._lblHeaderLine.Dock = System.Windows.Forms.DockStyle.Top;
			this._lblHeaderLine.Location = new System.Drawing.Point(0, 56);
			this._lblHeaderLine.Name = "_lblHeaderLine";
			this._lblHeaderLine.Size = new System.Drawing.Size(490, 2);
			this._lblHeaderLine.TabIndex = 1;
			// 
			// _pnlPages
			// 
			this._pnlPages.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pnlPages.Location = new System.Drawing.Point(0, 58);
			this._pnlPages.Name = "_pnlPages";
			this._pnlPages.Padding = new System.Windows.Forms.Padding(8, 4, 8, 0);
			this._pnlPages.Size = new System.Drawing.Size(490, 255);
			this._pnlPages.TabIndex = 2;
			// 
			// _pnlButtons
			// 
			this._pnlButtons.Controls.Add(this._lblButtonsLine);
			this._pnlButtons.Controls.Add(this._btnBack);
			this._pnlButtons.Controls.Add(this._btnNext);
			this._pnlButtons.Controls.Add(this._btnFinish);
			this._pnlButtons.Controls.Add(this._btnCancel);
			this._pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._pnlButtons.Location = new System.Drawing.Point(0, 313);
			this._pnlButtons.Name = "_pnlButtons";
			this._pnlButtons.Size = new System.Drawing.Size(490, 44);
			this._pnlButtons.TabIndex = 3;
			// 
			// _lblButtonsLine
			// 
			this._lblButtonsLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._lblButtonsLine.Dock = System.Windows.Forms.DockStyle.Top;
			this._lblButtonsLine.Location = new System.Drawing.Point(0, 0);
			this._lblButtonsLine.Name = "_lblButtonsLine";
			this._lblButtonsLine.Size = new System.Drawing.Size(490, 2);
			this._lblButtonsLine.TabIndex = 0;
			// 
			// _btnBack
			// 
			this._btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnBack.Location = new System.Drawing.Point(233, 12);
			this._btnBack.Name = "_btnBack";
			this._btnBack.Size = new System.Drawing.Size(75, 23);
			this._btnBack.TabIndex = 1;
			this._btnBack.Text = "< &Back";
			this._btnBack.Click += new System.EventHandler(this.OnClickBack);
			// 
			// _btnNext
			// 
			this._btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnNext.Location = new System.Drawing.Point(308, 12);
			this._btnNext.Name = "_btnNext";
			this._btnNext.Size = new System.Drawing.Size(75, 23);
			this._btnNext.TabIndex = 2;
			this._btnNext.Text = "&Next >";
			this._btnNext.Click += new System.EventHandler(this.OnClickNext);
			// 
			// _btnFinish
			// 
			this._btnFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnFinish.Location = new System.Drawing.Point(308, 12);
			this._btnFinish.Name = "_btnFinish";
			this._btnFinish.Size = new System.Drawing.Size(75, 23);
			this._btnFinish.TabIndex = 3;
			this._btnFinish.Text = "&Finish";
			this._btnFinish.Visible = false;
			this._btnFinish.Click += new System.EventHandler(this.OnClickFinish);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.Location = new System.Drawing.Point(399, 12);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 4;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.Click += new System.EventHandler(this.OnClickCancel);
			// 
			// WizardForm
			// 
			this.Controls.Add(this._pnlPages);
			this.Controls.Add(this._lblHeaderLine);
			this.Controls.Add(this._pnlHeader);
			this.Controls.Add(this._pnlButtons);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "WizardForm";
			this.Size = new System.Drawing.Size(490, 357);
			this._pnlHeader.ResumeLayout(false);
			this._pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region	/                 --- Properties ---           /

		/// <summary>
		/// The pages in the order the wizard moves through them.
		/// </summary>
		[Browsable(false)]
		public PageCollection Pages
		{
			get { return _pages; }
		}

		/// <summary>
		/// Position of the current page in Pages. Set before the wizard is shown it names the first
		/// page; a position outside Pages then starts on the first page.
		/// </summary>
		[Category("Wizard")]
		public int PageIndex
		{
			get { return _pageIndex >= 0 ? _pageIndex : _startIndex; }
			set
			{
				if (_pageIndex >= 0 && value >= 0 && value < _pages.Count)
					ActivatePage(value);
				else
					_startIndex = value;
			}
		}

		/// <summary>
		/// Asks the user before the Cancel event is raised.
		/// </summary>
		[Category("Wizard")]
		public bool ShowCancelConfirm
		{
			get { return _showCancelConfirm; }
			set { _showCancelConfirm = value; }
		}

		/// <summary>
		/// The enabled buttons. The Next flag stays as the pages leave it when the wizard moves;
		/// Back is set by the wizard for each page it shows.
		/// </summary>
		[Browsable(false)]
		public TWizardsButtons WizardButtons
		{
			get { return _wizardButtons; }
			set
			{
				_wizardButtons = value;
				UpdateButtons();
			}
		}

		#endregion

		#region	/                 --- Methods ---           /

		/// <summary>
		/// Does what pressing Next (or Finish, on a finish page) does, when that button is enabled.
		/// </summary>
		public void DoNext()
		{
			if (CurrentPage == null || (_wizardButtons & TWizardsButtons.Next) == 0)
				return;

			if (CurrentPage.FinishPage)
				DoFinish();
			else
				MovePage(true);
		}

		private WizardPageBase CurrentPage
		{
			get { return _pageIndex >= 0 ? _pages[_pageIndex] : null; }
		}

		/// <summary>
		/// Shows the first page once the host form shows the wizard.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if (_pages.Count > 0)
				ActivatePage(_startIndex >= 0 && _startIndex < _pages.Count ? _startIndex : 0);
			base.OnLoad(e);
		}

		/// <summary>
		/// Raises Next or Back and moves by the step the handlers leave, unless they cancel. An
		/// exception from a handler (which has shown its own message) also keeps the page.
		/// </summary>
		private void MovePage(bool forward)
		{
			EventNextArgs args = new EventNextArgs(CurrentPage, 1);
			try
			{
				WizardNextEventHandler handler = forward ? Next : Back;
				if (handler != null)
					handler(this, args);
			}
			catch (Exception)
			{
				return;
			}

			if (args.Cancel || args.Step <= 0)
				return;

			int target = forward ? _pageIndex + args.Step : _pageIndex - args.Step;
			if (target < 0)
				target = 0;
			if (target > _pages.Count - 1)
				target = _pages.Count - 1;
			if (target != _pageIndex)
				ActivatePage(target);
		}

		/// <summary>
		/// Raises Finish. The wizard then stays as it is: the handler closes the host form, or
		/// sets e.Cancel and returns to leave it open.
		/// </summary>
		private void DoFinish()
		{
			EventNextArgs args = new EventNextArgs(CurrentPage, 0);
			try
			{
				if (Finish != null)
					Finish(this, args);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Makes the page at the given position current: hides the previous page, shows this one
		/// with its title, sets Back, then lets the page set Next in OnActivate.
		/// </summary>
		private void ActivatePage(int index)
		{
			WizardPageBase page = _pages[index];
			WizardPageBase previous = CurrentPage;
			if (previous != null && previous != page)
				previous.Visible = false;

			_pageIndex = index;
			_lblTitle.Text = page.Title;
			_lblDescription.Text = page.Description;

			if (index > 0 && !page.WelcomePage)
				_wizardButtons |= TWizardsButtons.Back;
			else
				_wizardButtons &= ~TWizardsButtons.Back;

			if (!_pnlPages.Controls.Contains(page))
				_pnlPages.Controls.Add(page);
			page.Visible = true;
			page.BringToFront();

			page.OnActivate();
			UpdateButtons();
		}

		private void UpdateButtons()
		{
			WizardPageBase page = CurrentPage;
			bool finishPage = page != null && page.FinishPage;
			bool next = (_wizardButtons & TWizardsButtons.Next) != 0;

			_btnBack.Enabled = (_wizardButtons & TWizardsButtons.Back) != 0;
			_btnNext.Visible = !finishPage;
			_btnFinish.Visible = finishPage;
			_btnNext.Enabled = next && _pageIndex < _pages.Count - 1;
			_btnFinish.Enabled = next;
		}

		#endregion

		#region	/                 --- Button handlers ---           /

		private void OnClickBack(object sender, EventArgs e)
		{
			if (CurrentPage != null)
				MovePage(false);
		}

		private void OnClickNext(object sender, EventArgs e)
		{
			DoNext();
		}

		private void OnClickFinish(object sender, EventArgs e)
		{
			DoNext();
		}

		private void OnClickCancel(object sender, EventArgs e)
		{
			if (_showCancelConfirm && UIShell.AskYesNo(this, "Are you sure you want to cancel the wizard?") != DialogResult.Yes)
				return;

			if (Cancel != null)
				Cancel(this, new EventWizardCancelArgs());
		}

		#endregion
	}
}
