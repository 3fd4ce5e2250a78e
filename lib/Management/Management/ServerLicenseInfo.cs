using System;

namespace Alachisoft.GardaRia.Management.Management
{
    /// <summary>
    /// The licence a cache server reports for its installation.
    /// </summary>
    [Serializable]
    public class ServerLicenseInfo
    {
        /// <summary>
        /// The edition installed on the server (a client installation's contains "-CNT" or
        /// "-PCNT"); empty when the server holds no licence.
        /// </summary>
        public string _editionID = string.Empty;
    }
}
