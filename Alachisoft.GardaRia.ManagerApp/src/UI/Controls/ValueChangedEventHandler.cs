/*
 * Declares a handler for value changes with the usual sender and EventArgs signature.
 */
using System;

namespace Alachisoft.GardaRia.ManagerApp.UI.Controls
{
    public delegate void ValueChangedEventHandler(object sender, EventArgs e);
}
