/*
 * Handler signature for command bars frame ToolBarVisibleChanged events, with sender and
 * arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_ToolBarVisibleChangedEventHandler(object sender, _DCommandBarsFrameEvents_ToolBarVisibleChangedEvent e);
}
