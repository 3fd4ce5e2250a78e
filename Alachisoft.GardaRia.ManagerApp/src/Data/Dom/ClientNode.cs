/*
 * Describes a client node, with its id, bind IP, runtime context and client configuration, as a
 * serializable object mapped to configuration attributes and a configuration section. The runtime
 * context is kept as an enum and converted to and from text by RuntimeContextString. Clone builds
 * a new node that holds the object returned by the configuration's own Clone instead of the same
 * reference.
 */
using System;
using Alachisoft.GardaRia.Management.ClientConfiguration.Dom;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.Common;

namespace Alachisoft.GardaRia.ManagerApp.Data.Dom
{
    /// <summary>
    /// This class contains the properties of GardaRia client
    /// </summary>
    [Serializable]
    public class ClientNode :ICloneable
    {
        private string _nodeId;
        private ClientConfiguration _clientConfiguration;
        private string _bindIp;
        private RtContextValue rtContext;
        [ConfigurationAttribute("id")]
        public string NodeId
        {
            get { return _nodeId; }
            set { _nodeId = value; }
        }

        [ConfigurationAttribute("bind-ip")]
        public string BindIp
        {
            get { return _bindIp; }
            set { _bindIp = value; }
        }


        public RtContextValue RuntimeContext
        {
            get { return rtContext; }
            set { rtContext = value; }
        }

        [ConfigurationAttribute("runtime-context")]
        public string RuntimeContextString
        {
            // Unlike the bridge configuration, JVCACHE is written here as the text JVCACHE rather
            // than TAYZGRID; any unmatched enum value gives an empty string.
            get
            {
                string str = string.Empty;
                switch (RuntimeContext)
                {
                    case RtContextValue.JVCACHE: str = "JVCACHE"; break;
                    case RtContextValue.GARDARIA: str = "GARDARIA"; break;
                }
                return str;
            }
            set
            {
                // Only the exact texts GARDARIA and JVCACHE change the context; any other value is
                // ignored and the previous context stays.
                switch (value)
                {
                    case "GARDARIA": RuntimeContext = RtContextValue.GARDARIA; break;
                    case "JVCACHE": RuntimeContext = RtContextValue.JVCACHE; break;
                }
            }
        }

        [ConfigurationSection("configuration")]
        public ClientConfiguration ClientConfiguration
        {
            get { return _clientConfiguration; }
            set { _clientConfiguration = value; }
        }

        #region ICloneable Members

        public object Clone()
        {
            ClientNode cloned = new ClientNode();

            cloned.NodeId = _nodeId;
            // The node gets the result of ClientConfiguration.Clone rather than the original
            // reference; the as cast yields null if Clone returns some other type, and a null
            // configuration stays null.
            cloned.ClientConfiguration = this._clientConfiguration != null ? this._clientConfiguration.Clone() as ClientConfiguration : null;
            cloned.BindIp = _bindIp;
            cloned.RuntimeContext = this.RuntimeContext;

            return cloned;
        }

        #endregion
    }
}
