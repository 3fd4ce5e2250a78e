using System.Drawing;
using System.Windows.Forms;

using Alachisoft.GardaRia.Common.Enum;

namespace Alachisoft.GardaRia.NCMonitor.Util
{
    /// <summary>
    /// What the monitor's forms share: its title, its message boxes and the names it shows.
    /// </summary>
    internal static class AppUtil
    {
        /// <summary>
        /// The title of the main window and of the message boxes.
        /// </summary>
        public const string APP_TITLE = "GardaRia Monitor";

        /// <summary>
        /// The colour drawn transparent in the toolbar and toolbox images.
        /// </summary>
        public static readonly Color TransparentMask = Color.Magenta;

        public enum MessageType
        {
            ERROR,
            WARNING,
            INFO
        }

        /// <summary>
        /// Shows the message in a box titled with the application's title, with the icon of its
        /// type.
        /// </summary>
        public static void Show(MessageType type, string message)
        {
            MessageBoxIcon icon = MessageBoxIcon.Information;
            switch (type)
            {
                case MessageType.ERROR:
                    icon = MessageBoxIcon.Error;
                    break;
                case MessageType.WARNING:
                    icon = MessageBoxIcon.Warning;
                    break;
            }

            MessageBox.Show(message, APP_TITLE, MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// The topology as the cluster list names it.
        /// </summary>
        public static string TopologyName(CacheTopology topology)
        {
            switch (topology)
            {
                case CacheTopology.Partitioned:
                    return "Partitioned";
                case CacheTopology.PartitionedReplica:
                    return "Partitioned Replica";
                case CacheTopology.Replicated:
                    return "Replicated";
                case CacheTopology.Mirror:
                    return "Mirror";
                default:
                    return "Local";
            }
        }
    }
}
