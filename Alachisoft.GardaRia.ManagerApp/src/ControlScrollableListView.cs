/*
 * Keeps a column of drop-down boxes laid over a ListView so each address row can be given a
 * channel role, and keeps those boxes aligned as the list scrolls or its columns resize.
 * ControlScrollableListView watches scroll messages, the mouse wheel and arrow and page keys. It
 * compares the first item's current bounds with the last ones it stored and passes the pixel
 * difference to its BindToIPListView, which shifts every combo box by that amount.
 * BindToIPListView fills one group per machine from a table of addresses, picks each row's role
 * from default values, and later reads the chosen roles back as a channel-to-address table.
 */
using System;
using System.Windows.Forms;
using Alachisoft.GardaRia.Management;

namespace Alachisoft.GardaRia.ManagerApp
{
    /// <summary>
    /// Lists View with regular scrolling and also scrolling that is sync with other associated ListView.
    /// </summary>
    internal sealed class ControlScrollableListView : ListView
    {
        /// <summary>
        /// Signature for DelayedScrolling, so it can be queued through BeginInvoke.
        /// </summary>
        private delegate void OnDelayedMouseWheel();

        /// <summary>
        /// Created once in the constructor and reused for every wheel message.
        /// </summary>
        ControlScrollableListView.OnDelayedMouseWheel _delayedMouseWheel;

        /// <summary>
        /// Set by the BindToIPListView constructor; while it is null no scroll is forwarded, and
        /// WndProc only runs the base handler.
        /// </summary>
        internal BindToIPListView _child = null;

        /// <summary>
        /// Last seen X and Y of the first item's bounds, the baselines from which scroll deltas are
        /// measured; PopulateList, ControlAdded and each forwarded scroll update them.
        /// </summary>
        private int _prevX = 0;
        private int _prevY = 0;


        public ControlScrollableListView()
        {
            KeyUp += new KeyEventHandler(ControlScrollableListView_KeyUp);
            _delayedMouseWheel = new OnDelayedMouseWheel(DelayedScrolling);
            ControlAdded += new ControlEventHandler(ControlScrollableListView_ControlAdded);
        }

        /// <summary>
        /// Runs when a control such as a combo box is added; with exactly one item present, it
        /// records that item's Y as the vertical baseline before any scrolling has taken place.
        /// </summary>
        private void ControlScrollableListView_ControlAdded(object sender, ControlEventArgs e)
        {
            if (Items.Count == 1)
            {
                _prevY = Items[0].Bounds.Y;
            }
        }

        /// <summary>
        /// Handled on key release so that keyboard scrolling also moves the combo boxes; only the
        /// vertical offset is checked here.
        /// </summary>
        private void ControlScrollableListView_KeyUp(object sender, KeyEventArgs e)
        {
            if (_child != null && Items.Count > 0 && (e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down))
            {
                _child.VScroll(DeltaY(Items[0].Bounds.Y));
            }
        }

        /// <summary>
        /// Queued by WndProc for wheel messages, so it runs after that message has been handled; it
        /// then waits 10 ms, reads the first item's bounds and forwards both the horizontal and the
        /// vertical delta.
        /// </summary>
        private void DelayedScrolling()
        {
            if (_child != null && Items.Count > 0)
            {
                System.Threading.Thread.Sleep(10);
                _child.HScroll(DeltaX(Items[0].Bounds.X));
                _child.VScroll(DeltaY(Items[0].Bounds.Y));
            }
        }

        public int PreviousX
        {
            get { return _prevX; }
            set { _prevX = value; }
        }

        public int PreviousY
        {
            get { return _prevY; }
            set { _prevY = value; }
        }

        /// <summary>
        /// Returns how far the first item moved since the last call and stores the new position;
        /// e.g. with _prevX at 0 and x at -40, it returns -40 and _prevX becomes -40.
        /// </summary>
        public int DeltaX(int x)
        {
            int dif = x - _prevX;
            _prevX = x;
            return dif;
        }

        /// <summary>
        /// Same as DeltaX for the vertical axis: with _prevY at 20 and y at -5 it returns -25,
        /// which VScroll adds to every combo box's Y.
        /// </summary>
        public int DeltaY(int y)
        {
            int dif = y - _prevY;
            _prevY = y;
            return dif;
        }

        /// <summary>
        /// Base handling runs first, so Items[0].Bounds already shows the scrolled position when it
        /// is compared with the stored baseline.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (_child == null)
            {
                return;
            }

            // The boxes move only when the first item's X actually changed, and by the same
            // difference, after which the baseline is updated; e.g. stored 0, now -30: every box
            // shifts 30 pixels left.
            if (m.Msg == 0x114 && _prevX != Items[0].Bounds.X) //WM_HSCROLL
            {
                _child.HScroll(Items[0].Bounds.X - _prevX);
                _prevX = Items[0].Bounds.X;
            }

            // Same rule vertically: stored 20, now -10 moves every box up by 30 through VScroll,
            // which may also hide some of them.
            if (m.Msg == 0x115 && _prevY != Items[0].Bounds.Y) //WM_VSCROLL
            {
                _child.VScroll(Items[0].Bounds.Y - _prevY);
                _prevY = Items[0].Bounds.Y;
            }

            // Wheel scrolling is posted with BeginInvoke rather than handled inline, so the new
            // bounds are read after this message has finished.
            if (m.Msg == 0x20a) //WM_MOUSEWHEEL
            {
                this.BeginInvoke(_delayedMouseWheel);
            }
        }
    }

    /// <summary>
    /// Owns the combo box laid over each row of a ControlScrollableListView and keeps the boxes in
    /// step with scrolling and column resizing.
    /// </summary>
    internal sealed class BindToIPListView
    {
        /// <summary>
        /// Role a row's address plays; GetUpdatedBindings maps Cluster and SocketServer to the
        /// cluster and IPC channel keys, and Both to both of them.
        /// </summary>
        public enum Type
        {
            None,
            Cluster,
            SocketServer,
            Both
        }

        /// <summary>
        /// Base for the four role objects listed in each combo box; the box shows ToString, and a
        /// selection change calls UpdateGroup on the chosen object.
        /// </summary>
        private abstract class Ids
        {
            public abstract string Id { get; }

            public abstract void UpdateGroup(ListViewItem selectedItem);

            public abstract Type Type { get; }

            /// <summary>
            /// Hash uses Id while the subclasses' Equals compare type and ToString; each role has
            /// one shared instance in ids, so the two agree.
            /// </summary>
            public override int GetHashCode()
            {
                return Id.GetHashCode();
            }
        }

        private class Cluster : Ids
        {
            public override string Id
            {
                get { return "&Cluster"; }
            }

            public override Type Type
            {
                get { return Type.Cluster; }
            }

            /// <summary>
            /// Choosing Cluster on one row sets every other row in the same group that shows
            /// Cluster or Both back to None (ids[0]). Those resets raise SelectedIndexChanged on
            /// the other boxes, but None.UpdateGroup does nothing, so the change does not cascade.
            /// </summary>
            public override void UpdateGroup(ListViewItem selectedItem)
            {
                ListViewGroup group = selectedItem.Group;

                if (group != null)
                {
                    ComboBox cb;

                    foreach (ListViewItem item in selectedItem.Group.Items)
                    {
                        // Compared by index so the selected row itself keeps its new value.
                        if (item.Index != selectedItem.Index)
                        {
                            cb = item.Tag as ComboBox;

                            if (cb != null)
                            {
                                if (cb.SelectedItem is Both || cb.SelectedItem is Cluster)
                                    cb.SelectedItem = ids[0];
                            }
                        }
                    }
                }
            }

            public override string ToString()
            {
                return "Cluster";
            }

            /// <summary>
            /// Equal only to another Cluster; since ToString is constant, any two Cluster objects
            /// compare equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is Cluster)
                {
                    return this.ToString() == obj.ToString();
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// The no-role choice, shown as an empty entry at index 0 of every combo box; every reset
        /// in UpdateGroup and PopulateList selects it.
        /// </summary>
        private class None : Ids
        {
            public override string Id
            {
                get { return string.Empty; }
            }

            public override Type Type
            {
                get { return Type.None; }
            }

            /// <summary>
            /// Empty, so resetting other rows to None triggers no further updates.
            /// </summary>
            public override void UpdateGroup(ListViewItem selectedItem)
            {
            }

            public override string ToString()
            {
                return string.Empty;
            }

            public override bool Equals(object obj)
            {
                if (obj is None)
                {
                    return this.ToString() == obj.ToString();
                }
                else
                    return false;
            }
        }

        private class ClientServer : Ids
        {
            public override string Id
            {
                get { return "Client/&Server"; }
            }

            public override Type Type
            {
                get { return Type.SocketServer; }
            }

            /// <summary>
            /// Same rule as Cluster for the IPC channel: other rows showing Client/Server or Both
            /// go back to None, while a row showing Cluster keeps it.
            /// </summary>
            public override void UpdateGroup(ListViewItem selectedItem)
            {
                ListViewGroup group = selectedItem.Group;

                if (group != null)
                {
                    ComboBox cb;

                    foreach (ListViewItem item in selectedItem.Group.Items)
                    {
                        if (item.Index != selectedItem.Index)
                        {
                            cb = item.Tag as ComboBox;

                            if (cb != null)
                            {
                                if (cb.SelectedItem is Both || cb.SelectedItem is ClientServer)
                                    cb.SelectedItem = ids[0];
                            }
                        }
                    }
                }
            }

            public override string ToString()
            {
                return "Client/Server";
            }

            public override bool Equals(object obj)
            {
                if (obj is ClientServer)
                {
                    return this.ToString() == obj.ToString();
                }
                else
                    return false;
            }
        }

        private class Both : Ids
        {
            public override string Id
            {
                get { return "&Both"; }
            }

            public override Type Type
            {
                get { return Type.Both; }
            }

            /// <summary>
            /// Both claims both channels, so every other row in the group goes back to None
            /// whatever it showed; e.g. rows a=Cluster and b=Client/Server, then c set to Both,
            /// leaves a and b at None.
            /// </summary>
            public override void UpdateGroup(ListViewItem selectedItem)
            {
                ListViewGroup group = selectedItem.Group;

                if (group != null)
                {
                    ComboBox cb;

                    foreach (ListViewItem item in selectedItem.Group.Items)
                    {
                        if (item.Index != selectedItem.Index)
                        {
                            cb = item.Tag as ComboBox;

                            if (cb != null)
                            {
                                cb.SelectedItem = ids[0];
                            }
                        }
                    }
                }
            }

            public override string ToString()
            {
                return "Both (Cluster & Client/Server)";
            }

            public override bool Equals(object obj)
            {
                if (obj is Both)
                {
                    return this.ToString() == obj.ToString();
                }
                else
                    return false;
            }
        }

        private ControlScrollableListView _parent;
        /// <summary>
        /// Shared role instances whose order matters: PopulateList and UpdateGroup use indices 0
        /// None, 1 Cluster, 2 Client/Server and 3 Both directly, and every combo box lists them in
        /// this order.
        /// </summary>
        private static Ids[] ids = new Ids[] { new None(), new Cluster(), new ClientServer(), new Both() };

        /// <summary>
        /// Links itself into parent._child so the list forwards scroll deltas here, and follows
        /// column width changes to keep the boxes over column 1.
        /// </summary>
        public BindToIPListView(ControlScrollableListView parent)
        {
            _parent = parent;
            _parent._child = this;

            _parent.ColumnWidthChanging += new ColumnWidthChangingEventHandler(_parent_ColumnWidthChanging);
            _parent.ColumnWidthChanged += new ColumnWidthChangedEventHandler(_parent_ColumnWidthChanged);

        }

        /// <summary>
        /// Final widths after a resize: a change to column 0 or 3 moves every box's left edge to
        /// that width, and a change to column 1 resizes the boxes to the new column width.
        /// </summary>
        void _parent_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (e.ColumnIndex == 0 || e.ColumnIndex == 3)
            {
                Relocate(_parent.Columns[e.ColumnIndex].Width);
            }
            else if (e.ColumnIndex == 1)
            {
                Resize(_parent.Columns[e.ColumnIndex].Width);
            }
        }

        /// <summary>
        /// Same handling while a column border is dragged, using NewWidth because the column's
        /// Width still holds the old value during this event.
        /// </summary>
        void _parent_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            if (e.ColumnIndex == 0 || e.ColumnIndex == 3)
            {
                Relocate(e.NewWidth);
            }
            else if (e.ColumnIndex == 1)
            {
                Resize(e.NewWidth);
            }
        }

        /// <summary>
        /// Only the width changes; the height set at creation is kept.
        /// </summary>
        private void Resize(int columnWidth)
        {
            ComboBox cb;
            foreach (ListViewItem item in _parent.Items)
            {
                cb = item.Tag as ComboBox;
                if (cb != null)
                {
                    cb.Size = new System.Drawing.Size(columnWidth, cb.Size.Height);
                }
            }
        }

        /// <summary>
        /// Only X changes; each box keeps its row's Y.
        /// </summary>
        private void Relocate(int columnWidth)
        {
            ComboBox cb;
            foreach (ListViewItem item in _parent.Items)
            {
                cb = item.Tag as ComboBox;
                if (cb != null)
                {
                    cb.Location = new System.Drawing.Point(columnWidth, cb.Location.Y);
                }
            }
        }

        /// <summary>
        /// Adds one group named after the machine, then one row per entry of viewItems with a combo
        /// box over column 1, then selects roles from defaultValues. A null viewItems adds nothing,
        /// and Hashtable order decides the order of the rows.
        /// </summary>
        public void PopulateList(string machineName, System.Collections.Hashtable viewItems, System.Collections.Hashtable defaultValues)
        {
            if (viewItems != null)
            {
                ListViewGroup group = new ListViewGroup(machineName);
                group.Name = machineName;
                _parent.Groups.Add(group);
                ListViewItem lvi;

                // Without group headers, a bold row with the machine name is added into the group
                // in their place; its Tag stays null, so every combo loop skips it.
                if (!VisualStylesSupported())
                {
                    lvi = new ListViewItem(group);
                    lvi.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0xcc)));
                    lvi.Text = machineName;
                    _parent.Items.Add(lvi);
                }

                ListViewItem item;
                ComboBox cb;

                foreach (System.Collections.DictionaryEntry de in viewItems)
                {
                    // Key becomes row text and name (used for lookups below); column 1 gets an
                    // empty string because the box is drawn over it, and the value goes in column
                    // 2.
                    item = new ListViewItem();
                    item.Group = group;
                    item.Text = item.Name = de.Key as string;
                    item.SubItems.AddRange(new string[] { string.Empty, de.Value as string });
                    _parent.Items.Add(item);

                    // The row is added first so its Bounds are known; the box is placed at the
                    // right edge of column 0 and the row's top, sized to column 1's width and the
                    // row's height.
                    cb = CreateComboBox(new System.Drawing.Size(_parent.Columns[1].Width, item.Bounds.Height), new System.Drawing.Point(_parent.Columns[0].Width, item.Bounds.Top));

                    // Item and box point at each other: loops reach the box from the item, and the
                    // change handler reaches the item from the box.
                    item.Tag = cb;
                    cb.Tag = item;

                    _parent.Controls.Add(cb);
                }

                string cluster;
                string clientServer;

                if (defaultValues != null)
                {
                    // Defaults are keyed by channel; an empty value for either channel resets
                    // every row of this group to None before any role is applied.
                    cluster = defaultValues[CacheServer.Channel.Cluster] as string;
                    clientServer = defaultValues[CacheServer.Channel.IPC] as string;

                    if (cluster == string.Empty || clientServer == string.Empty)
                    {
                        foreach (ListViewItem item1 in group.Items)
                        {
                            item = item1;

                            if (item.Tag != null)
                                ((ComboBox)item.Tag).SelectedItem = ids[0];
                        }
                    }

                    // The same address for both channels marks that row Both; the method returns
                    // here, so the baselines at the end are not refreshed in this case.
                    if (!string.IsNullOrEmpty(cluster) && cluster == clientServer)
                    {
                        if (group.Items[cluster] != null)
                        {
                            ((ComboBox)group.Items[cluster].Tag).SelectedItem = ids[3];
                        }
                        return;
                    }
                    else
                    {
                        // A default address that is not a row key finds no item here and is
                        // skipped.
                        if (!string.IsNullOrEmpty(cluster) && group.Items[cluster] != null)
                        {
                            ((ComboBox)group.Items[cluster].Tag).SelectedItem = ids[1];
                        }

                        // A separate IPC address is marked Client/Server; its UpdateGroup does not
                        // clear the row just set to Cluster.
                        if (!string.IsNullOrEmpty(clientServer) && group.Items[clientServer] != null)
                        {
                            ((ComboBox)group.Items[clientServer].Tag).SelectedItem = ids[2];
                        }
                    }
                }

                // Stores the first item's current position as the scroll baseline, so later deltas
                // are measured from the layout just built.
                if (_parent.Items.Count > 0)
                {
                    _parent.PreviousX = _parent.Items[0].Bounds.X;
                    _parent.PreviousY = _parent.Items[0].Bounds.Y;
                }
            }
        }

        /// <summary>
        /// Builds a table from channel key to the text of the row holding that role in the given
        /// machine's group; an unknown machine gives an empty table.
        /// </summary>
        public System.Collections.Hashtable GetUpdatedBindings(string machineName)
        {
            System.Collections.Hashtable channelBinds = new System.Collections.Hashtable(_parent.Items.Count);
            ListViewGroup group = _parent.Groups[machineName];

            if (group != null)
            {
                ComboBox cb;
                foreach (ListViewItem item in group.Items)
                {
                    cb = item.Tag as ComboBox;

                    if (cb != null && cb.SelectedItem != null)
                    {
                        switch (((Ids)cb.SelectedItem).Type)
                        {
                            // None adds empty entries for both channels only while the table is
                            // still empty, and later rows can overwrite them; e.g. rows [None,
                            // a=Cluster] give Cluster=a and IPC empty, while [a=Cluster, None]
                            // give Cluster=a and no IPC key at all.
                            case Type.None:

                                if (channelBinds.Count == 0)
                                {
                                    channelBinds[CacheServer.Channel.Cluster] = string.Empty;
                                    channelBinds[CacheServer.Channel.IPC] = string.Empty;
                                }
                                break;

                            case Type.Cluster:

                                channelBinds[CacheServer.Channel.Cluster] = item.Text;
                                break;

                            case Type.SocketServer:

                                channelBinds[CacheServer.Channel.IPC] = item.Text;
                                break;

                            case Type.Both:

                                // Both writes the row text under both channel keys.
                                channelBinds[CacheServer.Channel.Cluster] = item.Text;
                                channelBinds[CacheServer.Channel.IPC] = item.Text;
                                break;

                        }
                    }
                }
            }

            return channelBinds;
        }

        /// <summary>
        /// Creates a combobox with preinitialized types.
        /// </summary>
        private ComboBox CreateComboBox(System.Drawing.Size size, System.Drawing.Point pt)
        {
            // DropDownList limits the box to the four role entries; no selection is made here, so
            // a row shows nothing until a default or the user picks one.
            ComboBox cb = new ComboBox();
            cb.DropDownStyle = ComboBoxStyle.DropDownList;

            cb.Items.AddRange(ids);

            // Setting Parent adds the box to the list's controls, which raises the list's
            // ControlAdded.
            cb.Parent = _parent;
            cb.Size = size;
            cb.Location = pt;
            cb.SelectedIndexChanged += new EventHandler(cb_SelectedIndexChanged);
            return cb;
        }

        /// <summary>
        /// Passes the row that owns the box to the chosen role, which clears conflicting roles in
        /// the same group.
        /// </summary>
        private void cb_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                Ids id = cb.SelectedItem as Ids;

                if (id != null)
                {
                    id.UpdateGroup(cb.Tag as ListViewItem);
                }
            }
        }

        /// <summary>
        /// Moves every box by the vertical delta, hides any box whose top is at 15 pixels or less,
        /// and shows it again once it moves back below; e.g. a box at Y=40 with scroll -30 moves to
        /// 10 and is hidden.
        /// </summary>
        public void VScroll(int scroll)
        {
            ComboBox cb;

            foreach (ListViewItem item in _parent.Items)
            {
                cb = item.Tag as ComboBox;
                if (cb != null)
                {
                    cb.Location = new System.Drawing.Point(cb.Location.X, cb.Location.Y + scroll);

                    if (cb.Location.Y <= 15)
                        cb.Hide();
                    else
                        cb.Show();
                }
            }
        }

        /// <summary>
        /// Moves every box by the horizontal delta; no box is hidden on this axis.
        /// </summary>
        public void HScroll(int scroll)
        {
            ComboBox cb;

            foreach (ListViewItem item in _parent.Items)
            {
                cb = item.Tag as ComboBox;
                if (cb != null)
                {
                    cb.Location = new System.Drawing.Point(cb.Location.X + scroll, cb.Location.Y);
                }
            }
        }

        /// <summary>
        /// Hack to determine if the Section is expandable.
        /// WinXP or 2003 server and higher
        /// </summary>
        /// <returns></returns>
        private bool VisualStylesSupported()
        {
            // Version 5.1 or higher counts as supported: 5.0 gives false, while 5.1 and 6.x give
            // true.
            Version version = Environment.OSVersion.Version;
            if (version.Major > 5 || (version.Major == 5 && version.Minor >= 1))
                return true;
            else
                return false;
        }
    }
}
