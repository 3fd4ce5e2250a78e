/*
 * Turns security off for one cache. DisableSecurityTask checks the required arguments and the
 * caller's directory login, fills in the default port, and then calls DisableSecurityOnCache. That
 * method fetches the cache's configuration from the named server and clears Enabled and the domain
 * controller. It re-registers the configuration on each configured node, then once more through
 * the current connection. Errors at any stage are printed by DisableSecurityTask rather than
 * thrown.
 */
using System;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.Config.NewDom;
using Alachisoft.GardaRia.ServiceControl;

namespace Alachisoft.GardaRia.Tools.ConfigureCacheSecurity
{
    /// <summary>
    /// Holds one RPC client whose server name is moved from node to node while the configuration is
    /// pushed.
    /// </summary>
    sealed class DisableSecurity
    {
        /// <summary>
        /// Remote Client
        /// </summary>
        private Alachisoft.GardaRia.Management.ServiceControl.GardaRiaRPCService GardaRia = new Alachisoft.GardaRia.Management.ServiceControl.GardaRiaRPCService(String.Empty);

        /// <summary>
        /// Tasks.
        /// 
        /// This is tha main Task of "ConfigureCachesecurity" class.
        /// All of the services are called by this function
        /// </summary>
        public void DisableSecurityTask(string[] args, ConfigureCacheSecurityParam cParam)
        {
            // Every exception below, including the rewrapped SecurityException, is caught here and
            // printed as one line.
            try
            {                
                // The checks stop at the first missing value, so one error at most is reported per
                // run.
                if (cParam.CacheId == String.Empty)
                {
                    Console.Error.WriteLine("Error: Cache name not specified. ");
                    return;
                }
                if (cParam.ServerNodeName == String.Empty)
                {
                    Console.Error.WriteLine("Error: Server name not specified. ");
                    return;
                }

                if (String.IsNullOrEmpty(cParam.UserName))
                {
                    Console.Error.WriteLine("Error: User name not specified. ");
                    return;
                }

                if (String.IsNullOrEmpty(cParam.Password1))
                {
                    Console.Error.WriteLine("Error: Password not specified. ");
                    return;
                }

                if (cParam.DomainController == String.Empty)
                {
                    Console.Error.WriteLine("Error: Domain controller not specified. ");
                    return;
                }
                // The directory login runs before any cache server is contacted.
                if (!UserVerfication.VerifyUser(cParam.ServerNodeName, cParam.UserName, cParam.Password1, cParam.DomainController))
                {
                    Console.Error.WriteLine("Error: You do not have sufficient permissions to perform this operation. ");
                    return;
                }
                // A port of 0 falls back to 8250, the same default the parameter class sets.
                if(cParam.Port==0)
                {
                   cParam.Port= Convert.ToInt32(8250);
                }
                DisableSecurityOnCache(cParam);
                // Printed whenever DisableSecurityOnCache returns without throwing, including when
                // it found nothing to change.
                Console.WriteLine("Info: Cache security successfully disabled. ");
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Error: {0}", e.Message);
            }
        }


        /// <summary>
        /// Acts only when the configuration exists and security is currently enabled; otherwise it
        /// returns without sending anything.
        /// </summary>
        private void DisableSecurityOnCache(ConfigureCacheSecurityParam param)
        {
            try
            {
                GardaRia.ServerName = param.ServerNodeName;
                GardaRia.Port = (long)param.Port;
                ICacheServer cacheServer = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));
                CacheServerConfig serverConfig = cacheServer.GetNewConfiguration(param.CacheId);

                if (serverConfig != null && serverConfig.CacheSettings.Security != null && serverConfig.CacheSettings.Security.Enabled)
                {
                    // Both changes are made to the fetched copy, and the Users list is left as it
                    // is, so the users are still listed if security is enabled again later.
                    serverConfig.CacheSettings.Security.Enabled = false;
                    serverConfig.CacheSettings.Security.DomainController = "";
                    
                    try
                    {
                        byte[] encryptedUserName=null;
                        byte[] encryptedPassword =null;
                        // DisableSecurityTask already checked both values as non-empty, so they
                        // are always encrypted here.
                        if (param.UserName != "" && param.Password1 != "")
                        {
                             encryptedUserName = EncryptionUtil.Encrypt(param.UserName);
                             encryptedPassword = EncryptionUtil.Encrypt(param.Password1);
                        }

                        // A non-local cache is pushed to every configured node; a node that fails
                        // is reported and skipped.
                        if (serverConfig.CacheSettings.CacheTopology.CacheType.CompareTo("local-cache") != 0)
                        {
                            foreach (Alachisoft.GardaRia.Common.Net.Address serverAddress in serverConfig.CacheDeployment.Servers.GetAllConfiguredNodes())
                            {
                                GardaRia.ServerName = serverAddress.IpAddress.ToString();
                                try
                                {
                                    cacheServer = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));
                                    Console.WriteLine("Disabling security on '{0}'.", GardaRia.ServerName);
                                    cacheServer.RegisterCache(param.CacheId, serverConfig, "", true, encryptedUserName, encryptedPassword, false);
                                }
                                catch (Exception ex)
                                {
                                    Console.Error.WriteLine("Failed to Disable Security on '{0}'. ", GardaRia.ServerName);
                                    Console.Error.WriteLine("Error Detail: '{0}'. ", ex.Message);
                                }
                                
                            }
                        }

                        // The final call goes through whatever connection the loop left, or
                        // through the first server for a local cache, with true as the last
                        // argument.
                        cacheServer.RegisterCache(param.CacheId, serverConfig, "", true, encryptedUserName, encryptedPassword, true);
                       
                    }
                    catch (Alachisoft.GardaRia.Runtime.Exceptions.SecurityException)
                    {

                        // Rewraps a SecurityException with a credentials message for
                        // DisableSecurityTask to print.
                        throw new Exception("Please provide user name and password.");
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
