/*
 * Keeps the manager's display options, usage counters and port settings in static in-memory state
 * and moves that state to and from the registry through RegHelper. Each nested section loads
 * itself once, in its static constructor, on first use. Setters change memory only, and nothing is
 * stored until that section's Apply runs, except for the UsageStats bump methods, which store
 * after every increment. The outer Refresh and Apply run every section, plus the Security
 * settings, in one fixed order.
 */
using System;
using System.Collections;

using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Management;


namespace Alachisoft.GardaRia.ManagerApp
{
	/// <summary>
	/// Summary description for AppOptions.
	/// </summary>
    internal class AppOptions
	{
		/// <summary>
		/// Registry path for the options. Statistics stores its flags one level below this, under
		/// "\Statistics".
		/// </summary>
		internal static string				BASE_KEY					= RegHelper.ROOT_KEY + RegHelper.APPBASE_KEY + @"\Options";
        /// <summary>
        /// Base for the help links: WizAddBridge appends page paths to it and sets the result as
        /// each wizard page's HelpString.
        /// </summary>
        internal static string GARDARIA_ONLINE_HELP_URL = "http://help.example/resources/docs/help.php?id=NC&v=4.3";

		/// <summary>
		/// Statistics related configuration.
		/// </summary>
        internal class Statistics
		{
			/// <summary>
			/// Every flag below reads its entry in _showList. A missing entry comes back as null,
			/// and Convert.ToBoolean(null) gives false, so a flag that was never stored reads as
			/// off.
			/// </summary>
			static public bool ShowCount
			{
				get { return Convert.ToBoolean(_showList["ShowCount"]); }
				set { _showList["ShowCount"]= value; }
			}
			static public bool ShowFetches
			{
				get { return Convert.ToBoolean(_showList["ShowFetches"]); }
				set { _showList["ShowFetches"]= value; }
			}

			static public bool ShowAdditions
			{
				get { return Convert.ToBoolean(_showList["ShowAdditions"]); }
				set { _showList["ShowAdditions"]= value; }
			}
			static public bool ShowUpdates
			{
				get { return Convert.ToBoolean(_showList["ShowUpdates"]); }
				set { _showList["ShowUpdates"]= value; }
			}
			static public bool ShowDeletes
			{
				get { return Convert.ToBoolean(_showList["ShowDeletes"]); }
				set { _showList["ShowDeletes"]= value; }
			}
			static public bool ShowExpirations
			{
				get { return Convert.ToBoolean(_showList["ShowExpirations"]); }
				set { _showList["ShowExpirations"]= value; }
			}
			static public bool ShowEvictions
			{
				get { return Convert.ToBoolean(_showList["ShowEvictions"]); }
				set { _showList["ShowEvictions"]= value; }
			}
            static public bool ShowHits
            {
                get { return Convert.ToBoolean(_showList["ShowHits"]); }
                set { _showList["ShowHits"] = value; }
            }
            static public bool ShowMisses
            {
                get { return Convert.ToBoolean(_showList["ShowMisses"]); }
                set { _showList["ShowMisses"] = value; }
            }
			
			static public bool ShowAvgAdd
			{
				get { return Convert.ToBoolean(_showList["ShowAvgAdd"]); }
				set { _showList["ShowAvgAdd"]= value; }
			}
			static public bool ShowAvgFetch
			{
				get { return Convert.ToBoolean(_showList["ShowAvgFetch"]); }
				set { _showList["ShowAvgFetch"]= value; }
			}
			static public bool ShowAvgUpdate
			{
				get { return Convert.ToBoolean(_showList["ShowAvgUpdate"]); }
				set { _showList["ShowAvgUpdate"]= value; }
			}
			static public bool ShowAvgDelete
			{
				get { return Convert.ToBoolean(_showList["ShowAvgDelete"]); }
				set { _showList["ShowAvgDelete"]= value; }
			}
			

            static public bool ShowMirrorQueueSize
            {
                get { return Convert.ToBoolean(_showList["ShowMirrorQueueSize"]); }
                set { _showList["ShowMirrorQueueSize"] = value; }
            }
            static public bool ShowStateTransfer
            {
                get { return Convert.ToBoolean(_showList["ShowStateTransfer"]); }
                set { _showList["ShowStateTransfer"] = value; }
            }
            static public bool ShowDataBalance
            {
                get { return Convert.ToBoolean(_showList["ShowDataBalance"]); }
                set { _showList["ShowDataBalance"] = value; }
            }

            static public bool ShowClusterOps
            {
                get { return Convert.ToBoolean(_showList["ShowClusterOps"]); }
                set { _showList["ShowClusterOps"] = value; }
            }

			static public bool ShowBytesSent
			{
				get { return Convert.ToBoolean(_showList["ShowBytesSent"]); }
				set { _showList["ShowBytesSent"]= value; }
			}
			static public bool ShowBytesReceived
			{
				get { return Convert.ToBoolean(_showList["ShowBytesReceived"]); }
				set { _showList["ShowBytesReceived"]= value; }
			}

            static public bool ShowClientBytesSent
            {
                get { return Convert.ToBoolean(_showList["ShowClientBytesSent"]); }
                set { _showList["ShowClientBytesSent"] = value; }
            }
            static public bool ShowClientBytesReceived
            {
                get { return Convert.ToBoolean(_showList["ShowClientBytesReceived"]); }
                set { _showList["ShowClientBytesReceived"] = value; }
            }
            static public bool ShowRequests
            {
                get { return Convert.ToBoolean(_showList["ShowRequests"]); }
                set { _showList["ShowRequests"] = value; }
            }
            static public bool ShowResponses
            {
                get { return Convert.ToBoolean(_showList["ShowResponses"]); }
                set { _showList["ShowResponses"] = value; }
            }
            /// <summary>
            /// The entry is kept under the key "ShowRequestProcess", and that key is what Refresh
            /// and Apply exchange with the registry.
            /// </summary>
            static public bool ShowRequetProcess
            {
                get { return Convert.ToBoolean(_showList["ShowRequestProcess"]); }
                set { _showList["ShowRequestProcess"] = value; }
            }

            static public bool ShowTotalCpuConsumption
            {
                get { return Convert.ToBoolean(_showList["ShowTotalCpuConsumption"]); }
                set { _showList["ShowTotalCpuConsumption"] = value; }
            }
            static public bool ShowGardaRiaCpuConsumption
            {
                get { return Convert.ToBoolean(_showList["ShowGardaRiaCpuConsumption"]); }
                set { _showList["ShowGardaRiaCpuConsumption"] = value; }
            }
            static public bool ShowAvailableMemory
            {
                get { return Convert.ToBoolean(_showList["ShowAvailableMemory"]); }
                set { _showList["ShowAvailableMemory"] = value; }
            }

           static public bool ShowReadthru
            {
                get { return Convert.ToBoolean(_showList["ShowReadthru"]); }
                set { _showList["ShowReadthru"] = value; }
            }
            
           static public bool ShowWritethru
            {
                get { return Convert.ToBoolean(_showList["ShowWritethru"]); }
                set { _showList["ShowWritethru"] = value; }
            }
            static public bool ShowWritebehind
            {
                get { return Convert.ToBoolean(_showList["ShowWritebehind"]); }
                set { _showList["ShowWritebehind"] = value; }
            }
            static public bool ShowWritebehindQueueCount
            {
                get { return Convert.ToBoolean(_showList["ShowWritebehindQueueCount"]); }
                set { _showList["ShowWritebehindQueueCount"] = value; }
            }

            static public bool ShowHitsRatio
            {
                get { return Convert.ToBoolean(_showList["ShowHitsRatio"]); }
                set { _showList["ShowHitsRatio"] = value; }
            }
            static public bool ShowPORReplica
            {
                get { return Convert.ToBoolean(_showList["ShowPORReplica"]); }
                set { _showList["ShowPORReplica"] = value; }
            }


            /// <summary>
            /// Unlike the other flags, this one reads as true when _showList has no entry for it.
            /// It only reads false once an entry holding false is present.
            /// </summary>
            static public bool GetCountersBasedOnIP
            {
                get
                {
                    // ContainsKey is checked first because the plain lookup would turn a missing
                    // entry into false, not into the intended true.
                    if (!_showList.ContainsKey("GetCountersBasedOnIP"))
                    {
                        return true;
                    }
                    return Convert.ToBoolean(_showList["GetCountersBasedOnIP"]);
                }
                set { _showList["GetCountersBasedOnIP"] = value; }
            }




            static public bool ShowCacheSize
            {
                get { return Convert.ToBoolean(_showList["ShowCacheSize"]); }
                set { _showList["ShowCacheSize"] = value; }
            }
            static public bool ShowQueryIndexSize
            {
                get { return Convert.ToBoolean(_showList["ShowQueryIndexSize"]); }
                set { _showList["ShowQueryIndexSize"] = value; }
            }
            static public bool ShowExpirationIndexSize
            {
                get { return Convert.ToBoolean(_showList["ShowExpirationIndexSize"]); }
                set { _showList["ShowExpirationIndexSize"] = value; }
            }
            static public bool ShowEvictionIndexSize
            {
                get { return Convert.ToBoolean(_showList["ShowEvictionIndexSize"]); }
                set { _showList["ShowEvictionIndexSize"] = value; }
            }
            static public bool ShowQueryPerSec
            {
                get { return Convert.ToBoolean(_showList["ShowQueryPerSec"]); }
                set { _showList["ShowQueryPerSec"] = value; }
            }
            static public bool ShowAvgQueryExecutionTime
            {
                get { return Convert.ToBoolean(_showList["ShowAvgQueryExecutionTime"]); }
                set { _showList["ShowAvgQueryExecutionTime"] = value; }
            }
            static public bool ShowAvgQuerySize
            {
                get { return Convert.ToBoolean(_showList["ShowAvgQuerySize"]); }
                set { _showList["ShowAvgQuerySize"] = value; }
            }
            static public bool ShowGroupIndexSize
            {
                get { return Convert.ToBoolean(_showList["ShowGroupIndexSize"]); }
                set { _showList["ShowGroupIndexSize"] = value; }
            }

            static public bool ShowBridgeCaches
            {
                get { return Convert.ToBoolean(_showList["ShowBridgeCaches"]); }
                set { _showList["ShowBridgeCaches"] = value; }
            }

            /// <summary>
            /// The static field initializers run before this body, so _showList and STATISTICS_KEY
            /// already exist when Refresh reads into them.
            /// </summary>
            static Statistics()
			{
				Refresh();
			}
			
			/// <summary>
			/// Loads the stored flags into the shared _showList table, so values set in memory but
			/// not yet applied are replaced by what is read.
			/// </summary>
			static public void Refresh()
			{
				RegHelper.GetBooleanRegValues(STATISTICS_KEY, _showList);
			}

			/// <summary>
			/// Writes the whole _showList table back under STATISTICS_KEY. Setters alone never
			/// reach the registry.
			/// </summary>
			static public void Apply()
			{
				RegHelper.SetRegValues(STATISTICS_KEY, _showList);
			}

			/// <summary>
			/// Shared by every flag property. Its keys are the flag names as written in the getters
			/// and setters.
			/// </summary>
			static Hashtable _showList			= new Hashtable();	
			static string STATISTICS_KEY	    = BASE_KEY + @"\Statistics";
		}

		/// <summary>
		/// Remoting related configuration
		/// </summary>
        internal class Remoting
		{
			static public string GardaRiaTcpPort
			{
				get { return _gardariaTcpPort; }
				set { _gardariaTcpPort = value; }
			}

			static public string JvCacheTcpPort
			{
				get { return _jvcacheTcpPort; }
				set { _jvcacheTcpPort = value; }
			}

			static public string HttpPort
			{
				get { return _httpPort; }
				set { _httpPort = value; }
			}

			static Remoting()
			{				
				Refresh();
			}

			/// <summary>
			/// Each port is only filled while its field is still null. After the first load,
			/// calling Refresh again keeps edited or restored values and does not re-read
			/// CacheConfigManager.
			/// </summary>
			static public void Refresh()
			{
                if (_gardariaTcpPort == null) _gardariaTcpPort = CacheConfigManager.GardaRiaTcpPort.ToString();
                if (_jvcacheTcpPort == null) _jvcacheTcpPort = CacheConfigManager.JvCacheTcpPort.ToString();
                if (_httpPort == null) _httpPort = CacheConfigManager.HttpPort.ToString();
			}

			/// <summary>
			/// Only the GardaRia TCP port and the HTTP port are written; the JvCache port is kept in
			/// memory only and comes back from CacheConfigManager on the next start.
			/// </summary>
			static public void Apply()
			{
				string basekey = RegHelper.ROOT_KEY;
                // The port strings are parsed only at this point. Text that is not a whole number
                // throws FormatException, and "-1" throws OverflowException, so bad input set
                // earlier fails here. These values go directly under ROOT_KEY, not under BASE_KEY.
                RegHelper.SetRegValue(basekey, "GardaRiaTcp.Port", Convert.ToUInt64(_gardariaTcpPort));
                RegHelper.SetRegValue(basekey, "Http.Port", Convert.ToUInt64(_httpPort));
			}

			/// <summary>
			/// Sets the ports in memory only, as strings, like Refresh does. Apply must run
			/// afterwards to store them, and a later Refresh leaves them alone because none of them
			/// is null.
			/// </summary>
			static public void RestoreDefaults()
			{
				_gardariaTcpPort = 8250.ToString();
				_jvcacheTcpPort = 8270.ToString();
				_httpPort = 8251.ToString();
			}

			private static string _gardariaTcpPort;
			private static string _jvcacheTcpPort;
			private static string _httpPort;
		}

		/// <summary>
		/// Usage Stats
		/// </summary>
        internal class UsageStats
		{
			static public void ResetStats()
			{
				// The chained assignment passes 0 to every setter, so each of the four counters
				// gets an entry holding the boxed int 0.
				AppRunCount=
				NumParCluster=
				NumRepCluster=
				NumCache=
				0;
			}

			/// <summary>
			/// Each bump method increments one counter and then writes the whole usage table at
			/// once, so a count survives even if the app never calls the outer Apply.
			/// </summary>
			static public void BumpAppRunCount()
			{
				// The ++ reads through the getter. If the stored value cannot be converted, the
				// getter gives 0 and the counter restarts at 1.
				AppRunCount++;
				Apply();
			}

			static public void BumpNumParCluster()
			{
				NumParCluster++;
				Apply();
			}

			static public void BumpNumRepCluster()
			{
				NumRepCluster++;
				Apply();
			}

			static public void BumpNumCache()
			{
				NumCache++;
				Apply();
			}

			static public int AppRunCount
			{
				get
				{
					try
					{
						// A missing entry converts to 0. The catch turns a value that cannot be
						// converted or is out of range, such as "abc" or "99999999999", into 0
						// instead of an exception.
						return Convert.ToInt32(_usage["AppRunCount"]);
					}
					catch (Exception){return 0;}
				}
				set { _usage["AppRunCount"] = value; }
			}

			static public int NumParCluster
			{
				get
				{
					try
					{
						return Convert.ToInt32(_usage["NumPartitionedCluster"]);
					}
					catch (Exception){return 0;}
				}
				set { _usage["NumPartitionedCluster"] = value; }
			}

			static public int NumRepCluster
			{
				get
				{
					try
					{
						return Convert.ToInt32(_usage["NumReplicatedCluster"]);
					}
					catch (Exception){return 0;}
				}
				set { _usage["NumReplicatedCluster"] = value; }
			}

			static public int NumCache
			{
				get
				{
					try
					{
						return Convert.ToInt32(_usage["NumCache"]);
					}
					catch (Exception){return 0;}
				}
				set { _usage["NumCache"] = value; }
			}

			/// <summary>
			/// The counters are seeded with 0 first, so every one of them has an entry before
			/// Refresh loads the stored values on top.
			/// </summary>
			static UsageStats()
			{				
				ResetStats();
				Refresh();
			}

			static public void Refresh()
			{
				RegHelper.GetRegValues(USAGE_STATS, _usage);
			}

			static public void Apply()
			{				
				RegHelper.SetRegValues(USAGE_STATS, _usage);
			}
			
			static Hashtable _usage				    = new Hashtable();	
			/// <summary>
			/// Sits beside the Options key under the application base, not beneath BASE_KEY.
			/// </summary>
			static string USAGE_STATS		        = RegHelper.ROOT_KEY + RegHelper.APPBASE_KEY + @"\UsageStats";
		}

		/// <summary>
		/// Reloads each section in turn. Remoting.Refresh changes nothing once its ports are set,
		/// so this does not bring back port values that were changed outside the app.
		/// </summary>
		static public void Refresh()
		{
			Statistics.Refresh();
			Alachisoft.GardaRia.Management.Security.Refresh();
			UsageStats.Refresh();
			Remoting.Refresh();
		}

		/// <summary>
		/// The sections are written one after another with no catch, so an exception in one skips
		/// all later ones. For example, a non-numeric port fails in Remoting, which runs last,
		/// after the others are already stored.
		/// </summary>
		static public void Apply()
		{
			Statistics.Apply();
			Alachisoft.GardaRia.Management.Security.Apply();
			UsageStats.Apply();
			Remoting.Apply();
		}

		static public string InstallDir 
		{
			get { return Common.AppUtil.InstallDir; }
		}

        static public bool InstallCodeVerification
        {
            // Always returns true. Nothing is read to decide it.
            get { return true; }
        }

		static public string OnlineHelpUrl
		{
			get { return GARDARIA_ONLINE_HELP_URL; }
		}

	}
}
