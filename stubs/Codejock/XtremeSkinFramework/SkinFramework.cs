// Stand-in for the Codejock SkinFramework ActiveX type library (XtremeSkinFramework): the global settings
// (the licence string, kept as given and checked by nothing) and the colour names.
namespace XtremeSkinFramework
{
	/// <summary>
	/// System colours a skin can change.
	/// </summary>
	public enum XTPColorManagerColor
	{
		COLOR_BTNFACE = 15
	}

	/// <summary>
	/// Settings shared by every skin framework control.
	/// </summary>
	public interface SkinFrameworkGlobalSettings
	{
		string License { get; set; }
	}

	/// <summary>
	/// The global settings object.
	/// </summary>
	public class SkinFrameworkGlobalSettingsClass : SkinFrameworkGlobalSettings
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
}
