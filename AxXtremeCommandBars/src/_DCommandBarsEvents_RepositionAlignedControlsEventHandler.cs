/*
 * Handler signature for command bars RepositionAlignedControls events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_RepositionAlignedControlsEventHandler(object sender, _DCommandBarsEvents_RepositionAlignedControlsEvent e);
}
