using System;
using System.Collections.Generic;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The compact-serialization section of a cache: the classes it serializes in compact form.
    /// </summary>
    [Serializable]
    public class CompactSerialization
    {
        private List<CompactClass> _classList = new List<CompactClass>();

        /// <summary>Never null.</summary>
        [ConfigurationSection("class")]
        public List<CompactClass> ClassList
        {
            get { return _classList; }
        }
    }
}
