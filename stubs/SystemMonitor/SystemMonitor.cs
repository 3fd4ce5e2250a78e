// Stand-in for the Windows performance monitor control's type library (SystemMonitor): the counter
// list, its items and the display types that AxSystemMonitor.AxSystemMonitor uses. Counters are
// listed by path; no counter is read.
using System.Windows.Forms;

namespace SystemMonitor
{
	/// <summary>
	/// How the monitor shows its counters.
	/// </summary>
	public enum DisplayTypeConstants
	{
		/// <summary>A report: one row per counter.</summary>
		sysmonReport
	}

	/// <summary>
	/// One counter of a monitor.
	/// </summary>
	public class CounterItem
	{
		internal CounterItem()
		{
		}

		/// <summary>
		/// Scale of the counter's values in a graph; the report list does not use it.
		/// </summary>
		public int ScaleFactor { get; set; }
	}

	/// <summary>
	/// The counters of a monitor, each shown as one row of its report list.
	/// </summary>
	public class Counters
	{
		private ListView _report;

		internal Counters(ListView report)
		{
			this._report = report;
		}

		/// <summary>
		/// Adds the counter with the given path (\\machine\object(instance)\counter) as a new row.
		/// </summary>
		public CounterItem Add(string pathName)
		{
			this._report.Items.Add(pathName);
			this._report.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
			return new CounterItem();
		}
	}
}
