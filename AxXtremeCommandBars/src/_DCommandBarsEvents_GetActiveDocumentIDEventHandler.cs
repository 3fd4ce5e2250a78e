/*
 * Handler signature for command bars GetActiveDocumentID events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_GetActiveDocumentIDEventHandler(object sender, _DCommandBarsEvents_GetActiveDocumentIDEvent e);
}
