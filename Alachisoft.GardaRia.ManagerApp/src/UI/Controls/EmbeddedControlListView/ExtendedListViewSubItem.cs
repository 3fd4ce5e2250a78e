using System;
using System.Windows.Forms;

namespace Alachisoft.GardaRia.ManagerApp.UI.Controls.EmbeddedControlListView {
	/// <summary>
	/// A subitem to an ExtendedListView that may contain a Control that will be displayed 
	/// instead of the text for the subitem.
	/// </summary>
	public class ExtendedListViewSubItem : ListViewItem.ListViewSubItem, IDisposable {
		/// <summary>
		/// This property may contain a Control. If it has been set by something and it is not null,
		/// the sub item will draw itself by positioning the Control instead of drawing standard text.
		/// The Control will be added by this subitem as well.
		/// If you change this property, this subitem will remove the earlier Control from its 
		/// parent ListView.
		/// </summary>
		public Control Control {
			get { return this._control; }
			set {
				// Without a parent ListView, the assignment is ignored and the getter keeps
				// returning the earlier control.
				if(this._parent == null) {
					return;
				}
				// The old control is detached before the new one is added, so the parent holds at
				// most one control for this subitem.
				if(this._control != null) {
					this._parent.Controls.Remove(this._control);
				}
				this._control = value;
				this._parent.Controls.Add(this._control);
			}
		}

		Control _control;
		ListView _parent;

		/// <summary>
		/// The constructor for this class. It has to know the ListView it will be added to.
		/// </summary>
		/// <param name="parent">The parent ListView this SubItem will be added to.</param>
		public ExtendedListViewSubItem(ListView parent) {
			this._parent = parent;
		}

		/// <summary>
		/// A second constructor for this class. You can specify an initial Control to use with it
		/// and the parent ListView.
		/// </summary>
		/// <param name="parent">The parent ListView this SubItem will be added to.</param>
		/// <param name="control">A control that may be positioned within this SubItem instead of
		/// text</param>
		public ExtendedListViewSubItem(ListView parent, Control control) {
			this._control = control;
			this._parent = parent;
			if(control == null) {
				return;
			}
			// With a null control, nothing is added and the subitem shows its text.
			parent.Controls.Add(control);
		}

		/// <summary>
		/// Disposes this object properly by also deleting its control.
		/// </summary>
		public void Dispose() {
			// Only the current control is disposed. Controls replaced earlier were only removed
			// from the parent.
			if(this.Control != null) {
				this.Control.Dispose();
			}
		}
		
	}
}
