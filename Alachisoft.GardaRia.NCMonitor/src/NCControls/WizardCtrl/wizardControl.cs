using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Alachisoft.NCControls.WizardCtrl
{
    /// <summary>
    /// Steps through its pages with Back, Next, Finish and Cancel buttons. Leaving a page by Next
    /// or Finish asks the page (OnSetInActive) first; each page shown is told so (OnSetActive).
    /// Finish applies every page that was shown (OnApply) and closes the parent form with
    /// DialogResult.OK; Cancel closes it with DialogResult.Cancel. Finish is disabled before the
    /// last page; on the last page it is as the page (or the wizard's form) sets it.
    /// </summary>
    public class wizardControl : UserControl
    {
        private List<WizardPage> _pages = new List<WizardPage>();
        private List<WizardPage> _shownPages = new List<WizardPage>();
        private int _currentIndex = -1;
        private Panel _pagePanel;
        private FlowLayoutPanel _buttonPanel;
        private Button _back;
        private Button _next;
        private Button _finish;
        private Button _cancel;

        /// <summary>
        /// Raised by Next once the page being left has accepted, before the next page is shown;
        /// CurrentPage is still the page being left. Setting Cancel stays on it.
        /// </summary>
        public event CancelEventHandler PageChanging;

        public wizardControl()
        {
            _pagePanel = new Panel();
            _pagePanel.Dock = DockStyle.Fill;
            _buttonPanel = new FlowLayoutPanel();
            _buttonPanel.Dock = DockStyle.Bottom;
            _buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            _buttonPanel.Height = 35;
            _cancel = AddButton("Cancel", new EventHandler(this.cancel_Click));
            _finish = AddButton("&Finish", new EventHandler(this.finish_Click));
            _next = AddButton("&Next >", new EventHandler(this.next_Click));
            _back = AddButton("< &Back", new EventHandler(this.back_Click));
            Controls.Add(_pagePanel);
            Controls.Add(_buttonPanel);
        }

        /// <summary>
        /// The pages, in the order they are stepped through. The first is shown when the control
        /// first becomes visible.
        /// </summary>
        public List<WizardPage> Pages
        {
            get { return _pages; }
        }

        /// <summary>
        /// The page shown; null before the first is shown.
        /// </summary>
        public WizardPage CurrentPage
        {
            get { return _currentIndex < 0 ? null : _pages[_currentIndex]; }
        }

        /// <summary>
        /// The Finish button.
        /// </summary>
        public Button Finish
        {
            get { return _finish; }
        }

        /// <summary>
        /// Goes to the next page, as the Next button does.
        /// </summary>
        public void Next()
        {
            if (_currentIndex + 1 >= _pages.Count || !CurrentPage.OnSetInActive())
            {
                return;
            }

            if (PageChanging != null)
            {
                CancelEventArgs e = new CancelEventArgs();
                PageChanging(this, e);
                if (e.Cancel)
                {
                    return;
                }
            }

            ShowPage(_currentIndex + 1);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && _currentIndex < 0 && _pages.Count > 0)
            {
                ShowPage(0);
            }
        }

        private Button AddButton(string text, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Click += click;
            _buttonPanel.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Shows the page at the index in place of the current one. The buttons are set for its
        /// position before the page is told it is active; Finish is left as it is on the last page,
        /// so that it follows the page.
        /// </summary>
        private void ShowPage(int index)
        {
            if (_currentIndex >= 0)
            {
                CurrentPage.Visible = false;
            }

            _currentIndex = index;
            WizardPage page = _pages[index];
            if (page.Parent != _pagePanel)
            {
                page.Dock = DockStyle.Fill;
                _pagePanel.Controls.Add(page);
            }
            page.Visible = true;
            if (!_shownPages.Contains(page))
            {
                _shownPages.Add(page);
            }

            _back.Enabled = index > 0;
            _next.Enabled = index < _pages.Count - 1;
            _finish.Enabled &= index == _pages.Count - 1;
            page.OnSetActive();
        }

        private void back_Click(object sender, EventArgs e)
        {
            if (_currentIndex > 0)
            {
                ShowPage(_currentIndex - 1);
            }
        }

        private void next_Click(object sender, EventArgs e)
        {
            Next();
        }

        private void finish_Click(object sender, EventArgs e)
        {
            if (CurrentPage == null || !CurrentPage.OnSetInActive())
            {
                return;
            }

            foreach (WizardPage page in _pages)
            {
                if (_shownPages.Contains(page))
                {
                    page.OnApply();
                }
            }

            if (ParentForm != null)
            {
                ParentForm.DialogResult = DialogResult.OK;
            }
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                ParentForm.DialogResult = DialogResult.Cancel;
            }
        }
    }
}
