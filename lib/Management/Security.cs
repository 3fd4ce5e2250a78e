using Alachisoft.GardaRia.Common;

namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The credentials and directory settings management calls are made with, one set per
    /// product (<see cref="Context"/>). <see cref="Refresh"/> and <see cref="Apply"/> read and
    /// write the set of the current context in the user's registry; the password is kept there
    /// encrypted.
    /// </summary>
    public static class Security
    {
        private static RtContextValue _context = RtContextValue.GARDARIA;
        private static string _userName = string.Empty;
        private static string _passwd = string.Empty;
        private static string _domainController = string.Empty;
        private static string _port = string.Empty;
        private static string _distinguishedName = string.Empty;
        private static string _modifiedDistinguishedName = string.Empty;
        private static string _modifiedUserName = string.Empty;
        private static string _organizationUnit = string.Empty;
        private static string _searchBase = string.Empty;

        /// <summary>The product whose settings are held.</summary>
        public static RtContextValue Context
        {
            get { return _context; }
            set { _context = value; }
        }

        public static string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public static string Passwd
        {
            get { return _passwd; }
            set { _passwd = value; }
        }

        public static string DomainController
        {
            get { return _domainController; }
            set { _domainController = value; }
        }

        /// <summary>The LDAP port.</summary>
        public static string Port
        {
            get { return _port; }
            set { _port = value; }
        }

        /// <summary>The distinguished name the user binds to the directory with.</summary>
        public static string DistinguishedName
        {
            get { return _distinguishedName; }
            set { _distinguishedName = value; }
        }

        /// <summary>The distinguished name as the user typed it, when one was typed.</summary>
        public static string ModifiedDistinguishedName
        {
            get { return _modifiedDistinguishedName; }
            set { _modifiedDistinguishedName = value; }
        }

        /// <summary>The user name as the user typed it, when no distinguished name was typed.</summary>
        public static string ModifiedUserName
        {
            get { return _modifiedUserName; }
            set { _modifiedUserName = value; }
        }

        public static string OrganizationUnit
        {
            get { return _organizationUnit; }
            set { _organizationUnit = value; }
        }

        /// <summary>Where directory searches for users start.</summary>
        public static string SearchBase
        {
            get { return _searchBase; }
            set { _searchBase = value; }
        }

        private static string ContextKey
        {
            get { return RegHelper.ROOT_KEY + RegHelper.APPBASE_KEY + @"\Security\" + _context; }
        }

        /// <summary>
        /// Reads the settings of the current context; a setting never stored reads as empty.
        /// </summary>
        public static void Refresh()
        {
            string key = ContextKey;
            _userName = Read(key, "UserName");
            _passwd = EncryptionUtil.Decrypt(RegHelper.GetRegValue(key, "Passwd", 0) as byte[]) ?? string.Empty;
            _domainController = Read(key, "DomainController");
            _port = Read(key, "Port");
            _distinguishedName = Read(key, "DistinguishedName");
            _modifiedDistinguishedName = Read(key, "ModifiedDistinguishedName");
            _modifiedUserName = Read(key, "ModifiedUserName");
            _organizationUnit = Read(key, "OrganizationUnit");
            _searchBase = Read(key, "SearchBase");
        }

        /// <summary>
        /// Stores the settings held as those of the current context.
        /// </summary>
        public static void Apply()
        {
            string key = ContextKey;
            RegHelper.SetRegValue(key, "UserName", _userName ?? string.Empty);
            RegHelper.SetRegValue(key, "Passwd", EncryptionUtil.Encrypt(_passwd ?? string.Empty));
            RegHelper.SetRegValue(key, "DomainController", _domainController ?? string.Empty);
            RegHelper.SetRegValue(key, "Port", _port ?? string.Empty);
            RegHelper.SetRegValue(key, "DistinguishedName", _distinguishedName ?? string.Empty);
            RegHelper.SetRegValue(key, "ModifiedDistinguishedName", _modifiedDistinguishedName ?? string.Empty);
            RegHelper.SetRegValue(key, "ModifiedUserName", _modifiedUserName ?? string.Empty);
            RegHelper.SetRegValue(key, "OrganizationUnit", _organizationUnit ?? string.Empty);
            RegHelper.SetRegValue(key, "SearchBase", _searchBase ?? string.Empty);
        }

        /// <summary>
        /// Holds credentials a server accepted, for the calls that follow; <see cref="Apply"/>
        /// stores them.
        /// </summary>
        public static void UpdateCredentials(string userName, string password)
        {
            _userName = userName;
            _passwd = password;
        }

        private static string Read(string key, string name)
        {
            return RegHelper.GetRegValue(key, name, 0) as string ?? string.Empty;
        }
    }
}
