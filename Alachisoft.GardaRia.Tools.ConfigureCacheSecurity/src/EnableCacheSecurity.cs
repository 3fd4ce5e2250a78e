/*
 * Turns security on for one cache. EnableSecuritytask validates the arguments and the caller's
 * directory login, defaults the port, and calls EnableSecurityOnCache. That method refuses to go
 * on unless the cache's configuration already lists at least one user, so users must be added
 * before security is enabled. It then sets Enabled, stores the domain controller as an LDAP URL
 * and fills a default LDAP port. Finally it pushes the configuration to every configured node and
 * registers it once more through the current connection.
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
    /// One instance is created per run; the node loop changes the server name of its RPC client.
    /// </summary>
    sealed class EnableCacheSecurity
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
        public void EnableSecuritytask(string[] args, ConfigureCacheSecurityParam cParam)
        {
            // Exceptions are printed here as one error line, including the messages
            // EnableSecurityOnCache throws for a missing cache or an empty user list.
            try
            {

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
                    Console.Error.WriteLine("Error: User name not specified.");
                    return;
                }
                if (string.IsNullOrEmpty(cParam.Password1))
                {
                    Console.Error.WriteLine("Error: Password not specified.");
                    return;
                }
                if (cParam.DomainController == String.Empty)
                {
                    Console.Error.WriteLine("Error: Domain controller not specified. ");
                    return;
                }
                // The directory login runs after all argument checks and before any cache server
                // is reached.
                if (!UserVerfication.VerifyUser(cParam.ServerNodeName, cParam.UserName, cParam.Password1, cParam.DomainController))
                {
                    Console.Error.WriteLine("Error: You do not have sufficient permissions to perform this operation. ");
                    return;
                }
                // Same fallback from a port of 0 to 8250 as in DisableSecurityTask.
                if (cParam.Port == 0)
                {
                    cParam.Port = Convert.ToInt32(8250);
                }
                
                EnableSecurityOnCache(cParam);
                Console.WriteLine("Info: Cache security successfully enabled. ");
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Error: {0}", e.Message);
            }
        }

        /// <summary>
        /// Throws instead of returning false for a missing configuration or an empty user list;
        /// EnableSecuritytask turns the message into output.
        /// </summary>
        private void EnableSecurityOnCache(ConfigureCacheSecurityParam param)
        {
            try
            {
                GardaRia.ServerName = param.ServerNodeName;
                GardaRia.Port = (long)param.Port;
                ICacheServer cacheServer = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));

                CacheServerConfig serverConfig = cacheServer.GetNewConfiguration(param.CacheId);
                // A null configuration means the cache was not found on that server.
                if (serverConfig == null) throw new Exception("'Client.ncconf not found or does not contain server information.");


                if (serverConfig.CacheSettings.Security == null) throw new Exception("Please specify a user(s) before enabling security.");

                // Null and empty lists are both rejected, with the same message as a missing
                // security block.
                if (serverConfig.CacheSettings.Security.Users == null || serverConfig.CacheSettings.Security.Users.Length == 0) throw new Exception("Please specify a user(s) before enabling security.");

                serverConfig.CacheSettings.Security.Enabled = true;

                serverConfig.CacheSettings.Security.DomainController = "LDAP://" + param.DomainController;
                // An existing LdapPort is kept; only a null value is set to "389".
                if (serverConfig.CacheSettings.Security.LdapPort == null)
                {
                    serverConfig.CacheSettings.Security.LdapPort = "389";
                }
                try
                {
                    byte[] encryptedUserName = null;
                    byte[] encryptedPassword = null;
                    // EnableSecuritytask already checked both values as non-empty, so encryption
                    // always runs here.
                    if (param.UserName != String.Empty && param.Password1 != String.Empty)
                    {
                        encryptedUserName = EncryptionUtil.Encrypt(param.UserName);
                        encryptedPassword = EncryptionUtil.Encrypt(param.Password1);
                    }
                    // A non-local cache is sent to each configured node; a node that fails is
                    // reported and the loop continues.
                    if (serverConfig.CacheSettings.CacheTopology.CacheType.CompareTo("local-cache") != 0)
                    {
                        foreach (Alachisoft.GardaRia.Common.Net.Address serverAddress in serverConfig.CacheDeployment.Servers.GetAllConfiguredNodes())
                        {
                            GardaRia.ServerName = serverAddress.IpAddress.ToString();
                            try
                            {
                                cacheServer = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));
                                Console.WriteLine("Enabling security on '{0}'.", GardaRia.ServerName);
                                cacheServer.RegisterCache(param.CacheId, serverConfig, "", true, encryptedUserName, encryptedPassword, false);
                            }
                            catch (Exception ex)
                            {
                                Console.Error.WriteLine("Failed to enable security on '{0}'. ", GardaRia.ServerName);
                                Console.Error.WriteLine("Error Detail: '{0}'. ", ex.Message);
                            }
                        }
                    }
                    // Final registration through the connection left current, which is the first
                    // server for a local cache; unlike the final calls in the other tasks, this
                    // one passes false as the last argument.
                    cacheServer.RegisterCache(param.CacheId, serverConfig, "", true, encryptedUserName, encryptedPassword, false);

                }
                catch (Alachisoft.GardaRia.Runtime.Exceptions.SecurityException)
                {
                    // Rewraps a SecurityException with a credentials message for
                    // EnableSecuritytask to print.
                    throw new Exception("Please provide user name and password.");
                }

            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
