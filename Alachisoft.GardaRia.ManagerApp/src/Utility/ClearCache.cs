/*
 * Declares a callback for clearing a cache, taking the client node, result data and an exception.
 */
using System;
using Alachisoft.GardaRia.Config.Dom;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
    delegate void ClearCache(ClientNode clientNode, object data, Exception exception);
}
