/*
 * Wizard page that collects eviction and expiration settings for a cache and exposes them as
 * read-only properties read straight from its controls. The priority label and combo are enabled
 * only while priority eviction is selected, both on load and on each change of that radio button.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.Util;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	internal partial class PgAdvCacheOptions : WizardPageBase 
	{
		private void OnLoad(object sender, System.EventArgs e)
		{
			expressEditionNote1.Visible = false;
			_lblDefPriority.Enabled = _rdoPriority.Checked;
			_cboDefPriority.Enabled = _rdoPriority.Checked;
			// Index 2 is "normal" among the five designer items.
			_cboDefPriority.SelectedIndex = 2;
		}

		public bool CheckStartCacheEnable
		{
			get { return _chkStartCache.Checked; }
		}

		public void HideStartCacheOption()
		{
			_chkStartCache.Visible = false;
		}

		public bool GetAutoStartCacheOnServiceStartupEnable
		{
			get { return _chkAutoStartCacheOnServiceStartup.Checked; }
		}

		public void HideAutoStartCacheOnServiceStartupOption()
		{
			_chkAutoStartCacheOnServiceStartup.Visible = false;
		}

		public string EvictionPolicy
		{
			get
			{ 
				// Priority is checked before LFU; if neither is checked the result falls back to
				// "lru", the designer's default choice.
				if(_rdoPriority.Checked) return "priority";
				else if(_rdoLFU.Checked) return "lfu";
				else return "lru";
			}
		}

		public string DefaultPriority
		{
			// Returns the displayed text, e.g. "normal", even while the combo is disabled.
			get { return _cboDefPriority.Text; }
		}

		public float EvictionRatio
		{
			get { return System.Convert.ToSingle(_nudEvictionRatio.Value); }
		}

		public int CleanInterval
		{
			// Seconds, kept by the designer within 5 to 43200.
			get { return System.Convert.ToInt32(_nudCleanInterval.Value); }
		}

		private void OnChkChangePriority(object sender, System.EventArgs e)
		{
			_lblDefPriority.Enabled = _rdoPriority.Checked;
			_cboDefPriority.Enabled = _rdoPriority.Checked;
		}
		private void NumericUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			NumericUpDown nudCtrl = (NumericUpDown)sender;
			// Pulls an out-of-range value back to the nearest bound, e.g. a clean interval of 2
			// becomes 5.
			if(nudCtrl.Value > nudCtrl.Maximum)
			{
				nudCtrl.Value = nudCtrl.Maximum;
			}
			else if(nudCtrl.Value < nudCtrl.Minimum)
			{
				nudCtrl.Value = nudCtrl.Minimum;
			}
		}
    }
}
