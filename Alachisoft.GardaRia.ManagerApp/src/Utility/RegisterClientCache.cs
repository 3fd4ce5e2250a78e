/*
 * Declares a public callback for registering a client cache. It receives the client node, result
 * data and an exception.
 */
using System;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Common.Enum;
using Alachisoft.GardaRia.Management.ClientConfiguration.Dom;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
    public delegate void RegisterClientCache(ClientNode clientNode, object data, System.Exception expection);
}
