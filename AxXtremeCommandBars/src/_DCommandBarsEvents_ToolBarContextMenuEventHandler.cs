/*
 * Handler signature for command bars ToolBarContextMenu events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_ToolBarContextMenuEventHandler(object sender, _DCommandBarsEvents_ToolBarContextMenuEvent e);
}
