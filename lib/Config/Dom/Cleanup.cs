using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// How often the cache removes its expired items.
    /// </summary>
    [Serializable]
    public class Cleanup
    {
        private int _interval;

        /// <summary>The time between two cleanups, in seconds.</summary>
        [ConfigurationAttribute("interval", "sec")]
        public int Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
