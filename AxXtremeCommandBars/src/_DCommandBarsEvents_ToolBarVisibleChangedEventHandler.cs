/*
 * Handler signature for command bars ToolBarVisibleChanged events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_ToolBarVisibleChangedEventHandler(object sender, _DCommandBarsEvents_ToolBarVisibleChangedEvent e);
}
