using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.NCMonitor.Components.DOM.Preferences
{
    [Serializable]
    public class GraphOptionsConfig
    {
        /// <summary>
        /// Minutes of readings a graph shows, 1 to 60.
        /// </summary>
        private int _timeInterval = 3;

        /// <summary>
        /// Whether graphs mark each reading and draw their lines bold.
        /// </summary>
        private bool _highlight;

        [ConfigurationAttribute("time-interval", "min")]
        public int TimeInterval
        {
            get { return _timeInterval; }
            set { _timeInterval = value; }
        }

        [ConfigurationAttribute("highlight")]
        public bool Hightlight
        {
            get { return _highlight; }
            set { _highlight = value; }
        }
    }
}
