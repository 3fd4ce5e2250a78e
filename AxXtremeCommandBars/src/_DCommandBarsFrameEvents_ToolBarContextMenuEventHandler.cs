/*
 * Handler signature for command bars frame ToolBarContextMenu events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_ToolBarContextMenuEventHandler(object sender, _DCommandBarsFrameEvents_ToolBarContextMenuEvent e);
}
