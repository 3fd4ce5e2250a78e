/*
 * Declares a callback for disabling a client cache, taking the node, data and an exception.
 */
using Alachisoft.GardaRia.Config.Dom;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
    delegate void DisableClientCache(ClientNode clientNode, object data, System.Exception exception);
}
