// Stand-in for the enumerations of the Codejock CommandBars ActiveX type library (XtremeCommandBars):
// only the values the code names.
namespace XtremeCommandBars
{
	/// <summary>
	/// Kind of a control on a command bar.
	/// </summary>
	public enum XTPControlType
	{
		xtpControlButton,
		xtpControlPopup
	}

	/// <summary>
	/// Where a command bar sits: docked at the top of its host, or a popup menu.
	/// </summary>
	public enum XTPBarPosition
	{
		xtpBarTop,
		xtpBarPopup
	}

	/// <summary>
	/// Look of the command bars.
	/// </summary>
	public enum XTPVisualTheme
	{
		xtpThemeVisualStudio2010
	}

	/// <summary>
	/// Style flags of a command bar.
	/// </summary>
	public enum XTPCommandBarStyle
	{
		xtpToolBarNoStyle = 0,
		xtpToolBarGripper = 1
	}

	/// <summary>
	/// Docking flags of a command bar.
	/// </summary>
	public enum XTPToolBarFlags
	{
		xtpFlagStretched = 1
	}
}
