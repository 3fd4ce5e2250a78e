/*
 * Handler signature for command bars frame GetClientBordersWidth events, with sender and
 * arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_GetClientBordersWidthEventHandler(object sender, _DCommandBarsFrameEvents_GetClientBordersWidthEvent e);
}
