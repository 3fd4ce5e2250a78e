using System;
using ZedGraph;
using Alachisoft.GardaRia.Common.Snmp;
using ZedGraphExtendedControl;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;


namespace Alachisoft.GardaRia.ManagerApp.Snmp
{
    /// <summary>
    /// Keeps a card of the state of the current category of counters 
    /// And DataGridView and ChartControls against them.
    /// </summary>
    public class CountersHandler
    {
        public static int statCount=0;
        
        public ReportViewControl dataGridViewControl;

        public ZedGraphControl zedGraphControl;
        public GraphControl graphControl;
        public GraphPane graphPane;
        public Random random;
        public int tickStart = 0;
        public int legendInstance = 0;
        public bool busy = false;
        public int scrollPosition;


        #region IDisposable Members

        private bool disposed = false;


        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public CountersHandler()
        {

        }

        public CountersHandler(ReportViewControl dataGridViewControl, GraphControl graphControl)
        {
            this.dataGridViewControl = dataGridViewControl;

            this.graphControl = graphControl;

            // graphControl must not be null; both the ZedGraph control and its pane are cached
            // from it.
            this.zedGraphControl = graphControl.ZedGraph;

            this.graphPane = zedGraphControl.GraphPane;

            // Environment.TickCount is the time origin for chart points; it wraps after about 24.9
            // days of uptime.
            tickStart = Environment.TickCount;

            random = new Random();


        }


        /// <summary>
        /// Disposes the grid and chart only; graphControl itself is not disposed here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (dataGridViewControl != null)
                    dataGridViewControl.Dispose();

                if (zedGraphControl != null)
                    zedGraphControl.Dispose();

                this.disposed = true;
            }
        }

        #endregion


        /// <summary>
        /// Blindly disposes off internal resources.
        /// </summary>
        /// <remarks>
        /// Always call this method to dispose this object. Do not _alterntely use
        /// Dispose(bool disposing) method.
        /// </remarks>
        public void Dispose()
        {
            Dispose(true);
        }


    }


}
