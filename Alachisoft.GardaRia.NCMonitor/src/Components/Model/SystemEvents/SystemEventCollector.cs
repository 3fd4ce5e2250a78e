using System;
using System.Collections.Generic;
using System.Diagnostics;

using Alachisoft.NCMonitor.Components.Delegates;
using Alachisoft.NCMonitor.Components.DOM.Preferences;
using Alachisoft.NCMonitor.Components.Security;

namespace Alachisoft.NCMonitor.Components.Model.SystemEvents
{
    /// <summary>
    /// Reads the entries of a machine's event logs written by the sources the preferences list.
    /// A machine whose logs cannot be read is reported through OnErrorMessage; one that denied
    /// access is read again once MonitorSecurityManager holds credentials for it.
    /// </summary>
    public class SystemEventCollector
    {
        /// <summary>
        /// Raised for each machine whose event logs could not be read.
        /// </summary>
        public static event ErrorMessage OnErrorMessage;

        /// <summary>
        /// The newest entries of the machine's event logs whose source is one of the options'
        /// sources, newest first, at most LogLimit of them; none when no source is listed or the
        /// logs cannot be read.
        /// </summary>
        public static IList<EventLogEntry> GetEvents(string machine, SystemAlertOptionsConfig options)
        {
            List<EventLogEntry> entries = new List<EventLogEntry>();
            if (options == null || options.Sources == null || options.Sources.Length == 0)
            {
                return entries;
            }

            List<string> sources = new List<string>();
            foreach (SystemAlertSourceConfig source in options.Sources)
            {
                sources.Add(source.Name);
            }

            try
            {
                using (MonitorSecurityManager.Impersonate(machine))
                {
                    foreach (EventLog eventLog in EventLog.GetEventLogs(machine))
                    {
                        using (eventLog)
                        {
                            foreach (EventLogEntry entry in eventLog.Entries)
                            {
                                if (sources.Contains(entry.Source))
                                {
                                    entries.Add(entry);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ErrorMessage onErrorMessage = OnErrorMessage;
                if (onErrorMessage != null)
                {
                    onErrorMessage(machine, e);
                }
                return new List<EventLogEntry>();
            }

            entries.Sort(delegate(EventLogEntry x, EventLogEntry y) { return y.TimeGenerated.CompareTo(x.TimeGenerated); });
            if (entries.Count > options.LogLimit)
            {
                entries.RemoveRange(options.LogLimit, entries.Count - options.LogLimit);
            }

            return entries;
        }
    }
}
