using System;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.Net;
using System.Text;
using Alachisoft.GardaRia.Common;
using SearchScope = System.DirectoryServices.Protocols.SearchScope;

namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// Looks up domains and their users for node security. A GardaRia node's administrators are
    /// Windows accounts, found in Active Directory by a plain user name; a JvCache node's are
    /// entries of an LDAP directory, bound to with a distinguished name and a simple bind. An
    /// empty LDAP port is the standard one, 389.
    /// </summary>
    public static class DomainSearcher
    {
        private const int InvalidCredentials = 49;

        /// <summary>
        /// Whether the Active Directory of <paramref name="domainController"/> accepts the user and
        /// password; any failure to reach or search it counts as no.
        /// </summary>
        public static bool VerifyADUser(string domainController, string userName, string password)
        {
            try
            {
                using (DirectoryEntry root = new DirectoryEntry("LDAP://" + domainController, userName, password))
                using (DirectorySearcher searcher = new DirectorySearcher(root))
                {
                    searcher.SearchScope = System.DirectoryServices.SearchScope.Base;
                    return searcher.FindOne() != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Whether the LDAP directory accepts a simple bind with the distinguished name and
        /// password. Throws when the directory cannot be reached.
        /// </summary>
        public static bool VerifyLdapUser(string domainController, string port, string distinguishedName, string password)
        {
            try
            {
                using (Bind(domainController, port, distinguishedName, password))
                    return true;
            }
            catch (LdapException e)
            {
                if (e.ErrorCode == InvalidCredentials) return false;
                throw;
            }
        }

        /// <summary>
        /// The DNS name of the directory's domain ("corp.example" for dc=corp,dc=example); empty
        /// when the directory names no naming context.
        /// </summary>
        public static string GetDomainName(string domainController, string port, string userName, string password, RtContextValue context)
        {
            string namingContext;
            if (context == RtContextValue.JVCACHE)
            {
                using (LdapConnection connection = Bind(domainController, port, userName, password))
                {
                    SearchRequest request = new SearchRequest(null, "(objectClass=*)", SearchScope.Base, "namingContexts");
                    SearchResponse response = (SearchResponse)connection.SendRequest(request);
                    namingContext = null;
                    if (response.Entries.Count > 0 && response.Entries[0].Attributes.Contains("namingContexts"))
                        namingContext = (string)response.Entries[0].Attributes["namingContexts"][0];
                }
            }
            else
            {
                using (DirectoryEntry rootDse = new DirectoryEntry(ActiveDirectoryPath(domainController, port, "RootDSE"), userName, password))
                {
                    namingContext = (string)rootDse.Properties["defaultNamingContext"].Value;
                }
            }
            return namingContext == null ? string.Empty : DomainName(namingContext);
        }

        /// <summary>
        /// The users of the directory under <paramref name="searchBase"/> (the whole domain when
        /// it is empty): for JvCache the common names of its person entries, for GardaRia the
        /// account names of its user accounts.
        /// </summary>
        public static DomainInfo GetDomainInfo(string domainController, string port, string userName, string password, string searchBase, RtContextValue context)
        {
            DomainInfo info = new DomainInfo();
            if (context == RtContextValue.JVCACHE)
            {
                using (LdapConnection connection = Bind(domainController, port, userName, password))
                {
                    SearchRequest request = new SearchRequest(searchBase, "(objectClass=person)", SearchScope.Subtree, "cn");
                    SearchResponse response = (SearchResponse)connection.SendRequest(request);
                    foreach (SearchResultEntry entry in response.Entries)
                    {
                        if (!entry.Attributes.Contains("cn")) continue;
                        Add(info, (string)entry.Attributes["cn"][0], entry.DistinguishedName);
                    }
                }
            }
            else
            {
                using (DirectoryEntry root = new DirectoryEntry(ActiveDirectoryPath(domainController, port, searchBase), userName, password))
                using (DirectorySearcher searcher = new DirectorySearcher(root, "(&(objectCategory=person)(objectClass=user))", new string[] { "sAMAccountName", "distinguishedName" }))
                {
                    searcher.PageSize = 1000;
                    using (SearchResultCollection results = searcher.FindAll())
                    {
                        foreach (SearchResult result in results)
                        {
                            if (result.Properties["sAMAccountName"].Count == 0) continue;
                            Add(info, (string)result.Properties["sAMAccountName"][0], (string)result.Properties["distinguishedName"][0]);
                        }
                    }
                }
            }
            return info;
        }

        private static void Add(DomainInfo info, string name, string distinguishedName)
        {
            if (info.Users.Contains(name)) return;
            info.Users.Add(name);
            info.DistiguishNames[name] = distinguishedName;
        }

        private static LdapConnection Bind(string domainController, string port, string distinguishedName, string password)
        {
            NetworkCredential credential = new NetworkCredential(distinguishedName, password);
            LdapConnection connection = new LdapConnection(new LdapDirectoryIdentifier(domainController, LdapPort(port)), credential, AuthType.Basic);
            connection.SessionOptions.ProtocolVersion = 3;
            try
            {
                connection.Bind();
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            return connection;
        }

        private static int LdapPort(string port)
        {
            return string.IsNullOrEmpty(port) ? 389 : Convert.ToInt32(port);
        }

        /// <summary>LDAP://controller[:port][/dn]</summary>
        private static string ActiveDirectoryPath(string domainController, string port, string distinguishedName)
        {
            string path = "LDAP://" + domainController;
            if (!string.IsNullOrEmpty(port)) path += ":" + port;
            if (!string.IsNullOrEmpty(distinguishedName)) path += "/" + distinguishedName;
            return path;
        }

        /// <summary>dc=corp,dc=example gives corp.example; a name without dc parts is kept as it is.</summary>
        private static string DomainName(string namingContext)
        {
            StringBuilder name = new StringBuilder();
            foreach (string part in namingContext.Split(','))
            {
                string[] pair = part.Split('=');
                if (pair.Length == 2 && pair[0].Trim().Equals("dc", StringComparison.OrdinalIgnoreCase))
                {
                    if (name.Length > 0) name.Append('.');
                    name.Append(pair[1].Trim());
                }
            }
            return name.Length > 0 ? name.ToString() : namingContext;
        }
    }
}
