using System;
using System.IO;
using Alachisoft.GardaRia.Common.Net;
using Alachisoft.GardaRia.Config.NewDom;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Management.ServiceControl;

namespace Alachisoft.GardaRia.Tools.Common
{
    /// <summary>Receives the error messages of an operation.</summary>
    public delegate void LogErrors(string message);

    /// <summary>
    /// Operations several tools share.
    /// </summary>
    public class ToolOperations
    {
        /// <summary>
        /// Copies an assembly, and every file of the dependent-assembly folder when one is given,
        /// to each server node of a cache. An empty server is this machine and port -1 the default
        /// port. Errors are reported through <paramref name="logError"/>, one per node.
        /// </summary>
        public static void DeployAssembly(string server, int port, string asmPath, string cacheId, string depAsmPath, string userId, string password, LogErrors logError)
        {
            GardaRiaRPCService service = new GardaRiaRPCService(server);
            if (port != -1)
                service.Port = port;
            try
            {
                string[] files = string.IsNullOrEmpty(depAsmPath) ? new string[0] : Directory.GetFiles(depAsmPath);
                CacheServerConfig config;
                using (ICacheServer cacheServer = service.GetCacheServer(new TimeSpan(0, 0, 0, 30)))
                {
                    config = cacheServer.GetNewConfiguration(cacheId);
                    if (config == null)
                    {
                        logError("Error: Specified cache is not registered on the given server.");
                        return;
                    }
                }

                foreach (Address node in config.CacheDeployment.Servers.GetAllConfiguredNodes())
                {
                    service.ServerName = node.IpAddress.ToString();
                    try
                    {
                        using (ICacheServer cacheServer = service.GetCacheServer(new TimeSpan(0, 0, 0, 30)))
                        {
                            cacheServer.CopyAssemblies(cacheId, Path.GetFileName(asmPath), File.ReadAllBytes(asmPath));
                            foreach (string file in files)
                                cacheServer.CopyAssemblies(cacheId, Path.GetFileName(file), File.ReadAllBytes(file));
                        }
                    }
                    catch (Exception e)
                    {
                        logError("Error: Failed to deploy assemblies on '" + service.ServerName + "'. " + e.Message);
                    }
                }
            }
            catch (Exception e)
            {
                logError("Error: " + e.Message);
            }
            finally
            {
                service.Dispose();
            }
        }
    }
}
