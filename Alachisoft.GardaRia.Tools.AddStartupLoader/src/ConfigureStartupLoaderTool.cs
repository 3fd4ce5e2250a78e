/*
 * Registers a startup cache loader for a cache, either on one GardaRia server or on every
 * configured node of a clustered cache, and can then deploy the loader assembly. Run parses
 * arguments into the shared static cParam, validates them and connects through the static GardaRia
 * RPC service. It reads the cache's configuration and loads the assembly locally to check the
 * named class's interfaces. It then writes the loader settings into that configuration and
 * registers it. GetParams and GetProviderParams turn the /l string into the stored Parameter
 * array. Errors go to standard error and the Application event log.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Diagnostics;

using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Management.ServiceControl;
using Alachisoft.GardaRia.ServiceControl;
using Alachisoft.GardaRia.Tools;
using Alachisoft.GardaRia.Tools.Common;
using Alachisoft.GardaRia.Common;

namespace Alachisoft.GardaRia.Tools.AddStartupLoader
{
    internal sealed class ConfigureStartupLoaderTool
    {
        /// <summary>Instance of the parameters collection.</summary>
        private static ConfigureStartupLoaderParam cParam = new ConfigureStartupLoaderParam();

        /// <summary>
        /// One RPC service object shared by every connection in Run. Its ServerName and Port are
        /// changed while Run works through the cluster nodes, and it is disposed in Run's outer
        /// finally.
        /// </summary>
        private static GardaRiaRPCService GardaRia = new GardaRiaRPCService("");
        /// <summary>
        /// Passed to ToolOperations.DeployAssembly so that deployment errors are written through
        /// PrintMessage to standard error.
        /// </summary>
        private static LogErrors logErr = new LogErrors(PrintMessage);
        private ToolOperations toolOp = new ToolOperations();

        /// <summary>
        /// Checks cache name, class and assembly path, in that order. It reports only the first
        /// missing value and returns false. The logo is printed only after all three pass, so no
        /// banner appears above a validation error.
        /// </summary>
        private static bool ValidateParameters()
        {
            if (string.IsNullOrEmpty(cParam.CacheId))
            {
                Console.Error.WriteLine("Error: Cache name not specified.");
                return false;
            }
            if (string.IsNullOrEmpty(cParam.Class))
            {
                Console.Error.WriteLine("Error: Class name not specified.");
                return false;
            }
            if (string.IsNullOrEmpty(cParam.AsmPath))
            {
                Console.Error.WriteLine("Error: Assembly path not specified.");
                return false;
            }
            AssemblyUsage.PrintLogo(cParam.IsLogo);
            return true;
        }

        /// <summary>
        /// Each call opens the Application event log, writes msg as an Error entry under a fixed
        /// source name, and disposes the log handle.
        /// </summary>
        private static void LogEvent(string msg)
        {
            EventLogEntryType logType = EventLogEntryType.Error;

            using (EventLog eventLog = new EventLog("Application"))
            {
                eventLog.Source = "GardaRia: AddStartupLoader Tool";
                eventLog.WriteEntry(msg, logType);
            }
        }

        private static void PrintMessage(string msg)
        {
            Console.Error.WriteLine(msg);
        }

        public static void Run(string[] args)
        {
			// isOper starts true and is cleared by every failure path. The outer finally uses it
			// to choose between the success and the failure message. A single failing node in a
			// cluster is enough to make the whole run report failure.
			bool isOper = true;
			Assembly loadedAssembly = null;
			string clusterIps = string.Empty;
            try
            {
                object param = new ConfigureStartupLoaderParam();
                CommandLineArgumentParser.CommandLineParser(ref param, args);
                cParam = (ConfigureStartupLoaderParam)param;

                // The usage path returns with isOper still true. The !cParam.IsUsage test in the
                // finally block keeps it from printing a success message.
                if (cParam.IsUsage)
                {
                    AssemblyUsage.PrintLogo(cParam.IsLogo);
                    AssemblyUsage.PrintUsage();
                    return;
                }

                if (!ValidateParameters())
                {
                    isOper = false;
                    return;
                }
                // These two checks are exclusive on Port. With no /p, the default is the TCP or
                // HTTP port, depending on UseTcp. With /p 9800, port 9800 is used.
                if (cParam.Port == -1)
                {
                    GardaRia.Port = GardaRia.UseTcp ? CacheConfigManager.GardaRiaTcpPort : CacheConfigManager.HttpPort;
                }

                if (cParam.Server != null && cParam.Server != string.Empty)
                {
                    GardaRia.ServerName = cParam.Server;
                }

                if (cParam.Port != -1)
                {
                    GardaRia.Port = cParam.Port;
                }



                // Waits up to 30 seconds for a connection. A running cache, or a cache missing
                // from this server, stops the run before any local assembly is loaded.
                ICacheServer server = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));
                if (server == null)
                {
                    throw new Exception("Could not connect to the specified server.");
                }
                if (server != null)
                {
                    if (server.IsRunning(cParam.CacheId))
                    {
                        throw new Exception(cParam.CacheId + " is Running on " + server.GetClusterIP() + "\nStop the cache first and try again.");
                    }

                    Alachisoft.GardaRia.Config.NewDom.CacheServerConfig config = server.GetNewConfiguration(cParam.CacheId);

                    if (config == null)
                    {
						isOper = false;
                        throw new Exception("Specified cache is not registered on the given server.");
                    }

                    try
                    {
                        // LoadFrom loads the assembly into this process only so its types can be
                        // inspected. A load failure is reported and logged, and Run returns
                        // without registering anything.
                        loadedAssembly = Assembly.LoadFrom(cParam.AsmPath);
                    }
                    catch (Exception e)
                    {
						isOper = false;
                        string message = (String.Format("Could not load assembly \"" + cParam.AsmPath + "\". {0}", e.Message));
                        Console.Error.WriteLine("Error : {0}", message);
                        LogEvent(e.Message);
                        return;
                    }

                    if (loadedAssembly == null)
                    {
						isOper = false;
                        throw (new Exception("Could not load specified assembly."));
                    }
                    // GetType with false returns null for an unknown class name. GetInterface on
                    // null then throws, and that exception is reported as an assembly load
                    // failure.
                    System.Type classType = loadedAssembly.GetType(cParam.Class, false);

                    System.Type TypeInterface = null;
                    try
                    {
                        TypeInterface = classType.GetInterface("ICacheStartupProvider");
                    }
                    catch (Exception)
                    {
						isOper = false;
                        throw (new Exception("Could not load specified assembly."));
                    }

                    // ICacheStartupProvider is checked first and ICacheLoader second. A class that
                    // implements neither ends the run with an error, and the configuration is left
                    // unchanged.
                    if (TypeInterface == null)
                    {
                        TypeInterface = classType.GetInterface("ICacheLoader");
                        if (TypeInterface == null)
                        {
							isOper = false;
                            Console.WriteLine("Error: Specified class does not implement ICacheStartupProvider/ICacheLoader.");
                            return;
                        }
                    }

                    // Only an existing loader with the same class name is rejected. A loader with
                    // a different class keeps its CacheLoader object, and the settings below
                    // overwrite its values.
                    if (config.CacheSettings.CacheLoader != null && cParam.Class.Equals(config.CacheSettings.CacheLoader.Provider.ClassName))
                    {
						isOper = false;
                        throw (new Exception("Startup Loader with the same class is already registered."));
                    }

                    if (config.CacheSettings.CacheLoader == null)
                    {
                        config.CacheSettings.CacheLoader = new Config.Dom.CacheLoader();
                        config.CacheSettings.CacheLoader.Provider = new Config.Dom.ProviderAssembly();
                    }

                    config.CacheSettings.CacheLoader.Enabled = true;
                    config.CacheSettings.CacheLoader.Retries = cParam.Retries;
                    config.CacheSettings.CacheLoader.RetryInterval = cParam.RetryInterval;

                    config.CacheSettings.CacheLoader.Provider.AssemblyName = loadedAssembly.ToString();
                    config.CacheSettings.CacheLoader.Provider.ClassName = cParam.Class;
                    config.CacheSettings.CacheLoader.Provider.FullProviderName = loadedAssembly.ManifestModule.Name;

                    if (cParam.Parameters != null && !string.IsNullOrEmpty(cParam.Parameters))
                    {
                        config.CacheSettings.CacheLoader.Parameters = GetProviderParams(GetParams(cParam.Parameters));
                    }

                    byte[] uid = null;
                    byte[] pwd = null;

                    // Credentials are encrypted only when both are non-empty. Otherwise null is
                    // passed for both to RegisterCache.
                    if (cParam.UserId != String.Empty && cParam.Password != String.Empty)
                    {
                        uid = EncryptionUtil.Encrypt(cParam.UserId);
                        pwd = EncryptionUtil.Encrypt(cParam.Password);
                    }

                    // For a clustered cache, each configured node is contacted in turn through the
                    // shared service, checked for a running cache and sent the same configuration.
                    // A failure on one node is logged and the loop moves on to the next node.
                    if (config.CacheSettings.CacheType == "clustered-cache")
                    {
                        IList<Alachisoft.GardaRia.Common.Net.Address> nodes = config.CacheDeployment.Servers.GetAllConfiguredNodes();
                        foreach (Alachisoft.GardaRia.Common.Net.Address add in nodes)
                        {
                            GardaRia.ServerName = add.IpAddress.ToString();
                            try
                            {
                                server = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));
                                if (server.IsRunning(cParam.CacheId))
                                {
									isOper = false;
                                    throw new Exception(cParam.CacheId + " is Running on " + GardaRia.ServerName + "\nStop the cache first and try again.");
                                }

                                Console.WriteLine("Adding Startup Loader to cache '{0}' on server '{1}:{2}'.", cParam.CacheId, GardaRia.ServerName, GardaRia.Port);
                                server.RegisterCache(cParam.CacheId, config, "", true,uid,pwd,cParam.IsHotApply);
                            }
                            catch (Exception e)
                            {
								isOper = false;
                                Console.Error.WriteLine("Failed to Add Startup Loader on '{0}'. ", GardaRia.ServerName);
                                Console.Error.WriteLine("Error Detail: '{0}'. ", e.Message);
                                // The failing node's address is appended to clusterIps, which is
                                // not read afterwards.
                                clusterIps += "/n" + add.IpAddress.ToString();
                                LogEvent(e.Message);
                            }
                            finally
                            {
                                // Disposes only this node's connection. The shared GardaRia
                                // service stays open for the next node.
                                if (server != null)
                                    server.Dispose();
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            Console.WriteLine("Adding Startup Loader to cache '{0}' on server '{1}:{2}'.", cParam.CacheId, server.GetClusterIP(), GardaRia.Port);
                            server.RegisterCache(cParam.CacheId, config, "", true,uid,pwd,cParam.IsHotApply);
                        }
                        catch (Exception e)
                        {
							isOper = false;
                            Console.Error.WriteLine("Failed to Add Startup Loader on '{0}'. ", server.GetClusterIP());
                            Console.Error.WriteLine("Error Detail: '{0}'. ", e.Message);
                            LogEvent(e.Message);
                        }
                        finally
                        {
                            server.Dispose();
                        }
                    }
                    // Deployment runs after registration even if some registration failed. It uses
                    // the original /s and /p values, not the last node contacted in the cluster
                    // loop.
                    if (!cParam.NoDeploy)
                    {
                        ToolOperations.DeployAssembly(cParam.Server, cParam.Port, cParam.AsmPath, cParam.CacheId, cParam.DepAsmPath,cParam.UserId,cParam.Password, logErr);
                    }
                }
            }
            catch (Exception e)
            {
				isOper = false;
                Console.Error.WriteLine("Error: {0}", e.Message);
                LogEvent(e.Message);
            }
            finally
            {
				// The summary is printed even after an early return, because this finally block
				// always runs. Disposing GardaRia ends the shared RPC service.
				if(isOper && !cParam.IsUsage)
					Console.WriteLine("\nMessage: Startup Loader successfully configured.");
				if(!isOper)
					Console.WriteLine("\nMessage: Unable to configure Startup Loader.");
                GardaRia.Dispose();
            }
        }

        /// <summary>
        /// Splits on '$' and then on the first '=' only. For example, "key1=value1$key2=a=b" gives
        /// key1 → "value1" and key2 → "a=b". A token with no '=' makes parameter[1] throw. A
        /// repeated key makes Hashtable.Add throw. Run's outer handler reports both.
        /// </summary>
        public static Hashtable GetParams(String param)
        {
            Hashtable parameterList = new Hashtable();
            string[] tokens = param.Split('$');
            string[] parameter;
            foreach (String tok in tokens)
            {
                parameter = tok.Split(new char[] { '=' }, 2);
                parameterList.Add(parameter[0], parameter[1]);
            }
            return parameterList;
        }
        /// <summary>
        /// Copies each key/value pair into a Parameter in the Hashtable's enumeration order, which
        /// need not match the order given on the command line. The array length equals the number
        /// of distinct keys.
        /// </summary>
        public static Parameter[] GetProviderParams(Hashtable pParams)
        {
            Parameter[] parameters = new Parameter[pParams.Count];
            IDictionaryEnumerator ide = pParams.GetEnumerator();
            int i = 0;
            while (ide.MoveNext())
            {
                parameters[i] = new Parameter();
                parameters[i].Name = (string)ide.Key;
                parameters[i].ParamValue = (string)ide.Value;
                i++;

            }
            return parameters;
        }
    }
}
