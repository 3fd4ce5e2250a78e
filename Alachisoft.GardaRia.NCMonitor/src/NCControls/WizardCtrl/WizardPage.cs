using System.Windows.Forms;

namespace Alachisoft.NCControls.WizardCtrl
{
    /// <summary>
    /// A page of a <see cref="wizardControl"/>.
    /// </summary>
    public class WizardPage : UserControl
    {
        /// <summary>
        /// Called each time the page is shown.
        /// </summary>
        public virtual void OnSetActive()
        {
        }

        /// <summary>
        /// Called when the user leaves the page by Next or Finish; returning false keeps the page.
        /// </summary>
        public virtual bool OnSetInActive()
        {
            return true;
        }

        /// <summary>
        /// Called on Finish, for every page that was shown, in page order.
        /// </summary>
        public virtual void OnApply()
        {
        }
    }
}
