using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The classes whose attributes the cache indexes for queries.
    /// </summary>
    [Serializable]
    public class QueryIndex
    {
        private Class[] _classes;

        [ConfigurationSection("class")]
        public Class[] Classes
        {
            get { return _classes; }
            set { _classes = value; }
        }
    }
}
