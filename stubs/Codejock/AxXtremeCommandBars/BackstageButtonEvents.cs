// Stand-in for the backstage button's event-argument classes of the Codejock CommandBars ActiveX control
// wrapper (AxXtremeCommandBars._DBackstageButtonEvents_*Event), as 006's multicaster builds and reads them.
namespace AxXtremeCommandBars
{
	using XtremeCommandBars;

	public class _DBackstageButtonEvents_MouseDownEvent
	{
		public short button;
		public short shift;
		public int x;
		public int y;

		public _DBackstageButtonEvents_MouseDownEvent(short button, short shift, int x, int y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}

	public class _DBackstageButtonEvents_MouseMoveEvent
	{
		public short button;
		public short shift;
		public int x;
		public int y;

		public _DBackstageButtonEvents_MouseMoveEvent(short button, short shift, int x, int y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}

	public class _DBackstageButtonEvents_MouseUpEvent
	{
		public short button;
		public short shift;
		public int x;
		public int y;

		public _DBackstageButtonEvents_MouseUpEvent(short button, short shift, int x, int y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}

	public class _DBackstageButtonEvents_KeyDownEvent
	{
		public short keyCode;
		public short shift;

		public _DBackstageButtonEvents_KeyDownEvent(short keyCode, short shift)
		{
			this.keyCode = keyCode;
			this.shift = shift;
		}
	}

	public class _DBackstageButtonEvents_KeyUpEvent
	{
		public short keyCode;
		public short shift;

		public _DBackstageButtonEvents_KeyUpEvent(short keyCode, short shift)
		{
			this.keyCode = keyCode;
			this.shift = shift;
		}
	}

	public class _DBackstageButtonEvents_KeyPressEvent
	{
		public short keyAscii;

		public _DBackstageButtonEvents_KeyPressEvent(short keyAscii)
		{
			this.keyAscii = keyAscii;
		}
	}

	public class _DBackstageButtonEvents_OLEDragOverEvent
	{
		public DataObject data;
		public int effect;
		public short button;
		public short shift;
		public int x;
		public int y;
		public short state;

		public _DBackstageButtonEvents_OLEDragOverEvent(DataObject data, int effect, short button, short shift, int x, int y, short state)
		{
			this.data = data;
			this.effect = effect;
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
			this.state = state;
		}
	}

	public class _DBackstageButtonEvents_OLEDragDropEvent
	{
		public DataObject data;
		public int effect;
		public short button;
		public short shift;
		public int x;
		public int y;

		public _DBackstageButtonEvents_OLEDragDropEvent(DataObject data, int effect, short button, short shift, int x, int y)
		{
			this.data = data;
			this.effect = effect;
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}
}
