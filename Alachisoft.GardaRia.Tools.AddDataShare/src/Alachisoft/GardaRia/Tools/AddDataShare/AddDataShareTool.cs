/*
 * Adds a data-sharing configuration to a cache that is already registered, driven from the command
 * line. Run parses the arguments into the static ccParam, then validates them and points the
 * shared RPC service at the chosen server and port. It checks the config file's extension, reads
 * DataSharing objects from it with ConfigurationBuilder and validates them all. Then, for each
 * one, it fetches the cache's registered configuration, refuses if the cache is running, swaps in
 * the new section and re-registers the cache on every configured node or on the single server.
 * Each failure is written to stderr and the Application event log and clears the flag that gates
 * the final success message.
 */
using System;
using System.Collections;
using System.IO;
using Alachisoft.GardaRia.Tools.Common;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ServiceControl;
using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.Management.ServiceControl;
using Alachisoft.GardaRia.Config.NewDom;
using Alachisoft.GardaRia.Runtime.Exceptions;
using System.Diagnostics;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.Common.Management;
using Alachisoft.GardaRia.Common.Net;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Config.Dom;

namespace Alachisoft.GardaRia.Tools.AddDataShare
{
    /// <summary>
    /// This tool is used to Add Data Sharing configuration to an already 
    /// registered cache.
    /// </summary>
    sealed class AddDataShareTool
    {
        /// <summary>
        /// Replaced in Run by the parser's result, so ValidateParameters and everything after it
        /// must run only once Run has parsed the arguments.
        /// </summary>
        static AddDataShareParam ccParam = new AddDataShareParam();
        ToolOperations toolOp = new ToolOperations();

        /// <summary>
        /// Validates the parameters.
        /// </summary>
        static bool ValidateParameters()
        {
            // CacheId has an ArgumentAttribute with empty switch names, matching the bare
            // cache-name entry in the usage text.
            if (string.IsNullOrEmpty(ccParam.CacheId))
            {
                Console.Error.WriteLine("Error: Cache name not specified.");
                return false;
            }
           
            if (string.IsNullOrEmpty(ccParam.Path))
            {
                Console.Error.WriteLine("Error: Config path not specified.");
                return false;
            }
         

            // The logo is printed only after both checks pass, so a failed check shows the error
            // without the banner.
            AssemblyUsage.PrintLogo(ccParam.IsLogo);

            return true;
        }

        /// <summary>
        /// Logs event in teh event viewer.
        /// </summary>
        /// <param name="msg"></param>
        static void LogEvent(string msg)
        {
            // Every message goes to the Application log as an Error entry under one fixed source
            // name, whatever its cause.
            EventLogEntryType elType = EventLogEntryType.Error;
            using (EventLog eventLog = new EventLog("Application"))
            {
                eventLog.Source = "GardaRia: AddDataShare Tool";
                eventLog.WriteEntry(msg, elType);
            }
        }

        /// <summary>
        /// Prints error messages.
        /// </summary>
        /// <param name="msg"></param>
        static void PrintMessage(string msg)
        {
            Console.Error.WriteLine(msg);
        }

        /// <summary>
        /// Shared by all of Run: Port and ServerName are set from the arguments, ServerName is
        /// reassigned to each cluster node's IP, and Run's finally disposes it.
        /// </summary>
        static GardaRiaRPCService GardaRia = new GardaRiaRPCService("");
        /// <summary>
        /// Routes logged errors to PrintMessage, which means stderr.
        /// </summary>
        static LogErrors logErr = new LogErrors(PrintMessage);

        public static void Run(string[] args)
        {
            string serversFailed = string.Empty;
            // Starts true, and any catch in the per-config loop sets it false; the success line
            // prints only if it is still true at the end.
            bool uploadToAll = true;

            try
            {
                /// Parses the arguments and populates the CommandLineParamsBase instance.
                object tmp = new AddDataShareParam();

                // The parser fills the object through a ref parameter, which is why an object is
                // passed and cast back afterwards.
                CommandLineArgumentParser.CommandLineParser(ref tmp, args);
                ccParam = (AddDataShareParam)tmp;

                // The usage path returns before validation, so /? works without a cache name or
                // path.
                if (ccParam.IsUsage)
                {
                    AssemblyUsage.PrintLogo(ccParam.IsLogo);
                    AssemblyUsage.PrintUsage();
                    return;
                }


                /// Validates the arguments.
                if (!ValidateParameters())
                    return;
                // -1 is the default, meaning no /p was given; in that case the port comes from
                // CacheConfigManager, as the TCP port when UseTcp is set and otherwise the HTTP
                // port.
                if (ccParam.Port != -1)
                {
                    GardaRia.Port = ccParam.Port;
                }
                if (ccParam.Port == -1)
                {
                    GardaRia.Port = (GardaRia.UseTcp) ? CacheConfigManager.GardaRiaTcpPort : CacheConfigManager.HttpPort;
                }
                // With no /s, the service keeps the server name it was constructed with.
                if (ccParam.Server != null && ccParam.Server != string.Empty)
                {
                    GardaRia.ServerName = ccParam.Server;
                }

                #region [EXTRACTION AND VALIDATION OF CONFIG FILE]
                string fileExtension;
                // Equals is case-sensitive: "share.xml" passes, "share.XML" and "share.txt" throw,
                // and "share" with no extension throws the wrong-path error.
                if (Path.HasExtension(ccParam.Path))
                {
                    fileExtension = Path.GetExtension(ccParam.Path);
                    if (!fileExtension.Equals(".ncconf") && !fileExtension.Equals(".xml"))
                    {
                        throw new Exception("Wrong file format. Only .ncconf and .xml is supported.");
                    }
                }
                else
                {
                    throw new Exception("Wrong Path Specified for Configuration file.");
                }

                ICacheServer localCacheServer = null;
                // Connects with a 30-second timeout; this instance is replaced inside the loop
                // before it is used.
                localCacheServer = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));
                ConfigurationBuilder builder = new ConfigurationBuilder(ccParam.Path);
                builder.RegisterRootConfigurationObject(typeof(Alachisoft.GardaRia.Config.Dom.DataSharing));
                builder.ReadConfiguration();
                DataSharing[] configs = null;

                // Configuration holds the root DataSharing objects read from the file; they are
                // copied into a typed array for the validator and the loop.
                if (builder.Configuration != null)
                {
                    configs = new DataSharing[builder.Configuration.Length];
                    builder.Configuration.CopyTo(configs, 0);
                }
                else
                {
                    throw new Exception("Configuration cannot be loaded.");
                }


                Tools.Common.ConfigurationValidator validator = new Tools.Common.ConfigurationValidator();
                
                // All configs are validated before any per-cache work, so a validation exception
                // ends Run in the outer catch with nothing registered.
                validator.ValidateConfiguration(configs);

                // Each config in turn replaces the cache's DataSharing section and is registered,
                // so with several configs the last one registered remains.
                foreach (DataSharing config in configs)
                {
                    try
                    {
                        // get the current list of caches from the server
                        localCacheServer = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));

                        if (localCacheServer != null)
                        {

                            // The cache must be stopped, because its configuration is rewritten
                            // and registered again.
                            if (localCacheServer.IsRunning(ccParam.CacheId))
                            {
                                throw new Exception(ccParam.CacheId + " is Running on " + localCacheServer.GetClusterIP() + "\nStop the cache first and try again.");
                            }

                            // A null result means the cache is not registered on the server that
                            // was reached.
                            Config.NewDom.CacheServerConfig cConfig = localCacheServer.GetNewConfiguration(ccParam.CacheId);
                            if (cConfig == null)
                            {
                                throw new Exception("Specified cache is not registered on the given server.");
                            }


                            if (cConfig.CacheSettings.DataSharing == null)
                            {
                                cConfig.CacheSettings.DataSharing = new Config.Dom.DataSharing();
                            }
                            cConfig.CacheSettings.DataSharing = config;

                            byte[] uid = null;
                            byte[] pwd = null;

                            // Credentials are encrypted only when both the user id and the
                            // password are non-empty; otherwise null arrays are passed to
                            // RegisterCache.
                            if (ccParam.UserId != string.Empty && ccParam.Password != string.Empty)
                            {
                                uid = EncryptionUtil.Encrypt(ccParam.UserId);
                                pwd = EncryptionUtil.Encrypt(ccParam.Password);
                            }

                            // For a clustered cache, registration is repeated on every configured
                            // node, and ServerName is switched to each node's IP before connecting
                            // to it.
                            if (cConfig.CacheSettings.CacheType == "clustered-cache")
                            {
                                foreach (Address node in cConfig.CacheDeployment.Servers.GetAllConfiguredNodes())
                                {
                                    GardaRia.ServerName = node.IpAddress.ToString();
                                    try
                                    {
                                        localCacheServer = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));
                                   


                                        // This running check is repeated per node because the
                                        // first check only covered the server originally reached.
                                        if (localCacheServer.IsRunning(ccParam.CacheId))
                                        {
                                            throw new Exception(ccParam.CacheId + " is Running on " + GardaRia.ServerName + "Stop the cache first and try again.");
                                        }

                                        Console.WriteLine("Adding Data Sharing on cache '{0}' on server '{1}:{2}'.", ccParam.CacheId, GardaRia.ServerName, GardaRia.Port);
                                        // The same updated configuration and credentials go to
                                        // every node, and IsHotApply is passed through from the
                                        // arguments.
                                        localCacheServer.RegisterCache(ccParam.CacheId, cConfig, "", true, uid, pwd, ccParam.IsHotApply);
                                    }
                                    catch (Exception e)
                                    {
                                        Console.Error.WriteLine("Failed to Add Data Sharing on '{0}'. ", GardaRia.ServerName);
                                        Console.Error.WriteLine("Error Detail: '{0}'. ", e.Message);
                                        serversFailed += "/n" + node.IpAddress.ToString();
                                        LogEvent(e.Message);
                                        uploadToAll = false;

                                    }
                                    finally
                                    {
                                        // Each node's connection is disposed after its attempt,
                                        // whether or not registration succeeded.
                                        localCacheServer.Dispose();
                                    }
                                }
                            }
                            else
                            {

                                try
                                {
                                    // For a non-clustered cache, registration happens only on the
                                    // server already connected to.
                                    Console.WriteLine("Adding Data Sharing classes on cache '{0}' on server '{1}:{2}'.", ccParam.CacheId, localCacheServer.GetClusterIP(), GardaRia.Port);
                                    localCacheServer.RegisterCache(ccParam.CacheId, cConfig, "", true, uid, pwd, ccParam.IsHotApply);
                                }
                                catch (Exception e)
                                {
                                    Console.Error.WriteLine("Failed to Add Data Sharing classes on '{0}'. ", localCacheServer.GetClusterIP());
                                    Console.Error.WriteLine("Error Detail: '{0}'. ", e.Message);
                                    LogEvent(e.Message);
                                    uploadToAll = false;
                                }
                                finally
                                {
                                    localCacheServer.Dispose();
                                }
                            }
                        }
                    }
                    catch (SecurityException se)
                    {
                        Console.Error.WriteLine("Failed to Create '{0}'. Security Exception: One or more given parameters/user rights are not valid.", ccParam.CacheId);
                        LogEvent(se.Message);
                        uploadToAll = false;
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("Failed to add Data Sharing Classes on  '{0}'", ccParam.CacheId);
                        Console.Error.WriteLine(e.Message);
                        LogEvent(e.Message);
                        uploadToAll = false;
                    }
                }

                // Printed only when no config or node failed.
                if (uploadToAll)
                {
                    Console.WriteLine("Data Sharing classes added from configuration.");
                }


                #endregion                
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);

            }
            finally
            {
                GardaRia.Dispose();
            }
        }
        /// <summary>
        /// Splits a comma-separated list into ServerNode entries, with the flag set only on an
        /// exact, case-sensitive match to mirrorNode. For example, "a,b,c" with "b" gives
        /// (a,false), (b,true), (c,false). Entries are not trimmed, so in "a, b" the second entry
        /// is " b", which does not match "b". An empty string yields one entry with an empty name.
        /// </summary>
        public static ArrayList GetServers(string servers, string mirrorNode)
        {
            ArrayList result = new ArrayList();
            string nodesList = servers;
            foreach (string node in nodesList.Split(','))
            {

                if (node.Equals(mirrorNode))
                {                    
                    result.Add(new ServerNode(node, true));  
                }
                else
                {
                    result.Add(new ServerNode(node, false));
                }
               
            }
            return result;
        }

    }
}
