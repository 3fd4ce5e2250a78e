using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Alachisoft.NCMonitor.Components.Security
{
    /// <summary>
    /// Holds the credentials the user gave for the machines that denied the monitor access: each
    /// is checked by a Windows logon (LogonUser, with the credentials used for the machine's
    /// network access only), and what the monitor reads from that machine afterwards is read as
    /// that account. Where the Windows logon API is missing, as under Mono, the check throws.
    /// </summary>
    public static class MonitorSecurityManager
    {
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_WINNT50 = 3;

        private static object _syncLock = new object();

        /// <summary>
        /// The logon token of each machine credentials were given for.
        /// </summary>
        private static Dictionary<string, IntPtr> _tokens = new Dictionary<string, IntPtr>(StringComparer.OrdinalIgnoreCase);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string userName, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Whether the account (user or domain\user) logs on with the password; if it does, the
        /// machine is read as that account from now on.
        /// </summary>
        public static bool AuthenticateUser(string user, string machine, string password)
        {
            string domain = null;
            int separator = user.IndexOf('\\');
            if (separator >= 0)
            {
                domain = user.Substring(0, separator);
                user = user.Substring(separator + 1);
            }

            IntPtr token;
            if (!LogonUser(user, domain, password, LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_WINNT50, out token))
            {
                int error = Marshal.GetLastWin32Error();
                // A wrong user name or password is a failed authentication; anything else is an
                // error of the logon itself.
                if (error == 1326)
                {
                    return false;
                }
                throw new Win32Exception(error);
            }

            lock (_syncLock)
            {
                IntPtr previous;
                if (_tokens.TryGetValue(machine, out previous))
                {
                    CloseHandle(previous);
                }
                _tokens[machine] = token;
            }

            return true;
        }

        /// <summary>
        /// Acts as the account credentials were given for the machine until disposed; as the
        /// monitor's own account when none were.
        /// </summary>
        internal static IDisposable Impersonate(string machine)
        {
            IntPtr token;
            lock (_syncLock)
            {
                if (!_tokens.TryGetValue(machine, out token))
                {
                    return null;
                }
            }

            return WindowsIdentity.Impersonate(token);
        }
    }
}
