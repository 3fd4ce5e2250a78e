using System;
using System.Collections.Generic;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The data-sharing section of a cache: the types whose objects are shared between the
    /// classes of several applications.
    /// </summary>
    [Serializable]
    [ConfigurationRoot("data-sharing")]
    public class DataSharing
    {
        private List<Type> _typesList = new List<Type>();

        /// <summary>The shared types; never null.</summary>
        [ConfigurationSection("type")]
        public List<Type> TypesList
        {
            get { return _typesList; }
        }
    }
}
