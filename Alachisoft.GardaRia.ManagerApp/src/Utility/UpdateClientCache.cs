/*
 * Declares UpdateServerList, a callback that receives a client node, its status before the update,
 * result data and an exception.
 */
using System;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Management.ClientConfiguration.Dom;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
   delegate void UpdateServerList(ClientNode clientNode, Common.Enum.ClientNodeStatus prevStatus, object data, System.Exception ex);
   
}
