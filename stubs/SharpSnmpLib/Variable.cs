// Stand-in for the SNMP library's variable binding (Lextm.SharpSnmpLib.Variable): an object
// identifier and the data it holds.
namespace Lextm.SharpSnmpLib
{
	/// <summary>
	/// One SNMP variable: its object identifier and its value.
	/// </summary>
	public sealed class Variable
	{
		/// <summary>
		/// The object identifier, as dotted text.
		/// </summary>
		public object Id { get; }

		/// <summary>
		/// The value.
		/// </summary>
		public object Data { get; }
	}
}
