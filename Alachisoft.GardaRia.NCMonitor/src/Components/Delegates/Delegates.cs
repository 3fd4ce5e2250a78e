using System;
using Alachisoft.NCMonitor.Components.View.Widget;

namespace Alachisoft.NCMonitor.Components.Delegates
{
    /// <summary>
    /// Reports a failure to read from a machine: its name and what went wrong.
    /// </summary>
    public delegate void ErrorMessage(string machine, Exception exception);

    /// <summary>
    /// Raised by a widget removed from its dashboard cell.
    /// </summary>
    public delegate void WidgetDisposing(WidgetFormBase sender);
}
