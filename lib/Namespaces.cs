// Namespaces the programs import although nothing they use is declared in them yet. A namespace
// exists only while it holds a type, so each holds an empty internal one.

namespace Alachisoft.GardaRia.Common.Management { internal static class NamespaceDoc { } }
namespace Alachisoft.GardaRia.Common.Monitoring { internal static class NamespaceDoc { } }
