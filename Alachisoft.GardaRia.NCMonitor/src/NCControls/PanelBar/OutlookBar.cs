using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Alachisoft.NCControls.PanelBar
{
    /// <summary>
    /// A bar of bands, each a title button over a panel. One band is open at a time: the buttons
    /// of the bands up to it sit at the top, its panel fills the space below them, and the buttons
    /// of the bands after it sit at the bottom. Clicking a band's button opens that band.
    /// </summary>
    public class OutlookBar : Panel
    {
        private List<Button> _buttons = new List<Button>();
        private List<Control> _panels = new List<Control>();
        private int _buttonHeight = 25;
        private int _selectedBand;

        /// <summary>
        /// Height of each band's title button.
        /// </summary>
        public int ButtonHeight
        {
            get { return _buttonHeight; }
            set
            {
                _buttonHeight = value;
                PerformLayout();
            }
        }

        /// <summary>
        /// Index of the open band.
        /// </summary>
        public int SelectedBand
        {
            get { return _selectedBand; }
            set { SelectBand(value); }
        }

        /// <summary>
        /// Empties the bar, so that bands are added to a bar with none.
        /// </summary>
        public void Initialize()
        {
            Controls.Clear();
            _buttons.Clear();
            _panels.Clear();
            _selectedBand = 0;
        }

        /// <summary>
        /// Adds a band with the given title showing the given panel. The band opened stays open.
        /// </summary>
        public void AddBand(string title, Control panel)
        {
            Button button = new Button();
            button.Text = title;
            button.Click += new EventHandler(this.button_Click);
            panel.Visible = false;

            _buttons.Add(button);
            _panels.Add(panel);
            Controls.Add(button);
            Controls.Add(panel);
            PerformLayout();
        }

        /// <summary>
        /// Opens the band at the index.
        /// </summary>
        public void SelectBand(int index)
        {
            _selectedBand = index;
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);

            int top = 0;
            int bottom = ClientSize.Height - (_buttons.Count - 1 - _selectedBand) * _buttonHeight;
            for (int i = 0; i < _buttons.Count; i++)
            {
                if (i <= _selectedBand)
                {
                    _buttons[i].SetBounds(0, top, ClientSize.Width, _buttonHeight);
                    top += _buttonHeight;
                }
                else
                {
                    _buttons[i].SetBounds(0, bottom, ClientSize.Width, _buttonHeight);
                    bottom += _buttonHeight;
                }
            }

            for (int i = 0; i < _panels.Count; i++)
            {
                if (i == _selectedBand)
                {
                    _panels[i].SetBounds(0, top, ClientSize.Width, Math.Max(0, ClientSize.Height - top - (_buttons.Count - 1 - i) * _buttonHeight));
                }
                _panels[i].Visible = i == _selectedBand;
            }
        }

        private void button_Click(object sender, EventArgs e)
        {
            SelectBand(_buttons.IndexOf((Button)sender));
        }
    }
}
