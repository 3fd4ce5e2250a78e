/*
 * Declares a completion callback that receives the returned data together with the client node it
 * belongs to.
 */
using Alachisoft.GardaRia.Config.Dom;

namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
    public delegate void RegisterCreateClientCacheComplete(object dataOnRecieve, ClientNode clientNode);
}
