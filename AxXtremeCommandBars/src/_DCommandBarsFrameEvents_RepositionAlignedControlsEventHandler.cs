/*
 * Handler signature for command bars frame RepositionAlignedControls events, with sender and
 * arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_RepositionAlignedControlsEventHandler(object sender, _DCommandBarsFrameEvents_RepositionAlignedControlsEvent e);
}
