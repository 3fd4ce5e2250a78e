/*
 * Holds a bridge configuration together with the runtime context it belongs to, so both can be
 * read and written through configuration attributes. The context is stored as an enum, and
 * RuntimeContextString converts it to and from the text form used by the configuration layer.
 */
using System;
using Alachisoft.GardaRia.Bridging.Configuration;
using Alachisoft.GardaRia.Management.ClientConfiguration.Dom;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.Common;

namespace Alachisoft.GardaRia.ManagerApp.Data.Dom
{
    /// <summary>
    /// This class contains the bridge configuration and its runtime context
    /// </summary>
    [Serializable]
    public class BrdgConfiguration
    {
        private BridgeConfiguration bridgeConfiguration;
        private RtContextValue rtContext;
        
        public RtContextValue RuntimeContext
        {
            get { return rtContext; }
            set { rtContext = value; }
        }

        [ConfigurationAttribute("runtime-context")]
        public string RuntimeContextString
        {
            // Maps JVCACHE to the text TAYZGRID and GARDARIA to GARDARIA; any other enum value
            // yields an empty string.
            get
            {
                string str = string.Empty;
                switch (RuntimeContext)
                {
                    case RtContextValue.JVCACHE: str = "TAYZGRID"; break;
                    case RtContextValue.GARDARIA: str = "GARDARIA"; break;
                }
                return str;
            }
            set
            {
                // Matching is exact and case-sensitive: TAYZGRID sets JVCACHE, while any other
                // text, including JVCACHE or lowercase forms, leaves RuntimeContext unchanged.
                switch (value)
                {
                    case "GARDARIA": RuntimeContext = RtContextValue.GARDARIA; break;
                    case "TAYZGRID": RuntimeContext = RtContextValue.JVCACHE; break;
                }
            }
        }

        [ConfigurationSection("bridge-config")]
        public BridgeConfiguration BridgeConfiguration
        {
            get { return bridgeConfiguration; }
            set { bridgeConfiguration = value; }
        }
    }
}
