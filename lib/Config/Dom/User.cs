using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// A user allowed to use a cache whose security is enabled.
    /// </summary>
    [Serializable]
    public class User
    {
        private string _id;

        [ConfigurationAttribute("id")]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
