/*
 * Holds one integer dock-style setting, bound to the "dock-style" configuration attribute and
 * defaulting to 3; Clone returns a separate copy.
 */
using System;
using System.Xml.Serialization;
using Alachisoft.NCMonitor.Util;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.NCMonitor.DOM.Toolbox
{
    [Serializable]
    public class MonitorToolboxConfig : ICloneable
    {
        #region Private Data

        private int _dockStyle = 3;

        #endregion

        #region Public Properties
        [ConfigurationAttribute("dock-style")]
        public int DockStyle
        {
            get { return _dockStyle; }
            set { _dockStyle = value; }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Copies DockStyle into a new instance; the only state is an int, so later edits to either
        /// object never affect the other.
        /// </summary>
        public object Clone()
        {
            MonitorToolboxConfig config = new MonitorToolboxConfig();

            config.DockStyle = _dockStyle;

            return config;
        }

        #endregion
    }
}
