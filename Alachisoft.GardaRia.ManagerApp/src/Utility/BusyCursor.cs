using System;
using System.Windows.Forms;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
	/// <summary>
	/// Shows the wait cursor for as long as it lives: created at the start of a lengthy operation
	/// and disposed at its end (usually through a using block), it puts back the cursor that was
	/// current before.
	/// </summary>
	internal class BusyCursor : IDisposable
	{
		private Cursor _previous;

		public BusyCursor()
		{
			_previous = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
		}

		/// <summary>
		/// Restores the cursor that was current when this object was created.
		/// </summary>
		public void Dispose()
		{
			Cursor.Current = _previous;
		}
	}
}
