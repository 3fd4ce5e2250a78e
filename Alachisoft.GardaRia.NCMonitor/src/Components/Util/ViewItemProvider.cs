/*
 * Maps a widget item name to the ItemConfig a dashboard uses to create that widget. Three fixed
 * names map to the report and event log widget types with no OID. Every other known name is looked
 * up in a table of counter names and becomes a line graph item whose OID is a fixed prefix plus
 * the table's number. Each ItemConfig carries the name, the assembly holding WidgetFormBase, the
 * widget type's full name, the OID or null, and a caption.
 */
using System.Collections.Generic;

using Alachisoft.GardaRia.Common.Snmp;
using Alachisoft.NCMonitor.Components.DOM.View;
using Alachisoft.NCMonitor.Components.View.Widget;

namespace Alachisoft.NCMonitor.Components.Util
{
    /// <summary>
    /// The items dashboards create widgets by, by name: the cache counters (each a line graph of
    /// the counter on every node of the cluster), the two report views and the event log view. The
    /// toolbox options list the same names.
    /// </summary>
    public static class ViewItemProvider
    {
        /// <summary>
        /// Ends in a dot so that appending a counter's number yields a complete OID.
        /// </summary>
        private const string CACHE_COUNTER_OID = "1.3.6.1.4.1.12.1.1.";

        /// <summary>
        /// The counter items, by name: the N of the counter's OID, 1.3.6.1.4.1.12.1.1.N.
        /// </summary>
        private static readonly KeyValuePair<string, int>[] _counters = new KeyValuePair<string, int>[]
        {
            new KeyValuePair<string, int>("cache-count", 1),
            new KeyValuePair<string, int>("cache-additions", 3),
            new KeyValuePair<string, int>("cache-hits", 4),
            new KeyValuePair<string, int>("cache-updates", 5),
            new KeyValuePair<string, int>("cache-misses", 6),
            new KeyValuePair<string, int>("cache-fetches", 7),
            new KeyValuePair<string, int>("cache-deletes", 8),
            new KeyValuePair<string, int>("cache-avg-add", 9),
            new KeyValuePair<string, int>("cache-avg-insert", 10),
            new KeyValuePair<string, int>("cache-avg-fetch", 11),
            new KeyValuePair<string, int>("cache-avg-remove", 12),
            new KeyValuePair<string, int>("cache-hits-ratio", 13),
            new KeyValuePair<string, int>("cache-expirations", 14),
            new KeyValuePair<string, int>("cache-evictions", 15),
            new KeyValuePair<string, int>("cache-state-transfer", 16),
            new KeyValuePair<string, int>("cache-data-balance", 17),
            new KeyValuePair<string, int>("cache-mirror-queue", 23),
            new KeyValuePair<string, int>("cache-readthru", 24),
            new KeyValuePair<string, int>("cache-writethru", 25),
            new KeyValuePair<string, int>("cache-cluster-ops", 27),
            new KeyValuePair<string, int>("cache-writebehind", 28),
            new KeyValuePair<string, int>("cache-writebehind-queue", 29),
            new KeyValuePair<string, int>("server-cpu", 56),
            new KeyValuePair<string, int>("server-available-memory", 57),
            new KeyValuePair<string, int>("server-process-cpu", 59),
            new KeyValuePair<string, int>("client-requests", 50),
            new KeyValuePair<string, int>("client-bytes-sent", 52),
            new KeyValuePair<string, int>("client-bytes-received", 53)
        };

        /// <summary>
        /// The item of the name; null for a name no item has.
        /// </summary>
        public static ItemConfig GetItem(string itemName)
        {
            // Every item names this one assembly, paired with its widget type's full name.
            string assemblyName = typeof(WidgetFormBase).Assembly.GetName().Name;

            // The fixed names are checked first, so a counter entry with one of these names would
            // never be reached; a null name matches no case and falls through.
            switch (itemName)
            {
                case "server-report-view":
                    return new ItemConfig(itemName, assemblyName, typeof(ServerReportViewWidgetForm).FullName, null, "Server Report");
                case "client-report-view":
                    return new ItemConfig(itemName, assemblyName, typeof(ClientReportViewWidgetForm).FullName, null, "Client Report");
                case "event-viewer":
                    return new ItemConfig(itemName, assemblyName, typeof(SystemEventsWidgetForm).FullName, null, "Event Log");
            }

            // Linear, case-sensitive search; the first entry with the name wins.
            foreach (KeyValuePair<string, int> counter in _counters)
            {
                if (counter.Key == itemName)
                {
                    // Example: "cache-hits" has 4, giving "1.3.6.1.4.1.12.1.1.4".
                    string oid = CACHE_COUNTER_OID + counter.Value;
                    // The caption comes from the Counter of a CountersViewModel built for the same
                    // OID, rather than from the table.
                    return new ItemConfig(itemName, assemblyName, typeof(LineGraphWidgetFormBase).FullName, oid, new CountersViewModel(oid, null).Counter);
                }
            }

            // Reached for any name found in neither the switch nor the table, including null.
            return null;
        }
    }
}
