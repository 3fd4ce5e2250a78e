#if !DEVELOPMENT
#define USE_DLL
#endif

using Alachisoft.GardaRia.ManagerApp;
using System;
using System.Collections;
using System.Windows.Forms;
using Alachisoft.GardaRia.Web;
using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI;
using Alachisoft.GardaRia.Common.Util;
using Microsoft.Win32;
using GardaRiaVersion = Alachisoft.GardaRia.Common.VersionHistory;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Net;
using System.Runtime.InteropServices.ComTypes;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Common.Enum;

namespace Alachisoft.GardaRia.ManagerApp.UI
{
    internal class NodeStatistics : IDisposable
    {
        #region Fields

        public string _nodeName = "";
        public ArrayList _subNodesConnected;
        public string _status = "";
        #endregion

        #region CTOR

        public NodeStatistics()
        {
            _nodeName = "";
            _subNodesConnected = new ArrayList();
            _status = "";
        }

        #endregion

        #region IDisposable implementation
        public void Dispose()
        {
            _nodeName = string.Empty;
            _subNodesConnected.Clear();
            _status = string.Empty;
        }

        #endregion
}

    internal partial class MainFrame : System.Windows.Forms.Form
    {
        #region Nested Types
        internal delegate void CacheStatusModified(Alachisoft.GardaRia.Config.Dom.CacheServerConfig settings);
        #endregion
    }
}
