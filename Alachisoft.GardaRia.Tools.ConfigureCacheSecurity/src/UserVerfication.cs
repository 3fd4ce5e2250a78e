/*
 * Checks a caller's credentials against a directory over LDAP before any cache change is made.
 * VerifyUser binds with the given account and password, then searches for that account's
 * SAMAccountname. The name is escaped first, so its characters cannot change the filter. IsAdmin
 * instead asks a cache server over RPC. The RPC client and the server connection are static and
 * shared by all calls.
 */
using System;
using System.Text;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Config;

using Alachisoft.GardaRia.Common.Monitoring;

using System.DirectoryServices;

namespace Alachisoft.GardaRia.Tools.ConfigureCacheSecurity
{
    /// <summary>
    /// Provides common utility functions.
    /// </summary>
    sealed class UserVerfication
    {
        /// <summary>
        /// Tells if the given user is a member of 'GardaRia Admins' group on the given host
        /// </summary>
        /// <param name="node">Node where user need to be checked for being a group memeber</param>
        /// <param name="userId">User to be checked against group membership</param>
        /// <param name="passwrd">user's password</param>
        private static Alachisoft.GardaRia.Management.ServiceControl.GardaRiaRPCService GardaRia = new Alachisoft.GardaRia.Management.ServiceControl.GardaRiaRPCService(String.Empty);
        /// <summary>
        /// Port IsAdmin uses for every node.
        /// </summary>
        private static int port = Convert.ToInt32(8250);
        private static ICacheServer cacheServer;

        public static bool IsAdmin(string node, string userId, string passwrd)
        {
            GardaRia.ServerName = node;
            GardaRia.Port = (long)port;
            // Reassigns the shared static connection on each call.
            cacheServer = GardaRia.GetCacheServer(new TimeSpan(0, 0, 0, 30));
            return cacheServer.VerifyNodeAdministrator(userId, passwrd);
        }

        public static bool VerifyUser(string node, string userId, string passwrd, string domaincontroller)
        {

            string domain = "LDAP://" + domaincontroller;
            // Secure authentication binds with the supplied account.
            DirectoryEntry entry = new DirectoryEntry(domain, userId, passwrd, AuthenticationTypes.Secure);

            // Reading NativeObject forces the bind, so wrong credentials or an unreachable
            // controller throw here, and the caller's catch prints the error.
            Object obj = entry.NativeObject;

            DirectorySearcher search = new DirectorySearcher(entry);

            search.Filter = "SAMAccountname=" + EscapeLdapFilterValue(userId);
            search.PropertiesToLoad.Add("cn");
            // FindOne returns null when no account matches, which yields false.
            SearchResult result = search.FindOne();

            if (result == null)
            {
                // User does not exist
                return false;
            }
            else
            {
                DirectoryEntry search2 = result.GetDirectoryEntry();

                if (search2 != null)
                {
                     return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Replaces backslash, asterisk, parentheses and NUL with a backslash and two hex digits;
        /// for example "a*b" becomes "a\2ab". Null is returned unchanged.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (value == null)
                return value;

            StringBuilder escaped = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(c); break;
                }
            }
            return escaped.ToString();
        }
    }
}
