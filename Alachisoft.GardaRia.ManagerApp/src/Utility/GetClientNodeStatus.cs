/*
 * Declares a callback for a client node's status, taking the node, data, an exception and a
 * ClientNodeStatus value.
 */
using Alachisoft.GardaRia.Common.Enum;
using Alachisoft.GardaRia.Config.Dom;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
    delegate void GetClientNodeStatus(ClientNode clientNode, object data, System.Exception exception, ClientNodeStatus statusInfo);
}
