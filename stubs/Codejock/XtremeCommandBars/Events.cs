// Stand-in for the event interface of the Codejock CommandBars ActiveX control (XtremeCommandBars._DCommandBarsEvents):
// the two events the command bars raise, Execute when a control is clicked and Update before it is shown.
namespace XtremeCommandBars
{
	/// <summary>
	/// Receives the command bars' events; AxCommandBarsEventMulticaster re-raises them on the wrapper.
	/// </summary>
	public interface _DCommandBarsEvents
	{
		void Execute(CommandBarControl control);
		void Update(CommandBarControl control);
	}
}
