using System.Collections.Generic;
using System.Globalization;

namespace Alachisoft.GardaRia.Common.Snmp
{
    /// <summary>
    /// One counter of a cache as the statistics grid shows it: the counter's name, its value on
    /// the node asked and, set by the caller, its value on the replica. The grid makes its columns
    /// from the public properties in the order they are declared.
    /// </summary>
    public class CountersViewModel
    {
        /// <summary>The names of the cache counters, by OID (1.3.6.1.4.1.12.1.1.N).</summary>
        private static readonly Dictionary<string, string> _names = new Dictionary<string, string>
        {
            { "1.3.6.1.4.1.12.1.1.1", "Count" },
            { "1.3.6.1.4.1.12.1.1.3", "Additions/sec" },
            { "1.3.6.1.4.1.12.1.1.4", "Hits/sec" },
            { "1.3.6.1.4.1.12.1.1.5", "Updates/sec" },
            { "1.3.6.1.4.1.12.1.1.6", "Misses/sec" },
            { "1.3.6.1.4.1.12.1.1.7", "Fetches/sec" },
            { "1.3.6.1.4.1.12.1.1.8", "Deletes/sec" },
            { "1.3.6.1.4.1.12.1.1.9", "Average µs/add" },
            { "1.3.6.1.4.1.12.1.1.10", "Average µs/insert" },
            { "1.3.6.1.4.1.12.1.1.11", "Average µs/fetch" },
            { "1.3.6.1.4.1.12.1.1.12", "Average µs/remove" },
            { "1.3.6.1.4.1.12.1.1.13", "Hits ratio/sec (%)" },
            { "1.3.6.1.4.1.12.1.1.14", "Expirations/sec" },
            { "1.3.6.1.4.1.12.1.1.15", "Evictions/sec" },
            { "1.3.6.1.4.1.12.1.1.16", "State transfer/sec" },
            { "1.3.6.1.4.1.12.1.1.17", "Data balance/sec" },
            { "1.3.6.1.4.1.12.1.1.23", "Mirror queue size" },
            { "1.3.6.1.4.1.12.1.1.24", "Read-thru/sec" },
            { "1.3.6.1.4.1.12.1.1.25", "Write-thru/sec" },
            { "1.3.6.1.4.1.12.1.1.27", "Cluster ops/sec" },
            { "1.3.6.1.4.1.12.1.1.28", "Write-behind/sec" },
            { "1.3.6.1.4.1.12.1.1.29", "Write-behind queue count" },
            { "1.3.6.1.4.1.12.1.1.50", "Requests/sec" },
            { "1.3.6.1.4.1.12.1.1.52", "Bytes sent/sec" },
            { "1.3.6.1.4.1.12.1.1.53", "Bytes received/sec" },
            { "1.3.6.1.4.1.12.1.1.56", "Total CPU consumption (%)" },
            { "1.3.6.1.4.1.12.1.1.57", "Available memory (MB)" },
            { "1.3.6.1.4.1.12.1.1.59", "Process CPU consumption (%)" }
        };

        /// <summary>The counters of the server rather than of the cache: requests, CPU and memory.</summary>
        private static readonly HashSet<string> _serverCounterOids = new HashSet<string>
        {
            "1.3.6.1.4.1.12.1.1.50", "1.3.6.1.4.1.12.1.1.56", "1.3.6.1.4.1.12.1.1.57", "1.3.6.1.4.1.12.1.1.59"
        };

        private readonly string _oid;
        private readonly string _value;
        private string _valueOfReplica;
        private string _serverCounters;

        /// <summary>Whether the counter is the server's rather than the cache's (a field, so that it is no column).</summary>
        public readonly bool isServerCounter;

        /// <param name="oid">The counter's OID.</param>
        /// <param name="value">Its value as the agent gave it, or "N/A" when there is none.</param>
        public CountersViewModel(string oid, string value)
        {
            _oid = oid;
            _value = value;
            isServerCounter = _serverCounterOids.Contains(oid);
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

        /// <summary>The counter's value on the node asked; "N/A" when it has none.</summary>
        public string Value
        {
            get { return _value; }
        }

        /// <summary>The counter's value on the replica of the cache.</summary>
        public string ValueOfReplica
        {
            get { return _valueOfReplica; }
            set { _valueOfReplica = value; }
        }

        /// <summary>For a server counter, its value on the replica's server; "---" for the others.</summary>
        public string ServerCounters
        {
            get { return _serverCounters; }
            set { _serverCounters = value; }
        }

        /// <summary>
        /// The value as a number the graph plots (parsed in the current culture); NaN, a gap in the
        /// graph, when the value is none.
        /// </summary>
        public string Data()
        {
            return Number(_value);
        }

        internal static string Number(string value)
        {
            double number;
            return (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : double.NaN).ToString();
        }
    }
}
