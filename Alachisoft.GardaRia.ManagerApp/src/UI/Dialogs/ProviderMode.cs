/*
 * Tells read-through providers from write-through providers, numbered 0 and 1.
 */
namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
    public enum ProviderMode
    {
        ReadThru = 0,
        WriteThru = 1
    }
}
