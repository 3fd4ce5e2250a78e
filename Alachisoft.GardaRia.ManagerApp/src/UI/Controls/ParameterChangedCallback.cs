/*
 * Declares a callback with no parameters and no return value, for reporting that a parameter
 * changed.
 */
namespace Alachisoft.GardaRia.ManagerApp.UI.Controls
{
    public delegate void ParameterChangedCallback();
}
