// Stand-in for the enumerations of the DockDotNET docking library: the kinds of dock container and
// the drawing styles a dock manager is set to.
namespace DockDotNET
{
	/// <summary>
	/// The kind of container a window or a dock manager is.
	/// </summary>
	public enum DockContainerType
	{
		Dockable,
		Docked,
		Document
	}

	/// <summary>
	/// How the dock manager draws its tabs and captions. The stand-in draws every style alike.
	/// </summary>
	public enum DockVisualStyle
	{
		Office2007
	}
}
