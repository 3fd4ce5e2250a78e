// Stand-in for the backstage interfaces of the Codejock CommandBars ActiveX type library (XtremeCommandBars):
// the members that 006's AxBackstageSeparator, AxBackstageButton and their event multicasters call.
namespace XtremeCommandBars
{
	/// <summary>
	/// The backstage separator control.
	/// </summary>
	public interface _DBackstageSeparator
	{
		bool Vertical { get; set; }
		void AboutBox();
	}

	/// <summary>
	/// The backstage separator's events; it raises none.
	/// </summary>
	public interface _DBackstageSeparatorEvents
	{
	}

	/// <summary>
	/// The backstage button control.
	/// </summary>
	public interface _DBackstageButton
	{
	}

	/// <summary>
	/// The backstage button's events.
	/// </summary>
	public interface _DBackstageButtonEvents
	{
		void Click();
		void MouseDown(short button, short shift, int x, int y);
		void MouseMove(short button, short shift, int x, int y);
		void MouseUp(short button, short shift, int x, int y);
		void KeyDown(ref short keyCode, short shift);
		void KeyPress(ref short keyAscii);
		void KeyUp(ref short keyCode, short shift);
		void DropDown();
		void OLEDragOver(DataObject data, ref int effect, short button, short shift, int x, int y, short state);
		void OLEDragDrop(DataObject data, ref int effect, short button, short shift, int x, int y);
	}

	/// <summary>
	/// The data dragged onto a control.
	/// </summary>
	public interface DataObject
	{
	}
}
