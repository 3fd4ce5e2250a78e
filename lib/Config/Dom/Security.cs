using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// Cache-level security: whether it is on, the users allowed to use the cache, and the
    /// directory they are checked against.
    /// </summary>
    [Serializable]
    public class Security
    {
        private bool _enabled;
        private string _domainController;
        private string _ldapPort;
        private User[] _users;

        [ConfigurationAttribute("enable-security")]
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>The directory server, as an LDAP:// address.</summary>
        [ConfigurationAttribute("domain-controller")]
        public string DomainController
        {
            get { return _domainController; }
            set { _domainController = value; }
        }

        [ConfigurationAttribute("port")]
        public string LdapPort
        {
            get { return _ldapPort; }
            set { _ldapPort = value; }
        }

        [ConfigurationSection("user")]
        public User[] Users
        {
            get { return _users; }
            set { _users = value; }
        }
    }
}
