/*
 * Carries a ToolboxConfig to event handlers. The property has no setter, so the reference passed
 * to the constructor, which may be null, cannot be replaced afterwards.
 */
using System;
using Alachisoft.GardaRia.NCMonitor.DOM.Toolbox;

namespace Alachisoft.GardaRia.NCMonitor.MonitoringEventArgs
{
 public class ToolBoxEventArgs : System.EventArgs
        {
            private ToolboxConfig _toolboxConfig;

            public ToolboxConfig ToolBoxConfig
            {
                get
                {
                    return _toolboxConfig;
                }

            }

            public ToolBoxEventArgs(ToolboxConfig toolboxConfig)
            {
                _toolboxConfig = toolboxConfig;
            }
        }
}
