using System;
using System.Windows.Forms;

namespace Alachisoft.GardaRia.NCMonitor.Util
{
    /// <summary>
    /// Shows the wait cursor until disposed, then the cursor shown before:
    /// using (new BusyCursor()) { ... }.
    /// </summary>
    internal class BusyCursor : IDisposable
    {
        private Cursor _previousCursor;

        public BusyCursor()
        {
            _previousCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = _previousCursor;
        }
    }
}
