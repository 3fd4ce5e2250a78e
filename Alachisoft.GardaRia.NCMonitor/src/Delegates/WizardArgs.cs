/*
 * Declares one callback signature for wizard finish-status changes.
 */
using Alachisoft.NCControls.WizardEventArgs;

namespace Alachisoft.GardaRia.NCMonitor.Delegates
{
    public delegate void WizardFinishStatusChanged(object sender, WizardCtrlArgs args);
}
