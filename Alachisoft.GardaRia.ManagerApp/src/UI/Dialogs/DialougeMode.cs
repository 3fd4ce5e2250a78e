/*
 * Says whether a dialog opens to add a new entry or to edit one.
 */
namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
    public enum DialougeMode
    {
        Add = 0,
        Edit = 1
    }
}
