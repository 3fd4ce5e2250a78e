/*
 * Holds the data for a selection change on an extended list view item that a handler can cancel.
 * It gives the item index and the item's new and old state as plain integers. The Cancel flag
 * comes from CancelEventArgs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Resources;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

namespace Alachisoft.GardaRia.ManagerApp.UI.Controls
{
    /// <summary>
    ///  Arguments encapsulating item selection changed data.  
    /// </summary>
    class ListViewExItemSelectionChangingEventArgs : CancelEventArgs
    {
        private int _index;
        private int _newState;
        private int _oldState;

        /// <summary>
        /// Only code in this assembly can create these arguments, and the values cannot change
        /// afterwards because the properties have no setters.
        /// </summary>
        internal ListViewExItemSelectionChangingEventArgs(int index, int newState, int oldState)
        {
            _index = index;
            _newState = newState;
            _oldState = oldState;
        }

        internal int Index
        {
            get { return _index; }
        }

        internal int NewState
        {
            get { return _newState; }
        }

        internal int OldState
        {
            get { return _oldState; }
        }
    }
}
