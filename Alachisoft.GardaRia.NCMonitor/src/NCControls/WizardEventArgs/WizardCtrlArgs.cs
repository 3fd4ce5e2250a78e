using System;

namespace Alachisoft.NCControls.WizardEventArgs
{
    /// <summary>
    /// Tells a wizard whether it may finish from the page that raised the event.
    /// </summary>
    public class WizardCtrlArgs : EventArgs
    {
        private bool _finishWizard;

        /// <summary>
        /// True when the wizard may finish now.
        /// </summary>
        public bool FinishWizard
        {
            get { return _finishWizard; }
            set { _finishWizard = value; }
        }
    }
}
