using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The data source behind the cache: the providers it reads through and writes through.
    /// </summary>
    [Serializable]
    public class BackingSource
    {
        private Readthru _readthru;
        private Writethru _writethru;

        [ConfigurationSection("read-thru")]
        public Readthru Readthru
        {
            get { return _readthru; }
            set { _readthru = value; }
        }

        [ConfigurationSection("write-thru")]
        public Writethru Writethru
        {
            get { return _writethru; }
            set { _writethru = value; }
        }
    }
}
