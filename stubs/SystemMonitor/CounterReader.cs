// Stand-in for the counter reading of the Windows performance monitor: the GardaRia counters a
// monitor shows are read from the node that their path names, over SNMP from the agent of its cache
// service (\\node\GardaRia(instance)\name) or bridge service (\\node\GardaRia Bridge(instance)\name),
// whose port the service's GetSnmpPorts gives; lib's CountersViewModel and CounterBridgeViewModel
// name the OIDs. Any other counter, and one the node does not answer, reads "N/A".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Alachisoft.GardaRia.Common.Snmp;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Management.ServiceControl;

namespace SystemMonitor
{
	/// <summary>
	/// Reads the latest values of counters given by path.
	/// </summary>
	internal static class CounterReader
	{
		private static readonly Regex _path = new Regex(@"^\\\\(?<node>[^\\]+)\\(?<object>GardaRia|GardaRia Bridge)\((?<instance>.*)\)\\(?<counter>[^\\]+)$");
		private static readonly TimeSpan _timeout = TimeSpan.FromSeconds(3);

		/// <summary>
		/// The value of the counter at each path, in the same order; "N/A" when there is none. Each
		/// node's service is asked for its agents' ports once.
		/// </summary>
		internal static string[] Read(IList<string> paths)
		{
			string[] values = new string[paths.Count];
			Dictionary<string, Hashtable> ports = new Dictionary<string, Hashtable>();
			for (int i = 0; i < paths.Count; i++)
			{
				values[i] = "N/A";
				Match path = _path.Match(paths[i]);
				if (!path.Success) continue;
				string node = path.Groups["node"].Value;
				string instance = path.Groups["instance"].Value;
				bool bridge = path.Groups["object"].Value == "GardaRia Bridge";
				string oid = bridge ? CounterBridgeViewModel.Oid(path.Groups["counter"].Value) : CountersViewModel.Oid(path.Groups["counter"].Value);
				string service = path.Groups["object"].Value + " " + node;
				try
				{
					if (!ports.ContainsKey(service))
					{
						ports[service] = null;
						ports[service] = bridge ? new NCBridgeRPCService(node).GetBridgeServer(_timeout).GetSnmpPorts()
							: new GardaRiaRPCService(node).GetCacheServer(_timeout).GetSnmpPorts();
					}
					if (oid == null || ports[service] == null || !ports[service].ContainsKey(instance)) continue;
					using (SnmpMessenger messenger = new SnmpMessenger(node, (int)ports[service][instance]))
					{
						values[i] = bridge ? messenger.GetBridgeValuesAgainstOids(new[] { oid })[0].Value
							: messenger.GetValuesAgainstOids(new[] { oid })[0].Value;
					}
				}
				catch (Exception)
				{
				}
			}
			return values;
		}
	}
}
