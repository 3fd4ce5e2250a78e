// Stand-in for the Windows performance monitor control's type library (SystemMonitor): the counter
// list, its items and the display types that AxSystemMonitor.AxSystemMonitor uses. Counters are
// listed by path, each with its latest value beside it (CounterReader reads them).
using System.Collections.Generic;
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
			this._report.Items.Add(pathName).SubItems.Add(string.Empty);
			this._report.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
			return new CounterItem();
		}

		/// <summary>
		/// The paths of the counters, in the order of their rows.
		/// </summary>
		internal List<string> Paths()
		{
			List<string> paths = new List<string>();
			foreach (ListViewItem item in this._report.Items)
				paths.Add(item.Text);
			return paths;
		}

		/// <summary>
		/// Shows each value beside the path of the same row.
		/// </summary>
		internal void Show(string[] values)
		{
			for (int i = 0; i < values.Length && i < this._report.Items.Count; i++)
				this._report.Items[i].SubItems[1].Text = values[i];
		}
	}
}
