/*
 * Receives event callbacks from the COM backstage button through the _DBackstageButtonEvents sink
 * interface and hands each one to the AxBackstageButton passed to the constructor. Every callback
 * wraps its arguments in an event-argument object and calls the parent's matching Raise method
 * with the parent as sender. For by-ref parameters the callback copies the field back out of the
 * argument object once the Raise call returns. Handlers can therefore change a key code, key
 * character or drop effect, and the control sees the new value.
 */
namespace AxXtremeCommandBars
{
	using XtremeCommandBars;
	using System.Runtime.InteropServices;

	/// <summary>
	/// ClassInterfaceType.None keeps COM from generating a class interface, so callers reach this
	/// object only through the event interface it implements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class AxBackstageButtonEventMulticaster: _DBackstageButtonEvents
	{
		/// <summary>
		/// The wrapper that raises the events; every callback dereferences it, so it must be
		/// non-null before the sink is connected.
		/// </summary>
		AxBackstageButton parent;

		public AxBackstageButtonEventMulticaster(AxBackstageButton parent)
		{
			this.parent = parent;
		}
		public virtual void Click()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnClickEvent(parent, e);
		}
        /// <summary>
        /// Mouse callbacks pass the button, shift state and coordinates through unchanged and read
        /// nothing back.
        /// </summary>
        public virtual void MouseDown(short button, short shift, int x, int y)
        {
            _DBackstageButtonEvents_MouseDownEvent e = new _DBackstageButtonEvents_MouseDownEvent(button, shift, x, y);
            parent.RaiseOnMouseDownEvent(parent, e);
        }

        public virtual void MouseMove(short button, short shift, int x, int y)
        {
            _DBackstageButtonEvents_MouseMoveEvent e = new _DBackstageButtonEvents_MouseMoveEvent(button, shift, x, y);
            parent.RaiseOnMouseMoveEvent(parent, e);
        }

        public virtual void MouseUp(short button, short shift, int x, int y)
        {
            _DBackstageButtonEvents_MouseUpEvent e = new _DBackstageButtonEvents_MouseUpEvent(button, shift, x, y);
            parent.RaiseOnMouseUpEvent(parent, e);
        }

        public virtual void KeyDown(ref short keyCode, short shift)
        {
            _DBackstageButtonEvents_KeyDownEvent e = new _DBackstageButtonEvents_KeyDownEvent(keyCode, shift);
            parent.RaiseOnKeyDownEvent(parent, e);
			// If a handler sets e.keyCode to 0, the control receives 0 through the ref parameter
			// instead of the original key.
			keyCode = e.keyCode;
        }

        public virtual void KeyPress(ref short keyAscii)
        {
            _DBackstageButtonEvents_KeyPressEvent e = new _DBackstageButtonEvents_KeyPressEvent(keyAscii);
            parent.RaiseOnKeyPressEvent(parent, e);
			// Copies the character back, so a handler's change to e.keyAscii reaches the control.
			keyAscii = e.keyAscii;
        }

        public virtual void KeyUp(ref short keyCode, short shift)
        {
            _DBackstageButtonEvents_KeyUpEvent e = new _DBackstageButtonEvents_KeyUpEvent(keyCode, shift);
            parent.RaiseOnKeyUpEvent(parent, e);
			keyCode = e.keyCode;
        }

        public virtual void DropDown()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnDropDown(parent, e);
        }

        public virtual void OLEDragOver(XtremeCommandBars.DataObject data, ref int effect, short button, short shift, int x, int y, short state)
        {
            _DBackstageButtonEvents_OLEDragOverEvent e = new _DBackstageButtonEvents_OLEDragOverEvent(data, effect, button, shift, x, y, state);
            parent.RaiseOnOLEDragOver(parent, e);
			// The drop effect a handler writes into e.effect goes back to the control through the
			// ref parameter.
			effect = e.effect;
        }

        public virtual void OLEDragDrop(XtremeCommandBars.DataObject data, ref int effect, short button, short shift, int x, int y)
        {
            _DBackstageButtonEvents_OLEDragDropEvent e = new _DBackstageButtonEvents_OLEDragDropEvent(data, effect, button, shift, x, y);
            parent.RaiseOnOLEDragDrop(parent, e);
			// As with drag-over, the effect chosen by handlers is returned to the control.
			effect = e.effect;
        }


	}
}
