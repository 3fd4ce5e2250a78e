using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.NCMonitor.Components.DOM.Preferences
{
    [Serializable]
    public class GeneralOptionsConfig
    {
        /// <summary>
        /// Seconds between two readings of the counters, 1 to 60.
        /// </summary>
        private int _sampleRate = 1;

        /// <summary>
        /// How new graphs name the nodes: "machinename" or "ip".
        /// </summary>
        private string _statSource = "machinename";

        [ConfigurationAttribute("sample-rate", "sec")]
        public int SampleRate
        {
            get { return _sampleRate; }
            set { _sampleRate = value; }
        }

        [ConfigurationAttribute("stat-source")]
        public string StatSource
        {
            get { return _statSource; }
            set { _statSource = value; }
        }
    }
}
