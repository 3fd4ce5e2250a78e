using System.Drawing;
using System.Windows.Forms;

namespace Alachisoft.NCControls.OptionCtrl
{
    /// <summary>
    /// A page of an <see cref="OptionsCtrl"/>; its Text and Image name it in the list of pages.
    /// </summary>
    public class PropertyPage : UserControl
    {
        /// <summary>
        /// The picture shown beside the page's name in the list of pages; none by default.
        /// </summary>
        public virtual Image Image
        {
            get { return null; }
        }

        /// <summary>
        /// Called the first time the page is shown, to fill it.
        /// </summary>
        public virtual void OnSetActive()
        {
        }

        /// <summary>
        /// Called by OK and Apply, for every page that was shown, to store what it holds.
        /// </summary>
        public virtual void OnApply()
        {
        }
    }
}
