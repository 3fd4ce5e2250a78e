// Stand-in for the Codejock ImageManager ActiveX control wrapper (AxXtremeCommandBars.AxImageManager): holds
// the icon set the command bars take. The icons were in the control's saved state, which cannot be read, so
// the set is empty. ActiveX cannot be hosted under Mono, so it derives from Control, not AxHost.
namespace AxXtremeCommandBars
{
	using System.ComponentModel;
	using System.Windows.Forms;
	using XtremeCommandBars;

	/// <summary>
	/// The image manager. It draws nothing.
	/// </summary>
	public class AxImageManager : Control, ISupportInitialize
	{
		private AxHost.State _ocxState;
		private ImageManagerIcons _icons = new ImageManagerIcons();

		public AxImageManager()
		{
			this.Visible = false;
		}

		/// <summary>
		/// The ActiveX control's saved state, where the icons were; it is kept and not read.
		/// </summary>
		public AxHost.State OcxState
		{
			get { return this._ocxState; }
			set { this._ocxState = value; }
		}

		/// <summary>
		/// The icons, keyed by command id.
		/// </summary>
		public ImageManagerIcons Icons
		{
			get { return this._icons; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
