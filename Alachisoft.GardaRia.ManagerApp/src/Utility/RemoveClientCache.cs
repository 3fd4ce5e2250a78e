/*
 * Declares a callback for removing a client cache, taking the node, data and an exception.
 */
using Alachisoft.GardaRia.Config.Dom;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
    delegate void RemoveClientCache(ClientNode clientNode, object data, System.Exception exception);
}
