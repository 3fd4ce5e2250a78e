using System;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.Common.Enum;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// A client node of a clustered cache: the machine, the product its client runs under, and
    /// the state the manager last saw it in. Two client nodes are equal when machine (ignoring
    /// case) and product are.
    /// </summary>
    [Serializable]
    public class ClientNode
    {
        private string _name;
        private RtContextValue _clientRuntimeContext;
        private ClientNodeStatus _status;

        [ConfigurationAttribute("ip")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ConfigurationAttribute("runtime-context")]
        public RtContextValue ClientRuntimeContext
        {
            get { return _clientRuntimeContext; }
            set { _clientRuntimeContext = value; }
        }

        /// <summary>The state of the node; not kept in a configuration file.</summary>
        public ClientNodeStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>The status in lower case, e.g. "enabled".</summary>
        public string StatusString
        {
            get { return _status.ToString().ToLower(); }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            ClientNode other = obj as ClientNode;
            return other != null && string.Equals(_name, other._name, StringComparison.OrdinalIgnoreCase)
                && _clientRuntimeContext == other._clientRuntimeContext;
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(_name ?? string.Empty) ^ _clientRuntimeContext.GetHashCode();
        }
    }
}
