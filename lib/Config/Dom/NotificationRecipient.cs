using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// An e-mail address the cache's alerts go to.
    /// </summary>
    [Serializable]
    public class NotificationRecipient
    {
        private string _id;

        [ConfigurationAttribute("id")]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
