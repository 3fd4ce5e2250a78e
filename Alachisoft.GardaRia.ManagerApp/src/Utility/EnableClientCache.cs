/*
 * Declares a callback for enabling a client cache, taking the node, data and an exception.
 */
using Alachisoft.GardaRia.Config.Dom;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
    delegate void EnableClientCache(ClientNode clientNode, object data, System.Exception exception);
}
