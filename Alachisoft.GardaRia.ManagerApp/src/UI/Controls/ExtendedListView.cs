/*
 * Raises a cancellable ItemSelectionChanging event before the native list view commits a change to
 * an item's state. WndProc decodes the reflected LVN_ITEMCHANGING notification through structs
 * laid out like the Win32 NMHDR and NMLISTVIEW, and passes the item index and states to handlers.
 * When a handler cancels, WndProc answers the notification itself so the list view refuses the
 * change.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Alachisoft.GardaRia.ManagerApp.UI.Controls
{
    internal class ExtendedListView : ListView
    {
         protected const int WM_USER = 0x400;
        protected const int WM_NOTIFY = 0x4e;
        /// <summary>
        /// WinForms reflects a parent's notifications back to the child control at WM_USER + 0x1c00
        /// plus the original message, so OCM_NOTIFY is a reflected WM_NOTIFY.
        /// </summary>
        protected const int OCM__BASE = WM_USER + 0x1c00;
        protected const int OCM_NOTIFY = OCM__BASE + WM_NOTIFY;

        protected const int LVN_FIRST = -100;
        protected const int LVN_ITEMCHANGING = LVN_FIRST - 0;

        protected const int LVIF_STATE = 0x0008;
        protected const int LVIS_SELECTED = 0x0002;

        protected struct POINT
        {
            internal int _x;
            internal int _y;
        }

        protected struct NMHDR
        {
            internal IntPtr _hwndFrom;
            internal IntPtr _idFrom;
            internal int _code;
        }

        /// <summary>
        /// Field order and sizes must match the native NMLISTVIEW, because GetLParam marshals the
        /// notification memory into this struct by layout.
        /// </summary>
        protected struct NMLISTVIEW
        {
            internal NMHDR _hdr;

            internal int _iItem;
            internal int _iSubItem;
            internal int _uNewState;
            internal int _uOldState;
            internal int _uChanged;
            internal POINT _ptAction;
            internal int _lParam;
        }

        public delegate void ItemSelectionChangingEventHandler(object sender, ListViewExItemSelectionChangingEventArgs e);

        #region	Event Handlers

        [Browsable(true), Category("Selection")]
        public event ItemSelectionChangingEventHandler ItemSelectionChanging;
        #endregion
        #region	Framework

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == (int)OCM_NOTIFY)
            {
                NMHDR hdr = (NMHDR)m.GetLParam(typeof(NMHDR));

                switch (hdr._code)
                {
                    case LVN_ITEMCHANGING:


                        // get the LISTVIEWITEM details
                        NMLISTVIEW nmlv = (NMLISTVIEW)m.GetLParam(typeof(NMLISTVIEW));


                        // has the selected state of the item changed?  If so, was it being selected? 
                        if ((nmlv._uChanged & LVIF_STATE) != 0)
                        {
                            // Only changes that touch item state are reported; other changes go
                            // straight to the base handler.
                            ListViewExItemSelectionChangingEventArgs lvvieArgs = new ListViewExItemSelectionChangingEventArgs(nmlv._iItem, nmlv._uNewState, nmlv._uOldState);


                            OnItemSelectionChanging(lvvieArgs);

                            // A non-zero result to LVN_ITEMCHANGING makes the list view reject the
                            // change, and the method returns without calling base.WndProc.
                            if (lvvieArgs.Cancel)
                            {
                                // return 1 for canceling
                                m.Result = new IntPtr(1);

                                // 1 – Prevents the change.
                                return; // base.WndProc(ref m) will not getting executed.
                            }
                        }
                        break;
                }
            }

            // call the base handler
            base.WndProc(ref m);
        }
        #endregion

        #region	Event Handling
        /// <summary>We are attemting to change a property (such as selection) on the supplied item</summary>
        protected virtual void OnItemSelectionChanging(ListViewExItemSelectionChangingEventArgs e)
        {
            if (ItemSelectionChanging != null)
                ItemSelectionChanging(this, e);
        }
        #endregion
    }
}
