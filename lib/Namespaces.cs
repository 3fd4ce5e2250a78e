// Namespaces the programs import although nothing they use is declared in them yet. A namespace
// exists only while it holds a type, so each holds an empty internal one.

namespace Alachisoft.GardaRia.Common.DataStructures { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Common.FeatureUsageReport { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Common.Management { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Common.Parser { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Common.Resources { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Common.Security { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Common.Stats { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Management.ClusterInformation { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Management.ClusterProtocols { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Management.Communication { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Management.ExceptionHandling { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Management.JvCache { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Management.RemoteConnection { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Management.Services { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Management.Statistics { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.ManagementSnapIn.ClusterSpace.Utility { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Monitoring { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.NetJNIBridge { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Runtime.Monitoring { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Util { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Web.Command { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Web.Communication { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Web.Statistics { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.WinServiceImpl.Common { internal static class NamespaceDoc { } }

// Targets of using aliases that nothing uses; a namespace satisfies an alias as a type would.

namespace Alachisoft.GardaRia.Common.VersionHistory { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Runtime.Caching.Cache { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Bridging.Plugins { internal static class NamespaceDoc { } }
