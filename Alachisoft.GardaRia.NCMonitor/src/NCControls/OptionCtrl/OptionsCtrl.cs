using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Alachisoft.NCControls.OptionCtrl
{
    /// <summary>
    /// An options sheet: the list of pages on the left, the chosen page beside it, and OK, Cancel
    /// and Apply below. A page is filled (OnSetActive) the first time it is shown, so that what
    /// the user changed survives switching pages. OK and Apply store every page that was shown
    /// (OnApply); OK then closes the parent form with DialogResult.OK, Cancel closes it with
    /// DialogResult.Cancel, or with OK once Apply has stored something.
    /// </summary>
    public class OptionsCtrl : UserControl
    {
        private List<PropertyPage> _pages = new List<PropertyPage>();
        private List<PropertyPage> _shownPages = new List<PropertyPage>();
        private ToolStrip _pageList;
        private Panel _pagePanel;
        private FlowLayoutPanel _buttonPanel;
        private bool _applied;

        public OptionsCtrl()
        {
            _pagePanel = new Panel();
            _pagePanel.Dock = DockStyle.Fill;
            _pageList = new ToolStrip();
            _pageList.Dock = DockStyle.Left;
            _pageList.GripStyle = ToolStripGripStyle.Hidden;
            _pageList.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            _buttonPanel = new FlowLayoutPanel();
            _buttonPanel.Dock = DockStyle.Bottom;
            _buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            _buttonPanel.Height = 35;
            AddButton("&Apply", new EventHandler(this.apply_Click));
            AddButton("Cancel", new EventHandler(this.cancel_Click));
            AddButton("OK", new EventHandler(this.ok_Click));
            Controls.Add(_pagePanel);
            Controls.Add(_pageList);
            Controls.Add(_buttonPanel);
        }

        /// <summary>
        /// The pages, in list order. Initialize shows them.
        /// </summary>
        public List<PropertyPage> Pages
        {
            get { return _pages; }
        }

        /// <summary>
        /// Lists the pages and shows the first.
        /// </summary>
        public void Initialize()
        {
            _pageList.Items.Clear();
            foreach (PropertyPage page in _pages)
            {
                ToolStripButton item = new ToolStripButton(page.Text, page.Image);
                item.TextImageRelation = TextImageRelation.ImageAboveText;
                item.Tag = page;
                item.Click += new EventHandler(this.pageItem_Click);
                _pageList.Items.Add(item);
            }

            if (_pages.Count > 0)
            {
                ShowPage(_pages[0]);
            }
        }

        private void AddButton(string text, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Click += click;
            _buttonPanel.Controls.Add(button);
        }

        private void ShowPage(PropertyPage page)
        {
            foreach (ToolStripButton item in _pageList.Items)
            {
                item.Checked = item.Tag == page;
                ((PropertyPage)item.Tag).Visible = item.Tag == page;
            }

            if (page.Parent != _pagePanel)
            {
                page.Dock = DockStyle.Fill;
                _pagePanel.Controls.Add(page);
            }

            if (!_shownPages.Contains(page))
            {
                _shownPages.Add(page);
                page.OnSetActive();
            }
        }

        private void ApplyPages()
        {
            foreach (PropertyPage page in _pages)
            {
                if (_shownPages.Contains(page))
                {
                    page.OnApply();
                }
            }
            _applied = true;
        }

        private void pageItem_Click(object sender, EventArgs e)
        {
            ShowPage((PropertyPage)((ToolStripButton)sender).Tag);
        }

        private void ok_Click(object sender, EventArgs e)
        {
            ApplyPages();
            if (ParentForm != null)
            {
                ParentForm.DialogResult = DialogResult.OK;
            }
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                ParentForm.DialogResult = _applied ? DialogResult.OK : DialogResult.Cancel;
            }
        }

        private void apply_Click(object sender, EventArgs e)
        {
            ApplyPages();
        }
    }
}
