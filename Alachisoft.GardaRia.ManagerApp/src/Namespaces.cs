// Namespaces of ManagerApp that its files import although nothing they use is declared in them. A
// namespace exists only while it holds a type, so each holds an empty internal one.
// ManagerApp.Common, ManagerApp.UI.Common, ManagerApp.UI.Utility and ManagerApp.UI.Commands are left
// out: inside ManagerApp they would hide Alachisoft.GardaRia.Common, ManagerApp.Utility and the
// explorer view's Commands enum from the names written Common.X, Utility.X and Commands.X, so the
// files that imported them no longer do.

namespace Alachisoft.GardaRia.ManagerApp.Analysis { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Cache { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.ClientActivity { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.ClientCache { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Communications { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Configuration { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Core { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Domain { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.EventArguments { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Forms { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Licenses { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Loggers { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Manager { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Models { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Objects { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Peformance { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.PerfMonGraph { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Popups { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Reporting { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Service { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Statistics { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Util { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Utilities { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Views { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.UI.Backup { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.UI.Bridging { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.UI.Configuration { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.UI.Controls.WindowsControl { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.UI.Forms { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.UI.Model { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.UI.Reporting { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.Utility.FSMonitoring { internal static class NamespaceDoc { } }

// Targets of using aliases that nothing uses; a namespace satisfies an alias as a type would.

namespace Alachisoft.GardaRia.ManagerApp.UI.Controls.GardaRiaExplorer { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagerApp.UI.Forms.SelectAuthJDLG { internal static class NamespaceDoc { } }
