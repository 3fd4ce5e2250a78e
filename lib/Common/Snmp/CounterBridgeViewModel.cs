using System.Collections.Generic;

namespace Alachisoft.GardaRia.Common.Snmp
{
    /// <summary>
    /// One counter of a bridge as the statistics grid shows it: the counter's name, the bridge's
    /// value and, set by the caller, the values of the bridge's caches. The grid makes its columns
    /// from the public properties in the order they are declared.
    /// </summary>
    public class CounterBridgeViewModel
    {
        /// <summary>The names of the bridge counters, by OID (1.3.6.1.4.1.12.1.3.N).</summary>
        private static readonly Dictionary<string, string> _names = new Dictionary<string, string>
        {
            { "1.3.6.1.4.1.12.1.3.0", "Bridge Queue Count" },
            { "1.3.6.1.4.1.12.1.3.1", "Bridge Operations Recieved" },
            { "1.3.6.1.4.1.12.1.3.2", "Bridge Operations Recieved/sec" },
            { "1.3.6.1.4.1.12.1.3.3", "Bridge Operations Sent" },
            { "1.3.6.1.4.1.12.1.3.4", "Bridge Operations Sent/sec" },
            { "1.3.6.1.4.1.12.1.3.5", "Bridge Target Cache Replicator Virtual Queue Count" }
        };

        private readonly string _oid;
        private readonly string _value;
        private string _valueOfBridgeCaches;
        private string _valueOfBridgeCache;

        /// <param name="oid">The counter's OID.</param>
        /// <param name="value">Its value as the agent gave it, or "N/A" when there is none.</param>
        public CounterBridgeViewModel(string oid, string value)
        {
            _oid = oid;
            _value = value;
        }

        /// <summary>The OID of the counter with this name; null when there is none.</summary>
        public static string Oid(string counter)
        {
            foreach (KeyValuePair<string, string> name in _names)
            {
                if (name.Value == counter)
                    return name.Key;
            }
            return null;
        }

        /// <summary>The counter's name; its OID when it has none.</summary>
        public string Counter
        {
            get
            {
                string name;
                return _names.TryGetValue(_oid, out name) ? name : _oid;
            }
        }

        /// <summary>The bridge's value; "N/A" when it has none.</summary>
        public string Value
        {
            get { return _value; }
        }

        /// <summary>The value for the first of the bridge's caches.</summary>
        public string ValueOfBridgeCaches
        {
            get { return _valueOfBridgeCaches; }
            set { _valueOfBridgeCaches = value; }
        }

        /// <summary>The value for the bridge's other cache.</summary>
        public string ValueOfBridgeCache
        {
            get { return _valueOfBridgeCache; }
            set { _valueOfBridgeCache = value; }
        }

        /// <summary>
        /// The value as a number the graph plots (parsed in the current culture); NaN, a gap in the
        /// graph, when the value is none.
        /// </summary>
        public string Data()
        {
            return CountersViewModel.Number(_value);
        }
    }
}
