using System;

namespace Alachisoft.GardaRia.Management.ServiceControl
{
    /// <summary>
    /// Asks whoever handles it for the credentials to reach a server node with; the handler fills
    /// them in, or sets <see cref="Cancel"/>.
    /// </summary>
    public class CredentialsEventArgs : EventArgs
    {
        private string _userName;
        private string _password;
        private int _sshPort;
        private bool _cancel;

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>The SSH port of the node.</summary>
        public int SSHPort
        {
            get { return _sshPort; }
            set { _sshPort = value; }
        }

        /// <summary>Set when the user declined to give credentials.</summary>
        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }
    }
}
