/*
 * Stops one or more named bridges on a server from the command line. Run parses the arguments and
 * either prints help or creates the RPC service, lets ApplyParameters copy server, port and id
 * into it, then gets a server proxy and stops each collected id. These steps share static fields,
 * so ApplyParameters must run only after cParam and _bridgeService are set. Failures are written
 * to standard error, not thrown.
 */
using System;
using System.Collections;
using System.Security.Principal;

using Alachisoft.GardaRia.Runtime.Exceptions;
using Alachisoft.GardaRia.Tools.Common;
using Alachisoft.GardaRia.ServiceControl;
using Alachisoft.GardaRia.Management;

namespace Alachisoft.GardaRia.Tools.StopBridge
{
    internal sealed class StopBridgeTool
    {
        private static StopBridgeToolParam cParam = new StopBridgeToolParam();
        private static NCBridgeRPCService _bridgeService;
        private static IBridgeServer _bridgeServer;
        /// <summary>
        /// Ids to stop: ApplyParameters adds the single parsed id and Run walks the list.
        /// </summary>
        private static ArrayList s_BridgeId = new ArrayList();

        static bool ApplyParameters(string[] args)
        {
            _bridgeService.ServerName = cParam.Server;
            _bridgeService.Port = cParam.Port;

            if (string.IsNullOrEmpty(cParam.BridgeId)) { return false; }

            s_BridgeId.Add(cParam.BridgeId);

            // A port of -1 means none was given, so the service's transport picks the default: TCP
            // gives the management TCP port, otherwise the HTTP port is used.
            if (cParam.Port == -1) _bridgeService.Port = _bridgeService.UseTcp ? BridgeConfigurationManager.GardaRiaTcpPort : BridgeConfigurationManager.GardaRiaHttpPort;

            if (s_BridgeId.Count == 0)
            {
                Console.Error.WriteLine("Error: Bridge-id not specified.");
                return false;
            }

            AssemblyUsage.PrintLogo(cParam.IsLogo);

            return true;
        }

        public static void Run(string[] args)
        {
            try
            {
                object sqParam = new StopBridgeToolParam();
                // The parser fills the object through a ref parameter, which is why it is typed as
                // object here and cast back afterwards.
                CommandLineArgumentParser.CommandLineParser(ref sqParam, args);

                cParam = (StopBridgeToolParam)sqParam;

                if (cParam.IsUsage)
                {
                    AssemblyUsage.PrintLogo(cParam.IsLogo);
                    AssemblyUsage.PrintUsage();
                    return;
                }

                _bridgeService = new NCBridgeRPCService(cParam.Server);

                if (!ApplyParameters(args))
                    return;

                // Waits up to 30 seconds for a proxy, and a null result skips the stop loop
                // without any message.
                _bridgeServer = _bridgeService.GetBridgeServer(TimeSpan.FromSeconds(30));

                if (_bridgeServer != null)
                {
                    foreach (string bId in s_BridgeId)
                    {
                        // Each id has its own try, so one failure is reported and the remaining
                        // ids are still attempted.
                        try
                        {
                            Console.WriteLine("Stopping Bridge '{0}' on {1}:{2}.", bId, _bridgeService.ServerName, _bridgeService.Port);
                            _bridgeServer.StopBridge(bId, false);
                        }
                        catch (Runtime.Exceptions.SecurityException se)
                        {
                            Console.Error.WriteLine("Failed to stop bridge '{0}'. Error: {1} ", bId, se.Message);
                        }
                        catch (Exception e)
                        {
                            Console.Error.WriteLine("Failed to stop bridge '{0}'. Error: {1} ", bId, e.Message);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Error: {0}", e.Message);
            }
            finally
            {
                // Releases the service on every exit once it has been created, including the early
                // return when no bridge id is given.
                if (_bridgeService != null) _bridgeService.Dispose();
            }
        }
    }
}
