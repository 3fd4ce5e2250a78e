/*
 * Holds every command-line value the tool accepts, each property tagged with an Argument attribute
 * giving a short and a long switch. Root passes an instance to CommandLineArgumentParser and reads
 * the filled object back. Strings default to empty rather than null, the port defaults to 8250,
 * and the four operation flags default to false. The task classes therefore test Length or compare
 * with String.Empty after parsing.
 */
using System;
using Alachisoft.GardaRia.Tools.Common;

namespace Alachisoft.GardaRia.Tools.ConfigureCacheSecurity
{
    public class ConfigureCacheSecurityParam : CommandLineParamsBase
    {
        private string _cacheId = string.Empty;
        private string _serverNodeName = string.Empty;
        /// <summary>
        /// Port used when /p is not given.
        /// </summary>
        private int _port = Convert.ToInt32(8250);
        private string _userName = string.Empty;
        private string _nodeUserName = string.Empty;
        private string _password = string.Empty;
        private string _domainController = string.Empty;
        private bool _enableSecurity;
        private bool _removeUser;
        private bool _disableSecurity;
        private bool _addUser;
        private string _newUser = string.Empty;
        private string _deleteUser = string.Empty;

        /// <summary>
        /// Read only by the add-user path, where an empty value stops the operation.
        /// </summary>
        [Argument("/N", "/new-user")]
        public string NewUser
        {
            get { return _newUser; }
            set { _newUser = value; }
        }

        [Argument("/d", "/user-to-delete")]
        public string DeleteUser
        {
            get { return _deleteUser; }
            set { _deleteUser = value; }
        }

        /// <summary>
        /// The four flag switches carry a third attribute argument of false, unlike the value
        /// switches; Root runs every operation whose flag is set.
        /// </summary>
        [Argument("/E", "/enable-security", false)]
        public bool EnableSecurity
        {
            get { return _enableSecurity; }
            set { _enableSecurity = value; }
        }

        [Argument("/R", "/remove-user", false)]
        public bool RemoveUser
        {
            get { return _removeUser; }
            set { _removeUser = value; }
        }

        [Argument("/D", "/disable-security", false)]
        public bool DisableSecurity
        {
            get { return _disableSecurity; }
            set { _disableSecurity = value; }
        }

        [Argument("/A", "/add-user", false)]
        public bool AddUser
        {
            get { return _addUser; }
            set { _addUser = value; }
        }

        /// <summary>
        /// The cache name has empty switch strings, unlike every other property here.
        /// </summary>
        [Argument("", "")]
        public string CacheId
        {
            get { return _cacheId; }
            set { _cacheId = value; }
        }

        [Argument("/s", "/server-name")]
        public string ServerNodeName
        {
            get { return _serverNodeName; }
            set { _serverNodeName = value; }
        }

        /// <summary>
        /// The enable and disable tasks replace a port of 0 with 8250 before connecting.
        /// </summary>
        [Argument("/p", "/port")]
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        [Argument("/U", "/user-name")]
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
 
        /// <summary>
        /// Password for the /U account; it is used for the directory login and is encrypted for
        /// RegisterCache.
        /// </summary>
        [Argument("/P", "/password")]
        public string Password1
        {
            get { return _password; }
            set { _password = value; }
        }

        [Argument("/C", "/domain-controller")]
        public string DomainController
        {
            get { return _domainController; }
            set { _domainController = value; }
        }
    }
}
