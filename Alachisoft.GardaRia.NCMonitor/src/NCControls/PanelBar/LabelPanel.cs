using System.Windows.Forms;

namespace Alachisoft.NCControls.PanelBar
{
    /// <summary>
    /// A scrollable panel that stacks its labels one under another, as wide as the panel.
    /// </summary>
    public class LabelPanel : Panel
    {
        public LabelPanel()
        {
            this.AutoScroll = true;
        }

        /// <summary>
        /// Puts the label under the last one added.
        /// </summary>
        public void AddLabel(Label label)
        {
            int top = Controls.Count == 0 ? AutoScrollPosition.Y : Controls[Controls.Count - 1].Bottom;
            label.SetBounds(0, top, ClientSize.Width, label.Height);
            Controls.Add(label);
        }
    }
}
