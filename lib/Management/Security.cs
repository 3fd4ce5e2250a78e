namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The directory settings node security is configured with.
    /// </summary>
    public static class Security
    {
        private static string _domainController = string.Empty;
        private static string _port = string.Empty;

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
    }
}
