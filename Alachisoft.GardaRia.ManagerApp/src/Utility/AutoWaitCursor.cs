using System;
using System.Threading;
using System.Windows.Forms;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
	/// <summary>
	/// Shows a wait cursor over the main window whenever its thread is kept busy for longer than
	/// <see cref="Delay"/>, without the code that keeps it busy having to ask for one. A watcher
	/// thread asks the window's thread, once every delay, to answer; when no answer comes within
	/// the delay, the window's thread is busy and the watcher puts up <see cref="Cursor"/>. The
	/// window's thread takes it down again with its next answer. Watching stops when the main
	/// window is destroyed.
	/// </summary>
	internal class AutoWaitCursor
	{
		private static Cursor _cursor = Cursors.WaitCursor;
		private static TimeSpan _delay = new TimeSpan(0, 0, 0, 0, 25);
		private static IntPtr _mainWindowHandle = IntPtr.Zero;

		private static Control _mainWindow;
		private static Thread _watcher;
		private static AutoResetEvent _answered = new AutoResetEvent(false);
		private static object _sync = new object();
		private static bool _shown;
		private static Cursor _windowCursor;
		private static volatile bool _stopped;

		/// <summary>
		/// The cursor shown while the main window's thread is busy.
		/// </summary>
		public static Cursor Cursor
		{
			get { return _cursor; }
			set { _cursor = value; }
		}

		/// <summary>
		/// How long the main window's thread must be busy before the cursor changes.
		/// </summary>
		public static TimeSpan Delay
		{
			get { return _delay; }
			set { _delay = value; }
		}

		/// <summary>
		/// Handle of the main window; its thread is the one watched.
		/// </summary>
		public static IntPtr MainWindowHandle
		{
			get { return _mainWindowHandle; }
			set { _mainWindowHandle = value; }
		}

		/// <summary>
		/// Starts watching. It must be called on the main window's thread, after
		/// <see cref="MainWindowHandle"/> is set; a second call does nothing.
		/// </summary>
		public static void Start()
		{
			if (_watcher != null) return;

			_mainWindow = Control.FromHandle(_mainWindowHandle);
			if (_mainWindow == null)
				throw new InvalidOperationException("MainWindowHandle is not the handle of a window of this application.");
			_mainWindow.HandleDestroyed += new EventHandler(OnMainWindowDestroyed);

			_watcher = new Thread(new ThreadStart(Watch));
			_watcher.Name = "AutoWaitCursor";
			_watcher.IsBackground = true;
			_watcher.Start();
		}

		/// <summary>
		/// Runs on the watcher thread. After putting up the wait cursor it waits for the answer
		/// that takes it down before it asks again.
		/// </summary>
		private static void Watch()
		{
			MethodInvoker answer = new MethodInvoker(Answer);
			while (!_stopped)
			{
				Thread.Sleep(_delay);
				try
				{
					_mainWindow.BeginInvoke(answer);
				}
				catch (InvalidOperationException)
				{
					// The window went away between two checks.
					return;
				}

				if (_answered.WaitOne(_delay, false)) continue;

				// The cursor is changed before it is marked shown, and outside the lock, so the
				// window's thread never waits for the watcher. An answer that comes in between
				// finds nothing to take down, and the next answer does it.
				Cursor previous = _mainWindow.Cursor;
				_mainWindow.Cursor = _cursor;
				lock (_sync)
				{
					_windowCursor = previous;
					_shown = true;
				}
				_answered.WaitOne();
			}
		}

		/// <summary>
		/// Runs on the main window's thread, which is free again: takes the wait cursor down if it
		/// is up, and tells the watcher.
		/// </summary>
		private static void Answer()
		{
			lock (_sync)
			{
				if (_shown)
				{
					_mainWindow.Cursor = _windowCursor;
					_shown = false;
				}
			}
			_answered.Set();
		}

		private static void OnMainWindowDestroyed(object sender, EventArgs e)
		{
			_stopped = true;
			_answered.Set();
		}
	}
}
