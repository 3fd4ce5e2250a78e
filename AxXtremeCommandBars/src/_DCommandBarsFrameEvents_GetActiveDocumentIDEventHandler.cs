/*
 * Handler signature for command bars frame GetActiveDocumentID events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_GetActiveDocumentIDEventHandler(object sender, _DCommandBarsFrameEvents_GetActiveDocumentIDEvent e);
}
