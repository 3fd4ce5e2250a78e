/*
 * Adds a user name to, or removes one from, the user list in a cache's security settings, then
 * pushes the edited configuration back to the cache's servers. AddOrRemoveUserTask takes the
 * single name from the parameters and checks every required argument and the caller's directory
 * login. It then hands off to AddUser or RemoveUsers. Both of those connect to the named server,
 * fetch the cache's configuration and rebuild the Users array. They re-register the configuration
 * on each configured node unless the cache type is "local-cache", then once more through whichever
 * connection is current. The RPC client field is shared state, and its ServerName is overwritten
 * node by node during the push.
 */
using System;
using System.Collections.Generic;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.Config.NewDom;
using Alachisoft.GardaRia.ServiceControl;

namespace Alachisoft.GardaRia.Tools.ConfigureCacheSecurity
{
    /// <summary>
    /// Selects which task runs; AddRemoveUsers treats AddUser as add and every other value as
    /// remove.
    /// </summary>
    internal enum OperationType
    {
        EnableSecurity = 0,
        DisableSecurity = 1,
        AddUser = 2,
        RemoveUser = 3
    }

    /// <summary>
    /// Holds the state of one operation; Root creates a fresh instance for each operation, so the
    /// name lists start empty.
    /// </summary>
    sealed class AddRemoveUsers
    {
        /// <summary>
        /// Remote Client
        /// </summary>
        private Alachisoft.GardaRia.Management.ServiceControl.GardaRiaRPCService GardaRia = new Alachisoft.GardaRia.Management.ServiceControl.GardaRiaRPCService(String.Empty);

        /// <summary>
        /// Names to add; AddOrRemoveUserTask puts at most one entry here, and AddUser reads the
        /// list both as a whole and at index 0.
        /// </summary>
        private List<string> _newUserNames = new List<string>();
        /// <summary>
        /// Names to remove; RemoveUsers reads only index 0, so the list must hold an entry before
        /// RemoveUsers runs, which the check in AddOrRemoveUserTask ensures.
        /// </summary>
        private List<string> _usersToRemove = new List<string>();
        /// <summary>
        /// Set at the start of AddOrRemoveUserTask and read later in the same call to choose
        /// between add and remove.
        /// </summary>
        private OperationType _opType;

        /// <summary>
        /// Tasks.
        /// 
        /// This is tha main Task of "ConfigureCachesecurity" class.
        /// All of the services are called by this function
        /// </summary>
        public void AddOrRemoveUserTask(string[] args, OperationType opType, ConfigureCacheSecurityParam cParam)
        {
            // Any exception from validation, the directory check or the RPC work lands in the
            // catch below and is printed as one error line, so the method does not throw back to
            // Root.
            try
            {
                _opType = opType;

                // Empty strings are skipped, so a missing /N leaves the list empty and the add
                // check below stops the run.
                if(cParam.NewUser.Length > 0)
                {
                    _newUserNames.Add(cParam.NewUser);
                }

                if(cParam.DeleteUser.Length > 0)
                {
                    _usersToRemove.Add(cParam.DeleteUser);
                }

                // Only the list that matches the operation must be non-empty; for example, /A with
                // /d but no /N stops here even though a delete name was given.
                if (opType == OperationType.AddUser)
                {
                    if (_newUserNames.Count < 1)
                    {
                        Console.Error.WriteLine("Error: New user name not specified. ");
                        return;
                    }
                }
                else
                {
                    if (_usersToRemove.Count < 1)
                    {
                        Console.Error.WriteLine("Error: User name to remove not specified. ");
                        return;
                    }
                }

                // These checks run in order and stop at the first missing value, so one error at
                // most is reported per run.
                if (String.IsNullOrEmpty(cParam.ServerNodeName))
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
                    Console.Error.WriteLine("Error: User password not specified. ");
                    return;
                }

                if (String.IsNullOrEmpty(cParam.DomainController))
                {
                    Console.Error.WriteLine("Error: Domain controller not specified. ");
                    return;
                }

                if (String.IsNullOrEmpty(cParam.CacheId))
                {
                    Console.Error.WriteLine("Error: Cache name not specified. ");
                    return;
                }
                // The directory login comes after all argument checks, so no domain controller is
                // contacted with incomplete input.
                if (!UserVerfication.VerifyUser(cParam.ServerNodeName, cParam.UserName, cParam.Password1, cParam.DomainController))
                {
                    Console.Error.WriteLine("Error: You do not have sufficient permissions to perform this operation. ");
                    return;
                }

                // Success messages print only on a true result; a false result has already printed
                // its own error.
                if (_opType == OperationType.AddUser)
                {
                    if (AddUser(cParam))
                    {
                        Console.WriteLine("Info: User added successfully.");
                    }
                }
                else
                {
                    if (RemoveUsers(cParam))
                    {
                        Console.WriteLine("Info: User removed successfully.");
                    }
                }
              
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Error: {0}", e.Message);
            }
        }

        /// <summary>
        /// Rebuilds the Users array without the first name in _usersToRemove and re-registers the
        /// configuration. Returns false with a printed error when the cache or the user is not
        /// found; other failures propagate as exceptions.
        /// </summary>
        private bool RemoveUsers(ConfigureCacheSecurityParam param)
        {
            try
            {
                // The shared RPC client is pointed at the requested server and port before the
                // first connection; the configuration fetch depends on this.
                GardaRia.ServerName = param.ServerNodeName;
                GardaRia.Port = (long)param.Port;
                // The TimeSpan is 0 days, 0 hours, 0 minutes and 30 seconds, a 30-second limit for
                // obtaining the connection.
                ICacheServer cacheServer = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));
                CacheServerConfig serverConfig = cacheServer.GetNewConfiguration(param.CacheId);

                if (serverConfig == null)
                {
                    Console.Error.WriteLine("Error: Cache does not exist. ");
                    return false;
                }
                else
                {
                    // A missing security block, a missing list and an empty list all mean there is
                    // nothing to remove, and nothing is sent to any server.
                    if (serverConfig.CacheSettings.Security == null || serverConfig.CacheSettings.Security.Users == null || serverConfig.CacheSettings.Security.Users.Length == 0)
                    {
                        Console.Error.WriteLine("Error: No such user exists.");
                        return false;
                    }
                    else
                    {
                        // Created before the search but first advanced in the copy loop below, so
                        // it still starts at the first user.
                        System.Collections.IEnumerator usersEnum = serverConfig.CacheSettings.Security.Users.GetEnumerator();
                        Config.Dom.User[] users = null;

                        // isFound stays true only when no user Id matches; a match sets it false
                        // and ends the scan, so the true branch below is the not-found case.
                        bool isFound = true;
                        foreach (Config.Dom.User user in serverConfig.CacheSettings.Security.Users)
                        {
                            if (user.Id != null)
                            {
                                if (user.Id == _usersToRemove[0].ToString())
                                {
                                    isFound = false;
                                    break;
                                }
                            }
                        }
                        if (isFound)
                        {
                            Console.Error.WriteLine("Error: No such user exists.");
                            return false;
                        }

                        // The new array is one slot shorter than the old one. For example, users
                        // a, b, c with b to remove gives a two-slot array holding a at 0 and c at
                        // 1.
                        users = new Config.Dom.User[serverConfig.CacheSettings.Security.Users.Length - 1];
                        int index = 0;
                        while (usersEnum.MoveNext())
                        {
                            Config.Dom.User user = (Config.Dom.User)usersEnum.Current;
                            if (user != null)
                            {
                                if (user.Id != null)
                                {
                                    if (_usersToRemove[0].ToString() == user.Id)
                                    {
                                        continue;
                                    }
                                }

                                // Fresh User objects are created, and only Id is carried over from
                                // each kept entry.
                                users[index] = new Config.Dom.User();
                                if (user.Id != null)
                                {
                                    users[index].Id = user.Id;
                                }
                                index++;
                            }
                        }
                        // Only the in-memory configuration changes here; the servers see it
                        // through the RegisterCache calls below.
                        serverConfig.CacheSettings.Security.Users = users;
                        try
                        {
                            byte[] encryptedUserName=null;
                            byte[] encryptedPassword =null;
                            // AddOrRemoveUserTask already rejects an empty user name or password,
                            // so on this path both are always encrypted.
                            if (param.UserName != "" && param.Password1 != "")
                            {
                                encryptedUserName = EncryptionUtil.Encrypt(param.UserName);
                                encryptedPassword = EncryptionUtil.Encrypt(param.Password1);
                            }

                            // Any cache type other than "local-cache" is pushed to every node
                            // listed in the deployment; a failure on one node is printed and the
                            // loop moves on to the next.
                            if (serverConfig.CacheSettings.CacheTopology.CacheType.CompareTo("local-cache") != 0)
                            {
                                foreach (Alachisoft.GardaRia.Common.Net.Address serverAddress in serverConfig.CacheDeployment.Servers.GetAllConfiguredNodes())
                                {
                                    // Overwrites the shared client's server name, so after the
                                    // loop it names the last configured node.
                                    GardaRia.ServerName = serverAddress.IpAddress.ToString();
                                    try
                                    {
                                        cacheServer = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));
                                        Console.WriteLine("Removing user from '{0}'.", GardaRia.ServerName);
                                        // Per-node calls pass false as the last argument; the call
                                        // after the loop passes true.
                                        cacheServer.RegisterCache(param.CacheId, serverConfig, "", true, encryptedUserName, encryptedPassword, false);
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.Error.WriteLine("Failed to Remove User from '{0}'. ", GardaRia.ServerName);
                                        Console.Error.WriteLine("Error Detail: '{0}'. ", ex.Message);
                                    }
                                }
                            }

                            // Goes through cacheServer as it stands: the original server for a
                            // local cache, otherwise the connection most recently obtained in the
                            // loop.
                            cacheServer.RegisterCache(param.CacheId, serverConfig, "", true, encryptedUserName, encryptedPassword, true);
                            return true;
                        }
                        catch (Alachisoft.GardaRia.Runtime.Exceptions.SecurityException)
                        {
                            // Replaces a SecurityException with a plain message, which the catch
                            // in AddOrRemoveUserTask prints.
                            throw new Exception("Error: Please provide user name and password for cache nodes.");

                        }
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged so that AddOrRemoveUserTask reports the message.
                throw;
            }
        }

        /// <summary>
        /// Appends every name in _newUserNames to the cache's Users array, creating the security
        /// block and the array if absent, then re-registers the configuration the same way
        /// RemoveUsers does. Returns false with a printed error when the cache is missing or the
        /// first new name already exists.
        /// </summary>
        private bool AddUser(ConfigureCacheSecurityParam param)
        {
            try
            {
                GardaRia.ServerName = param.ServerNodeName;
                GardaRia.Port = (long)param.Port;
                ICacheServer cacheServer = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));
                CacheServerConfig serverConfig = cacheServer.GetNewConfiguration(param.CacheId);

                if (serverConfig == null)
                {
                    Console.Error.WriteLine("Error: cache does not exist. ");
                    return false;
                }
                else
                {
                    // The security block is created on demand, so a user can be added to a cache
                    // that has no security settings yet; this code does not set Enabled.
                    if (serverConfig.CacheSettings.Security == null)
                    {
                        serverConfig.CacheSettings.Security = new Config.Dom.Security();
                    }

                    if (serverConfig.CacheSettings.Security.Users == null || serverConfig.CacheSettings.Security.Users.Length == 0)
                    {
                        // With no existing users, the array is sized exactly to the new names, one
                        // slot each.
                        serverConfig.CacheSettings.Security.Users = new Config.Dom.User[_newUserNames.Count];
                        int index = 0;
                        foreach (string username in _newUserNames)
                        {
                            serverConfig.CacheSettings.Security.Users[index] = new Config.Dom.User();
                            serverConfig.CacheSettings.Security.Users[index].Id = username;

                            index++;
                        }                       
                    }
                    else
                    {
                        System.Collections.IEnumerator usersEnum = serverConfig.CacheSettings.Security.Users.GetEnumerator();
                        // Sized to old plus new users. For example, two existing users and one new
                        // name give three slots: the copies at 0 and 1 and the new name at 2.
                        Config.Dom.User[] users = new Config.Dom.User[serverConfig.CacheSettings.Security.Users.Length + _newUserNames.Count];
                        int index = 0;
                        while (usersEnum.MoveNext())
                        {
                            users[index] = new Config.Dom.User();
                            // A null entry still gets a fresh User with a null Id, so every slot
                            // of the copied part is filled.
                            if (usersEnum.Current != null) users[index].Id = ((Config.Dom.User)usersEnum.Current).Id;
                            if (users[index].Id != null)
                            {
                                // Only the first new name is compared; a match stops the method
                                // before anything is written back.
                                if (_newUserNames[0].ToString() == users[index].Id)
                                {
                                    Console.Error.WriteLine("Error: New user name already exist.");
                                    return false;
                                }
                            }

                            index++;
                        }

                        // Runs after the copy loop, so new names follow all existing ones in
                        // order.
                        foreach( string username in _newUserNames )
                        {
                            users[index] = new Config.Dom.User();
                            users[index].Id = username;
                            index++;
                        }

                        serverConfig.CacheSettings.Security.Users = users;
                    }

                    // Same push sequence as in RemoveUsers: encrypt the credentials, send the
                    // configuration to each configured node for a non-local cache, then make one
                    // final call through the current connection.
                    try
                    {
                        byte[] encryptedUserName=null;
                        byte[] encryptedPassword =null ;
                        if (param.UserName != "" && param.Password1 != "")
                        {
                            encryptedUserName = EncryptionUtil.Encrypt(param.UserName);
                            encryptedPassword = EncryptionUtil.Encrypt(param.Password1);
                        }

                        if (serverConfig.CacheSettings.CacheTopology.CacheType.CompareTo("local-cache") != 0)
                        {
                            foreach (Alachisoft.GardaRia.Common.Net.Address serverAddress in serverConfig.CacheDeployment.Servers.GetAllConfiguredNodes())
                            {
                                GardaRia.ServerName = serverAddress.IpAddress.ToString();
                                try
                                {
                                    cacheServer = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));
                                    Console.WriteLine("Adding user on '{0}'.", GardaRia.ServerName);
                                    cacheServer.RegisterCache(param.CacheId, serverConfig, "", true, encryptedUserName, encryptedPassword, false);
                                }
                                catch (Exception ex)
                                {
                                    Console.Error.WriteLine("Failed to Add User on '{0}'. ", GardaRia.ServerName);
                                    Console.Error.WriteLine("Error Detail: '{0}'. ", ex.Message);
                                }
                            }
                        }

                        // Final registration through the most recently obtained connection, with
                        // true as the last argument.
                        cacheServer.RegisterCache(param.CacheId, serverConfig, "", true, encryptedUserName, encryptedPassword, true);
                        return true;
                    }
                    catch (Alachisoft.GardaRia.Runtime.Exceptions.SecurityException)
                    {
                        throw new Exception("Error: Please provide user name and password for cache nodes.");

                    }
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged so that AddOrRemoveUserTask prints the message.
                throw;
            }
        }
    }
}
