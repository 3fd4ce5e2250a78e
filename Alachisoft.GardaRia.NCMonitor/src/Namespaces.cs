// Namespaces the monitor imports although nothing it uses is declared in them. A namespace exists
// only while it holds a type, so each holds an empty internal one.

namespace Alachisoft.GardaRia.NCMonitor.DOM.Preferences { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.NCMonitor.DOM.ProductInformation { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.NCMonitor.Util.Collection { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.NCMonitor.View.DashboardView { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.NCMonitor.View.Toolbox { internal static class NamespaceDoc { } }
namespace Alachisoft.NCMonitor.Components.Model.Notifications { internal static class NamespaceDoc { } }
namespace Alachisoft.NCMonitor.Components.DOM.Toolbox { internal static class NamespaceDoc { } }
namespace Alachisoft.NCMonitor.Components.DOM.View.Toolbox { internal static class NamespaceDoc { } }
namespace Alachisoft.NCMonitor.Util { internal static class NamespaceDoc { } }
