/*
 * Handler signature for command bars GetClientBordersWidth events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_GetClientBordersWidthEventHandler(object sender, _DCommandBarsEvents_GetClientBordersWidthEvent e);
}
