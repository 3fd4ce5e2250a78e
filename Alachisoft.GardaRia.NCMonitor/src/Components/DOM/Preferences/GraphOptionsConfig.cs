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
        /// Whether graphs mark each reading and draw their lines bold. The Highlight button sets
        /// it for the session and starts unchecked, so it is not saved.
        /// </summary>
        private bool _highlight;

        [ConfigurationAttribute("time-interval", "min")]
        public int TimeInterval
        {
            get { return _timeInterval; }
            set { _timeInterval = value; }
        }

        public bool Hightlight
        {
            get { return _highlight; }
            set { _highlight = value; }
        }
    }
}
