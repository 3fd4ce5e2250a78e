using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// How the cache registers SQL dependencies: in the database's default way or a custom one.
    /// </summary>
    [Serializable]
    public class SQLDependencyConfig
    {
        private bool _useDefault = true;

        [ConfigurationAttribute("use-default")]
        public bool UseDefault
        {
            get { return _useDefault; }
            set { _useDefault = value; }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
