// Stand-in for the event sink of the Codejock CommandBars ActiveX control wrapper
// (AxXtremeCommandBars.AxCommandBarsEventMulticaster): passes the bars' Execute and Update on to AxCommandBars.
namespace AxXtremeCommandBars
{
	using XtremeCommandBars;

	/// <summary>
	/// Receives the command bars' events and re-raises each one on the parent wrapper.
	/// The parent is passed as sender, so handlers see the wrapper rather than this sink.
	/// </summary>
	public class AxCommandBarsEventMulticaster: _DCommandBarsEvents
	{
		AxCommandBars parent;

		public AxCommandBarsEventMulticaster(AxCommandBars parent)
		{
			this.parent = parent;
		}

		public virtual void Execute(CommandBarControl control)
		{
			_DCommandBarsEvents_ExecuteEvent e = new _DCommandBarsEvents_ExecuteEvent(control);
			parent.RaiseOnExecute(parent, e);
		}

		public virtual void Update(CommandBarControl control)
		{
			_DCommandBarsEvents_UpdateEvent e = new _DCommandBarsEvents_UpdateEvent(control);
			parent.RaiseOnUpdateEvent(parent, e);
		}
	}
}
