/*
 * Declares a callback for binding an IP on a client node, taking the node, result data and an
 * exception.
 */
using Alachisoft.GardaRia.Config.Dom;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
    delegate void BindIP(ClientNode clientNode, object data, System.Exception ex);
}
