namespace Alachisoft.GardaRia.ManagerApp.Data.Dom
{
	using System;

	using Alachisoft.GardaRia.Common.Configuration;
	using Alachisoft.GardaRia.Config.Dom;

	/// <summary>
	/// Represents a class that maintains a collection of ClientNode.
	/// </summary>
	[Serializable]
	public class ClientNodes : System.ICloneable
	{
        /// <summary> Collection holding the client nodes. </summary>
        private ClientNode[] _nodes;

		[ConfigurationSection("node")]
		public ClientNode[] Nodes { get { return _nodes; } set { _nodes = value; } }

		#region	/                 --- ICloneable ---           /

		/// <summary>
		/// Override. Clones the object.
		/// </summary>
		/// <returns>Returns a cloned object.</returns>
		public object Clone()
		{
			// Only the node array is carried over; any other state added later must be copied here
			// too.
			ClientNodes newObject = new ClientNodes();
			// Array.Clone is shallow: the new array holds the same ClientNode instances, so
			// editing a node through the copy also changes the original. A null array stays null.
			newObject.Nodes = this._nodes != null ? this._nodes.Clone() as ClientNode[] : null;
			return newObject;
		}

        #endregion
    }
}
