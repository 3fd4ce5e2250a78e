// Stand-in for the node security a cache service keeps: whether it is enabled, the node's
// administrators, and the users allowed to use each cache through the API. The administrators stand
// in for the Windows accounts of the node's administrators group, so each has a password to check.
// Kept in security.ncconf in the data folder; a user seeds administrators by writing that file.
using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace CacheServiceStub
{
    [ConfigurationRoot("node-security")]
    public class NodeSecurity
    {
        [ConfigurationAttribute("enabled")]
        public bool Enabled { get; set; }

        [ConfigurationAttribute("domain-controller")]
        public string DomainController { get; set; }

        [ConfigurationAttribute("ldap-port")]
        public string LdapPort { get; set; }

        [ConfigurationSection("administrator")]
        public Administrator[] Administrators { get; set; }

        [ConfigurationSection("cache")]
        public CacheUsers[] Caches { get; set; }

        /// <summary>Whether a user of this name has this password. Null credentials match no one.</summary>
        public bool IsAdministrator(string userId, string password)
        {
            if (Administrators == null || userId == null) return false;
            return Array.Exists(Administrators, a => string.Equals(a.Name, userId, StringComparison.OrdinalIgnoreCase) && a.Password != null && a.Password == password);
        }
    }

    public class Administrator
    {
        [ConfigurationAttribute("name")]
        public string Name { get; set; }

        [ConfigurationAttribute("password")]
        public string Password { get; set; }
    }

    /// <summary>The users allowed to use a cache through the API.</summary>
    public class CacheUsers
    {
        [ConfigurationAttribute("id")]
        public string Id { get; set; }

        [ConfigurationSection("user")]
        public CacheUser[] Users { get; set; }
    }
}
