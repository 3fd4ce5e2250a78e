using System;
using System.Threading;
using System.Windows.Forms;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
    /// <summary>
    /// Runs the payload of a descendant on a background thread.
    /// 
    /// The Stop() method aborts the thread if it is still alive and waits for it to end.
    /// </summary>
    class AsyncWorker
    {
        private volatile Thread _worker=null;
       
        public void Start()
        {
            lock (this)
            {
                // Start does nothing while a thread is recorded, including one that has finished
                // but was not cleared by Stop.
                if (_worker == null)
                {

                    _worker = new Thread(new ThreadStart(ThreadFunc));
                    _worker.Name = "AsyncWorker";                    
                    _worker.Start();
                }
            }
        }

        /// <summary>
        /// Blocks until the thread has ended, then clears it so a later Start creates a new thread.
        /// </summary>
        public void Stop()
        {
            lock (this)
            {

                if (_worker != null && _worker.IsAlive)
                {
                    _worker.Abort();
                    _worker.Join();
                }
                _worker = null;
                
            }
        }
        public void ReStart()
        {
            lock (this)
            {
                // Stop and Start take the same lock. Monitor is reentrant, so the nested locking
                // does not deadlock.
                Stop();
                Start();
            }
        }
        
        /// <summary>
        /// True from Start until Stop, even after Run has returned.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                lock (this)
                {
                    return _worker != null;
                }
            }
        }

        /// <summary>
        /// An abort from Stop or any exception from the payload ends the thread silently, so Run
        /// overrides need not catch.
        /// </summary>
        private void ThreadFunc()
        {
            try
            {
                Run();
            }
            catch (ThreadAbortException)
            { /* normal */ }
            catch (Exception)
            { /* ignore */ }
        }

        /// <summary>
        /// Payload entry/execution-point.
        /// </summary>
        protected virtual void Run() { }

    }
}
