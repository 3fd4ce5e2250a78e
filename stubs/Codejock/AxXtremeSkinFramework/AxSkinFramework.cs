// Stand-in for the Codejock SkinFramework ActiveX control wrapper (AxXtremeSkinFramework.AxSkinFramework):
// skins are cosmetic, so it changes nothing visible; windows keep the system's look and colours.
// ActiveX cannot be hosted under Mono, so it derives from Control, not AxHost.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using XtremeSkinFramework;

namespace AxXtremeSkinFramework
{
	/// <summary>
	/// The skin framework. It draws nothing and skins no window.
	/// </summary>
	public class AxSkinFramework : Control, ISupportInitialize
	{
		private AxHost.State _ocxState;

		public AxSkinFramework()
		{
			this.Visible = false;
		}

		/// <summary>
		/// The ActiveX control's saved state; it is kept and not read.
		/// </summary>
		public AxHost.State OcxState
		{
			get { return this._ocxState; }
			set { this._ocxState = value; }
		}

		/// <summary>
		/// Whether windows opened later are skinned too.
		/// </summary>
		public bool AutoApplyNewWindows { get; set; }

		/// <summary>
		/// Loads a skin file; the stand-in draws no skin, so it loads nothing.
		/// </summary>
		public void LoadSkin(string path, string iniFileName)
		{
		}

		/// <summary>
		/// Skins the window with the given handle; without a skin the window keeps its look.
		/// </summary>
		public void ApplyWindow(int hwnd)
		{
		}

		/// <summary>
		/// The colour a skin gives a system colour. Without a skin it is the system's own, and the
		/// one asked for, COLOR_BTNFACE, is the control face.
		/// </summary>
		public Color GetColor(XTPColorManagerColor index)
		{
			return SystemColors.Control;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
