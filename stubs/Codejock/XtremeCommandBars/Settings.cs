// Stand-in for the settings classes of the Codejock CommandBars ActiveX type library (XtremeCommandBars):
// the global settings (the licence string, kept as given and checked by nothing), the bars' options and
// the image manager's icon set.
namespace XtremeCommandBars
{
	/// <summary>
	/// Settings shared by every command bars control.
	/// </summary>
	public class CommandBarsGlobalSettingsClass
	{
		private static string _license;

		/// <summary>
		/// The licence string the application gives; it is kept, not checked.
		/// </summary>
		public string License
		{
			get { return _license; }
			set { _license = value; }
		}
	}

	/// <summary>
	/// Options of one command bars control. Both are about how icons and the expand button look, so
	/// the stand-in, which draws neither, keeps them only.
	/// </summary>
	public class CommandBarsOptions
	{
		public bool UseDisabledIcons { get; set; }
		public bool ShowExpandButtonAlways { get; set; }
	}

	/// <summary>
	/// The icons of an image manager, keyed by command id. They live in the control's saved state
	/// (OcxState), which the stand-in cannot read, so the set is empty and every control shows its
	/// caption.
	/// </summary>
	public class ImageManagerIcons
	{
	}
}
