/*
 * Command-line tool that changes a cache node's security settings: it turns node security on or
 * off, and it adds or removes names in the node's administrators list. Root.Run parses the
 * arguments into a ConfigureNodeSecurityParam. For each operation flag that is set, it passes that
 * object to the matching task class. Each task first checks its required arguments, then checks
 * the caller's rights through UserVerfication, which either asks the node's cache server to verify
 * a Windows account or binds to an LDAP directory and reads the node's security map. Every change
 * reads the security map from the server, edits it where needed and sends it back through
 * UpdateSecurity.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using Alachisoft.GardaRia.Tools.Common;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ServiceControl;
using Alachisoft.GardaRia.Management.ServiceControl;
using System.DirectoryServices;

namespace Alachisoft.GardaRia.Tools.ConfigureNodeSecurity
{
    /// <summary>
    /// Holds the parsed command-line values, with each property bound to its switches by
    /// ArgumentAttribute. The string fields start empty, so the tasks can detect a missing argument
    /// with IsNullOrEmpty, Length or a comparison with string.Empty.
    /// </summary>
    public class ConfigureNodeSecurityParam : CommandLineParamsBase
    {
        /// <summary>
        /// Operation flags. Run checks all four, so several may be set in one call, and each
        /// selected task runs in turn.
        /// </summary>
        bool _enableSecurity = false;
        bool _removeUser = false;
        bool _disableSecurity = false;
        bool _addUser = false;

        string _nodeName = string.Empty;
        string _userId = string.Empty;
        string _password = string.Empty;
        string _admin = string.Empty;
        /// <summary>
        /// Port used to reach the node's cache server when no port switch is given.
        /// </summary>
        int _port = 8250;
        string _domainController = string.Empty;
        string _cacheId = "";
        string _newUser = string.Empty;
        string _deleteUser = string.Empty;

        [ArgumentAttribute(@"/a", @"/admin-name")]
        public string Admin
        {
            get { return _admin; }
            set { _admin = value; }
        }

        [ArgumentAttribute(@"/N", @"/new-user")]
        public string NewUser
        {
            get { return _newUser; }
            set { _newUser = value; }
        }

        [ArgumentAttribute(@"/d", @"/user-to-delete")]
        public string DeleteUser
        {
            get { return _deleteUser; }
            set { _deleteUser = value; }
        }

        [ArgumentAttribute(@"/n", @"/node-name")]
        public string NodeName
        {
            get { return _nodeName; }
            set { _nodeName = value; }
        }

        /// <summary>
        /// Caller credentials for disable, add and remove. Enable uses Admin with Password1
        /// instead.
        /// </summary>
        [ArgumentAttribute(@"/U", @"/user-name")]
        public string UserId1
        {
            get { return _userId; }
            set { _userId = value; }
        }

        [ArgumentAttribute(@"/P", @"/password")]
        public string Password1
        {
            get { return _password; }
            set { _password = value; }
        }

        [ArgumentAttribute(@"/p", @"/port")]
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        [ArgumentAttribute(@"/C", @"/domain-controller")]
        public string DomainController
        {
            get { return _domainController; }
            set { _domainController = value; }
        }

        [ArgumentAttribute(@"/E", @"enable-security", false)]
        public bool EnableSecurity
        {
            get { return _enableSecurity; }
            set { _enableSecurity = value; }
        }

        [ArgumentAttribute(@"/R", @"remove-user", false)]
        public bool RemoveUser
        {
            get { return _removeUser; }
            set { _removeUser = value; }
        }

        [ArgumentAttribute(@"/D", @"/disable-security", false)]
        public bool DisableSecurity
        {
            get { return _disableSecurity; }
            set { _disableSecurity = value; }
        }

        [ArgumentAttribute(@"/A", @"/add-user", false)]
        public bool AddUser
        {
            get { return _addUser; }
            set { _addUser = value; }
        }
        [ArgumentAttribute(@"", @"")]
        public string CacheId
        {
            get { return _cacheId; }
            set { _cacheId = value; }
        }
    }

    sealed class Root
    {
        /// <summary>
        /// Overwritten with the parsed arguments in Run before any task reads it.
        /// </summary>
        static private ConfigureNodeSecurityParam cParam = new ConfigureNodeSecurityParam();       
        public static void Run(string[] args)
        {
            // With no arguments at all, the tool prints usage and stops instead of reporting
            // missing arguments.
            if (args.Length < 1)
            {
                AssemblyUsage.PrintUsage();
                return;
            }
            bool errorIsTrue = true;
            // The parser takes its target as a ref object, so a fresh instance is passed as object
            // and cast back after parsing.
            object tmpArgs = new ConfigureNodeSecurityParam();
            CommandLineArgumentParser.CommandLineParser(ref tmpArgs,args);
            cParam = (ConfigureNodeSecurityParam)tmpArgs;
            // A usage request takes precedence over any operation flags.
            if (cParam.IsUsage)
            {
                AssemblyUsage.PrintUsage();
                return;
            }
            // Flags are checked in the order enable, disable, add, remove. If /E and /A are both
            // given, security is enabled first and the user is added second, and each task does
            // its own validation and reporting.
            if(cParam.EnableSecurity)
            {
                errorIsTrue = false;
                EnableSecurity enableSecurity = new EnableSecurity();
                enableSecurity.EnableSecuritytask(args, cParam);
            }
            if (cParam.DisableSecurity)
            {
                errorIsTrue = false;
                DisableSecurity disableSecurity = new DisableSecurity();
                disableSecurity.DisableSecurityTask(args, cParam);
            }
            if (cParam.AddUser)
            {
                errorIsTrue = false;
                AddRemoveUsers addUser = new AddRemoveUsers();
                addUser.AddOrRemoveUserTask(args, OperationType.AddUser, cParam);
            }
            if (cParam.RemoveUser)
            {
                errorIsTrue = false;
                AddRemoveUsers removeUser = new AddRemoveUsers();               
                removeUser.AddOrRemoveUserTask(args, OperationType.RemoveUser, cParam);
            }
            // Stays true only when none of the four operation flags was set. A task that fails its
            // own checks has already cleared it and prints its own error.
            if (errorIsTrue)
            {
                Console.Error.WriteLine("Error: Mandatory argument(s) missing or invalid.");
                return;
            }          
        }
    }

    /// <summary>
    /// Permission checks shared by the tasks. They reuse one static RPC service object and
    /// resetting its ServerName and Port on every call.
    /// </summary>
    sealed class UserVerfication
    {
        static GardaRiaRPCService GardaRia = new GardaRiaRPCService("");
        /// <summary>
        /// Last cache server handle obtained. Each check overwrites it.
        /// </summary>
        static ICacheServer cacheServer;
        /// <summary>
        /// Asks the node's cache server to verify the given Windows credentials on that node,
        /// waiting up to 30 seconds for the connection. There is no catch here, so a connection
        /// failure reaches the caller as an exception.
        /// </summary>
        public static bool IsAdmin(string node, int port, string userId, string passwrd)
        {
            GardaRia.ServerName = node;
            GardaRia.Port = port;
            cacheServer = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));
            return cacheServer.VerifyWindowsUser(node, userId, passwrd);
        }

        /// <summary>
        /// Returns true only when the node's security map has an administrators list containing
        /// UserId1. ArrayList.Contains uses string equality, so the match is exact and
        /// case-sensitive. A missing map, a missing list or any failure, including a connection
        /// error, gives false.
        /// </summary>
        public static bool IsNodeAdministrator(ConfigureNodeSecurityParam param)
        {
            try
            {
                GardaRia.ServerName = param.NodeName;
                GardaRia.Port = param.Port;
                cacheServer = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));
                Hashtable securityMap = cacheServer.GetSecurityMap();
                // A null map from the server is treated the same as having no administrators.
                ArrayList userList = securityMap == null ? null : (ArrayList)securityMap["administrators"];
                return userList != null && userList.Contains(param.UserId1);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the credentials by binding to the directory at the given domain controller, then
        /// searching for the account by its SAM account name. Any exception, such as a failed bind,
        /// yields false.
        /// </summary>
        public static bool VerifyUser(String node, String userId, String passwrd, string domaincontroller)
        {
            try
            {
                DirectoryEntry root = new DirectoryEntry("LDAP://" + domaincontroller, userId, passwrd, AuthenticationTypes.Secure);
                // DirectoryEntry binds lazily, so reading NativeObject forces the bind here. Wrong
                // credentials therefore throw and are caught below.
                Object obj = root.NativeObject;
                DirectorySearcher searcher = new DirectorySearcher(root);
                // The user id is escaped before it goes into the filter, so characters such as *
                // or ( in a name cannot change the filter's meaning.
                searcher.Filter = ("SAMAccountname=" + EscapeLdapFilterValue(userId));
                searcher.PropertiesToLoad.Add("cn");
                // FindOne returns null when no entry matches, which means the account was not
                // found.
                SearchResult result = searcher.FindOne();
                if (result == null)
                {
                    return false;
                }
                else
                {
                    DirectoryEntry userEntry = result.GetDirectoryEntry();
                    if (userEntry != null)
                        return true;
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces the five characters that are special in LDAP filter values with a backslash and
        /// their two-digit hex code. For example, "a*b" becomes "a\2ab" and "x(y)" becomes
        /// "x\28y\29". Null or empty input is returned unchanged.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            StringBuilder escaped = new StringBuilder();
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\\': escaped.Append(@"\5c"); break;
                    case '*': escaped.Append(@"\2a"); break;
                    case '(': escaped.Append(@"\28"); break;
                    case ')': escaped.Append(@"\29"); break;
                    case '\0': escaped.Append(@"\00"); break;
                    default: escaped.Append(ch); break;
                }
            }
            return escaped.ToString();
        }
    }
    /// <summary>
    /// Enables security on a node once the node accepts the admin's Windows credentials.
    /// </summary>
    sealed class EnableSecurity
    {
        /// <summary>
        /// Own RPC service instance, pointed at the node named in the arguments before each use.
        /// </summary>
        GardaRiaRPCService GardaRia = new GardaRiaRPCService("");
        public void EnableSecuritytask(string[] args,ConfigureNodeSecurityParam cParam)
        {
            // NodeName defaults to string.Empty, so this comparison catches a missing node switch.
            if (cParam.NodeName == string.Empty)
            {
                Console.Error.WriteLine("Error: Node name not specified.");
                return;
            }

            if (string.IsNullOrEmpty(cParam.Admin))
            {
                Console.Error.WriteLine("Error: Admin not specified.");
                return;
            }

            if (string.IsNullOrEmpty(cParam.Password1))
            {                              
                Console.Error.WriteLine("Error: Password not specified.");
                return;
            }
           

            // Only the server-side Windows check is used here, so unlike the other operations no
            // domain controller is needed.
            if(UserVerfication.IsAdmin(cParam.NodeName,cParam.Port,cParam.Admin,cParam.Password1))
            {
                EnableSecurityOnNode(cParam);
                Console.WriteLine("Info: Node security successfully enabled.");
            }
            else
            {
                Console.Error.WriteLine("Error: You do not have sufficient permissions to perform this operation.");
                return;
            }
        }
        /// <summary>
        /// Reads the current security map and writes it back with the enable flag set to true, so
        /// the administrators list is sent back as it was. The domain controller and port arguments
        /// are read from Security.
        /// </summary>
        void EnableSecurityOnNode(ConfigureNodeSecurityParam param)
        {
            try
            {
                GardaRia.ServerName = param.NodeName;
                GardaRia.Port = param.Port;

                // The connection attempt waits up to 30 seconds.
                ICacheServer cacheServer = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));
                Hashtable securityMap = cacheServer.GetSecurityMap();
                cacheServer.UpdateSecurity(true, securityMap, Security.DomainController, Security.Port);
            }
            catch (Exception ex)
            {
                // Any failure, such as no connection within the timeout, is printed instead of
                // thrown.
                Console.Error.WriteLine("Error: {0}", ex.Message);
            }
        }      
    }
    /// <summary>
    /// Disables security on a node. It needs a node, user, password and domain controller.
    /// </summary>
    sealed class DisableSecurity
    {
        GardaRiaRPCService GardaRia = new GardaRiaRPCService("");
        public void DisableSecurityTask(string[] args, ConfigureNodeSecurityParam cParam)
        {
            if (cParam.NodeName == string.Empty)
            {
                Console.Error.WriteLine("Error: Node name not specified.");
                return;
            }

            if (string.IsNullOrEmpty(cParam.UserId1))
            {
                Console.Error.WriteLine("Error: User name not specified.");
                return;
            }

            if (string.IsNullOrEmpty(cParam.Password1))
            {
                Console.Error.WriteLine("Error: Password not specified.");
                return;
            }          

            if (string.IsNullOrEmpty(cParam.DomainController))
            {
                Console.Error.WriteLine("Error: Domain controller not specified. ");
                return;
            }
           
            // Access is granted if the directory finds the user and the node lists them as an
            // administrator. Failing that, access is granted if the node accepts the credentials
            // as a Windows user. Because of short-circuiting, IsAdmin runs only when the first
            // pair fails, and an exception it throws propagates out of this method.
            if((UserVerfication.VerifyUser(cParam.NodeName,cParam.UserId1,cParam.Password1,cParam.DomainController) && UserVerfication.IsNodeAdministrator(cParam))
                || UserVerfication.IsAdmin(cParam.NodeName,cParam.Port,cParam.UserId1,cParam.Password1)
            )
            {
                DisableSecurityOnNode(cParam);
                Console.WriteLine("Info: Node security successfully disabled.");
            }
            else
            {
                Console.Error.WriteLine("Error: You do not have sufficient permissions to perform this operation.");
                return;
            }

        }
        /// <summary>
        /// Performs the same read-and-write-back as enabling, with the flag set to false, so the
        /// administrators list is sent back unchanged.
        /// </summary>
        void DisableSecurityOnNode(ConfigureNodeSecurityParam param)
        {
            try
            {
                GardaRia.ServerName = param.NodeName;
                GardaRia.Port = param.Port;

                ICacheServer cacheServer = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));
                Hashtable securityMap = cacheServer.GetSecurityMap();
                cacheServer.UpdateSecurity(false, securityMap, Security.DomainController, Security.Port);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Error: {0}", ex.Message);
            }
        }
    }
    /// <summary>
    /// Adds a name to, or removes a name from, the administrators list in a node's security map.
    /// Names are queued in lists, though one run supplies at most one name for each.
    /// </summary>
    sealed class AddRemoveUsers
    {
        private OperationType _opType;
        List<string> _newUserName = new List<string>();
        List<string> _userToremove = new List<string>();
        /// <summary>
        /// Lock object guarding edits to the fetched administrators list. It belongs to the
        /// instance, and Run creates a new instance for each operation.
        /// </summary>
        object _syncSecurityMap = new object();
        GardaRiaRPCService GardaRia = new GardaRiaRPCService("");
        public void AddOrRemoveUserTask(string[] args, OperationType opType, ConfigureNodeSecurityParam cParam)
        {
            this._opType = opType;
            // Length 0 means the switch was not given, because empty strings are the defaults.
            // Both names are queued whatever opType is, but only the list matching opType is used.
            if (cParam.NewUser.Length > 0)
            {
                this._newUserName.Add(cParam.NewUser);
            }
            if (cParam.DeleteUser.Length > 0)
            {
                this._userToremove.Add(cParam.DeleteUser);
            }
            
            // AddUser requires a new name. Any other opType is treated as removal and needs a name
            // to delete.
            if(opType == OperationType.AddUser)
            {
                 if (this._newUserName.Count < 1)
                 {
                     Console.Error.WriteLine("Error: New user name not specified.");
                     return;
                 }
            }
            else if (this._userToremove.Count < 1)
            {
                Console.Error.WriteLine("Error: User name to remove not specified.");
                return;
            }
           
            if (string.IsNullOrEmpty(cParam.UserId1))
            {
                Console.Error.WriteLine("Error: User name not specified.");
                return;
            }

            if (string.IsNullOrEmpty(cParam.Password1))
            {
                Console.Error.WriteLine("Error: User password not specified.");
                return;
            }
             if (string.IsNullOrEmpty(cParam.DomainController))
            {
                Console.Error.WriteLine("Error: Domain controller not specified.");               
                return;
            }

             // Unlike disabling, there is no fallback to the node's Windows check. The caller must
             // pass the directory check and already be in the node's administrators list.
             if (UserVerfication.VerifyUser(cParam.NodeName, cParam.UserId1, cParam.Password1, cParam.DomainController) && UserVerfication.IsNodeAdministrator(cParam))
            {
                if (this._opType == OperationType.AddUser)
                {
                    if (AddUser(cParam))
                        Console.WriteLine("Info: User added successfully.");
                }
                else
                {
                    if (RemoveUsers(cParam))
                        Console.WriteLine("Info: User removed successfully.");
                }
            }
            else
            {                
                Console.Error.WriteLine("Error: You do not have sufficient permissions to perform this operation.");
                return;
            }    
           
        }

        /// <summary>
        /// Removes each queued name from the administrators list and sends the map back with the
        /// current enable state. If a name is not in the list, the method returns false before
        /// UpdateSecurity, so nothing is written. For example, removing "bob" from ["alice"] prints
        /// "User does not exist." When the map has no administrators list, nothing is removed, but
        /// the map is still written back and true is returned.
        /// </summary>
        private bool RemoveUsers(ConfigureNodeSecurityParam param)
        {
            try
            {
                GardaRia.ServerName = param.NodeName;
                GardaRia.Port = param.Port;
                ICacheServer cacheServer = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));
                // The current enable state is read first, so writing the map back does not switch
                // security on or off.
                bool isSecuritySet = cacheServer.IsSecurityEnabled();
                Hashtable securityMap = cacheServer.GetSecurityMap();
                ArrayList userList = null;
                lock (_syncSecurityMap)
                {
                    userList = (ArrayList)securityMap["administrators"];
                    if (userList != null)
                    {
                        foreach (string name in this._userToremove)
                        {
                            if (userList.Contains(name))
                            {
                                userList.Remove(name);
                            }
                            else
                            {
                                Console.Error.WriteLine("Error: User does not exist.");
                                return false;
                            }
                        }
                    }
                }

                // Reached only when every queued name was found and removed, or when there was no
                // list to edit.
                cacheServer.UpdateSecurity(isSecuritySet, securityMap, Security.DomainController, Security.Port);
                return true;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Error: " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Adds each queued name to the administrators list, creating and storing the list if the
        /// map lacks one. It then writes the map back with the current enable state. A name that is
        /// already present makes it return false before anything is written. For example, adding
        /// "alice" to ["alice"] prints "User already exists." A null map from the server makes the
        /// indexer throw, and the error is caught and reported.
        /// </summary>
        private bool AddUser(ConfigureNodeSecurityParam param)
        {
            try
            {
                GardaRia.ServerName = param.NodeName;
                GardaRia.Port = param.Port;
                ICacheServer cacheServer = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));
                bool isSecuritySet = cacheServer.IsSecurityEnabled();
                Hashtable securityMap = cacheServer.GetSecurityMap();
                ArrayList userList = null;
                lock (_syncSecurityMap)
                {
                    userList = (ArrayList)securityMap["administrators"];
                    if (userList == null)
                    {
                        userList = new ArrayList();
                        // Stored in the map so the new list is part of what UpdateSecurity sends.
                        securityMap["administrators"] = userList;
                    }
                    if (userList != null)
                    {
                        foreach (string name in this._newUserName)
                        {
                            if (userList.Contains(name))
                            {
                                Console.Error.WriteLine("Error: User already exists.");
                                return false;
                            }

                            userList.Add(name);
                        }
                    }
                }
                cacheServer.UpdateSecurity(isSecuritySet, securityMap, Security.DomainController, Security.Port);
                return true;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Error :" + ex.Message);
                return false;
            }
        }
    }

    /// <summary>
    /// Prints the tool's banner and its usage text.
    /// </summary>
    sealed class AssemblyUsage
    {
        /// <summary>
        /// Builds the banner with the running assembly's version, but writes it, followed by a
        /// blank line, only when printlogo is true.
        /// </summary>
        public static void PrintLogo(bool printlogo)
        {
            System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            String logo = "Alachisoft (R) GardaRia Utility ConfigureNodeSecurity. Version " + executingAssembly.GetName().Version
                + "\r\nCopyright (C) Alachisoft 2015. All rights reserved.";

            if (printlogo)
            {
                Console.WriteLine(logo);
                Console.WriteLine();
            }
        }

        /// <summary>
        /// Prints the fixed help text covering the four usages.
        /// </summary>
        public static void PrintUsage()
        {
            string usage = @"Usage 1: configurenodesecurity /E[enablesecurity] /n[nodename] node-name /a[adminid] admin-name /P[password] password
Argument:
  /E[enablesecurity]
    Specifies that the tool is being used for enabling security on a specific node.
  
  /n[nodename] /node-name
    Specifies the target node to enable security.

  /a[adminid] /admin-name
    Specifies th administrator Id. To enable security on any node, it is vital to have administrative rights.

  /P[password] /password
    Specifies the administrator password.


Usage 2: configurenodesecurity /D[disablesecurity] /n[nodename] node-name /U[userid] user-name /P[password] password /C[domaincontroller] domain-controller
Argument:
  /D[disablesecurity]
    Specifies that the tool is being used for disabling security on a specific node.
  
  /n[nodename] /node-name
    Specifies the target node to disableable security.

  /U[userid] /user-name
    Specifies the user Id. This user name can also be an administrator, because to disable security you can either
    be an GardaRia node administrator or you have the administrator rights on the target node.

  /P[password] /password
    Specifies the password against the user name.

  /C[domaincontroller] /domain-controller
    Specifies the domain controller.


Usage 3: configurenodesecurity /A[adduser] /N[newusername] new-user-name /n[nodename] node-name /U[userid] user-name /P[password] password /C[domaincontroller] domain-controller
Argument:
  /A[adduser]
    Specifies that the tool is being used for adding a user to GardaRia node administrators.
    
  /N[newusername] /new-user
    Specifies the new user name to add.
  
  /n[nodename] /node-name
    Specifies the target node on which the user exists.

  /U[userid] /user-name
    Specifies the domain user Id.

  /P[password] /password
    Specifies the password against the user name.

  /C[domaincontroller] /domain-controller
    Specifies the domain controller.

Usage 4: configurenodesecurity /R[removeuser] /d[deleteuser] user-to-delete /n[nodename] node-name /U[username] user-name /P[password] password /C[domaincontroller] domain-controller
Argument:
  /R[removeuser]
    Specifies that the tool is being used for removing a user from GardaRia node administrators.
  
  /d[deleteuser] /user-to-delete
    Specifies the existing user which is now being deleted or removed from GardaRia node administrators.

  /n[nodename] /node-name
    Specifies the target node on which the user exists.
    

  /U[userid] /user-name
    Specifies the domain user Id.

  /P[password] /password
    Specifies the password against the user name.

  /C[domaincontroller] /domain-controller
    Specifies the domain controller.


";
            Console.WriteLine(usage);
        }
    }
    /// <summary>
    /// Operation kinds. In this file, only AddUser and RemoveUser are passed, to
    /// AddOrRemoveUserTask.
    /// </summary>
    enum OperationType
    {
        EnableSecurity, DisableSecurity, AddUser, RemoveUser
    };

}
